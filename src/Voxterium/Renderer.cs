/*
 * Holds the game's shared rendering state in one static class. Initialize loads textures and
 * shader effects through the content manager, builds the colour palettes, sets lighting and fog on
 * the effects, picks a HUD layout for the current resolution, and creates the camera, world scene
 * and particle manager. After that, Update runs each frame and advances four timers that drive a
 * colour fade, background scrolling, a changing noise texture and a pulsing value, all written
 * into effect parameters. Asset and parameter names come from StringTable by numeric id, so a
 * repeated id always addresses the same parameter. ReleaseResources disposes sprite batches, named
 * textures, the texture cache, effects and scene objects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using Voxterium.Entity.FriendlyWeapons;

/// <summary>
/// Static holder for the device, sprite batches, textures, effects, palette colours and layout
/// sizes that the rest of the game reads directly through public fields.
/// </summary>
public static class Renderer
{
	/// <summary>
	/// Must run once, before any other member, because every later method indexes Effects or
	/// Palette and reads Device. The order inside matters: palettes come before
	/// ApplyResolutionLayout, and all effects are added before ConfigureEffects. Effects and the
	/// texture caches are filled with Dictionary.Add, which throws on a repeated key, so a second
	/// call without clearing them fails.
	/// </summary>
	public static void Initialize(GraphicsDevice graphicsDevice, GraphicsDeviceManager graphicsDeviceManager, ContentManager content)
	{
		Renderer.GraphicsManager = graphicsDeviceManager;
		Renderer.Device = graphicsDevice;
		Renderer.MainSpriteBatch = new SpriteBatch(Renderer.Device);
		Renderer.SecondarySpriteBatch = new SpriteBatch(Renderer.Device);
		// Palette must be filled before ApplyResolutionLayout at the end, because that method
		// reads Palette entries by slot.
		Renderer.InitializePalettes();
		Renderer.CrosshairTexture = content.Load<Texture2D>(StringTable.Get(1909450870));
		Renderer.PointerTexture = content.Load<Texture2D>(StringTable.Get(1909450837));
		Renderer.FillTexture = content.Load<Texture2D>(StringTable.Get(1909450936));
		Renderer.SpriteTexture20 = content.Load<Texture2D>(StringTable.Get(1909450905));
		Renderer.SpriteTexture21 = content.Load<Texture2D>(StringTable.Get(1909450993));
		Renderer.SpriteTexture22 = content.Load<Texture2D>(StringTable.Get(1909450949));
		Renderer.SpriteTexture23 = content.Load<Texture2D>(StringTable.Get(1909451034));
		Renderer.SpriteTexture24 = content.Load<Texture2D>(StringTable.Get(1909451121));
		Renderer.SpriteTexture25 = content.Load<Texture2D>(StringTable.Get(1909451082));
		Renderer.SpriteTexture26 = content.Load<Texture2D>(StringTable.Get(1909451170));
		Renderer.SpriteTexture27 = content.Load<Texture2D>(StringTable.Get(1909451259));
		Renderer.SpriteTexture28 = content.Load<Texture2D>(StringTable.Get(1909451218));
		Renderer.FallbackPowerUpIcon = content.Load<Texture2D>(StringTable.Get(1909451304));
		Renderer.RecursionIcon = content.Load<Texture2D>(StringTable.Get(1909451268));
		Renderer.ThroughputIcon = content.Load<Texture2D>(StringTable.Get(1909451360));
		Renderer.KilobyteIcon = content.Load<Texture2D>(StringTable.Get(1909451453));
		Renderer.SpriteTexture19 = content.Load<Texture2D>(StringTable.Get(1909451421));
		Renderer.HealthBoxTexture = content.Load<Texture2D>(StringTable.Get(1909451513));
		Renderer.NoiseFrame = content.Load<Texture2D>(StringTable.Get(1909451479));
		Renderer.TopBarTexture = content.Load<Texture2D>(StringTable.Get(1909451564));
		Renderer.PresentsTexture = content.Load<Texture2D>(StringTable.Get(1909451524));
		Renderer.TitleTexture = content.Load<Texture2D>(StringTable.Get(1909451608));
		Renderer.LoadPanelTexture = content.Load<Texture2D>(StringTable.Get(1909451699));
		Renderer.ScorePanelTexture = content.Load<Texture2D>(StringTable.Get(1909451648));
		Renderer.PausePanelTexture = content.Load<Texture2D>(StringTable.Get(1909451737));
		Renderer.LogoTexture = content.Load<Texture2D>(StringTable.Get(1909453868));
		Renderer.ConfirmPanelTexture = content.Load<Texture2D>(StringTable.Get(1909453833));
		Renderer.SliderTrackTexture = content.Load<Texture2D>(StringTable.Get(1909453922));
		Renderer.SliderKnobTexture = content.Load<Texture2D>(StringTable.Get(1909454008));
		Renderer.LeftArrowTexture = content.Load<Texture2D>(StringTable.Get(1909453975));
		Renderer.RightArrowTexture = content.Load<Texture2D>(StringTable.Get(1909454062));
		Renderer.SpriteTexture13 = content.Load<Texture2D>(StringTable.Get(1909454022));
		Renderer.SpriteTexture14 = content.Load<Texture2D>(StringTable.Get(1909454115));
		// Each effect is stored under its EffectId, and later code looks it up by that key. The
		// noise effect needs a NoiseMap, so the map is created right after the effect is added.
		Renderer.Effects.Add(EffectId.Noise, content.Load<Effect>(StringTable.Get(1909454202)));
		// A 32 by 32 generator; GenerateTextures has to run before its quarter, half and
		// full-frame textures are read below.
		Renderer.NoiseMap = new TextureGenerator(32, 32);
		Renderer.NoiseMap.GenerateTextures();
		Renderer.Effects[EffectId.Noise].Parameters[StringTable.Get(1909454164)].SetValue(Renderer.NoiseMap.QuarterSizeNoise);
		Renderer.Effects[EffectId.Noise].Parameters[StringTable.Get(1909454268)].SetValue(Renderer.NoiseMap.HalfSizeNoise);
		// NextFullFrame hands out a frame that Update later replaces every 100 ms through the same
		// parameter id.
		Renderer.Effects[EffectId.Noise].Parameters[StringTable.Get(1909454245)].SetValue(Renderer.NoiseMap.NextFullFrame());
		Renderer.Effects.Add(EffectId.Background, content.Load<Effect>(StringTable.Get(1909454221)));
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909454327)].SetValue(content.Load<Texture2D>(StringTable.Get(1909454299)));
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909454399)].SetValue(content.Load<Texture2D>(StringTable.Get(1909454364)));
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909454337)].SetValue(content.Load<Texture2D>(StringTable.Get(1909454437)));
		// Starts at zero the same background parameter into which Update writes ScrollOffset every
		// frame.
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909454409)].SetValue(0f);
		Renderer.Effects.Add(EffectId.Terrain, content.Load<Effect>(StringTable.Get(1909454516)));
		// The terrain effect gets its own frame now; Update later keeps it in step with the noise
		// effect by writing the same NoiseFrame to both.
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909454489)].SetValue(Renderer.NoiseMap.NextFullFrame());
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909454468)].SetValue(content.Load<Texture2D>(StringTable.Get(1909454578)));
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909454542)].SetValue(content.Load<Texture2D>(StringTable.Get(1909454645)));
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909454610)].SetValue(content.Load<Texture2D>(StringTable.Get(1909454714)));
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909454672)].SetValue(content.Load<Texture2D>(StringTable.Get(1909454658)));
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909454754)].SetValue(content.Load<Texture2D>(StringTable.Get(1909454734)));
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909454824)].SetValue(content.Load<Texture2D>(StringTable.Get(1909454807)));
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909452844)].SetValue(content.Load<Texture2D>(StringTable.Get(1909452827)));
		Renderer.Effects.Add(EffectId.Particle, content.Load<Effect>(StringTable.Get(1909452912)));
		Renderer.Effects.Add(EffectId.Basic, content.Load<Effect>(StringTable.Get(1909452881)));
		Renderer.Effects.Add(EffectId.SolidColor, content.Load<Effect>(StringTable.Get(1909452987)));
		// Solid-colour effect starts with blue as its colour parameter, converted to a Vector4
		// with components in 0..1.
		Renderer.Effects[EffectId.SolidColor].Parameters[StringTable.Get(1909452957)].SetValue(Microsoft.Xna.Framework.Color.Blue.ToVector4());
		Renderer.Effects.Add(EffectId.Textured, content.Load<Effect>(StringTable.Get(1909452942)));
		// Uses the same asset name as SpriteTexture21; ContentManager returns its cached instance
		// for a repeated name rather than loading a second copy.
		Renderer.Effects[EffectId.Textured].Parameters[StringTable.Get(1909452396)].SetValue(content.Load<Texture2D>(StringTable.Get(1909450993)));
		Renderer.Effects.Add(EffectId.Model, content.Load<Effect>(StringTable.Get(1909453036)));
		// Light points straight down (0, -1, 0), with a dark grey ambient colour at 0.15 per
		// channel and a near-black diffuse colour at 0.01. ConfigureEffects indexes the Model,
		// Terrain, Noise and Background effects, so it must come after all of them are added, or
		// it throws KeyNotFoundException.
		Renderer.ConfigureEffects(new Vector3(0f, -1f, 0f), new Microsoft.Xna.Framework.Color(new Vector4(0.15f, 0.15f, 0.15f, 1f)), new Microsoft.Xna.Framework.Color(new Vector4(0.01f, 0.01f, 0.01f, 1f)));
		Renderer.ApplyResolutionLayout();
		// Fills the LocaleLoader cache with one texture per LayoutUnit size; the layout slot
		// fields chosen by ApplyResolutionLayout pick from these sizes.
		LocaleLoader.TextureCache.Add(LayoutUnit.Smallest, content.Load<Texture2D>(StringTable.Get(1909453015)));
		LocaleLoader.TextureCache.Add(LayoutUnit.Smaller, content.Load<Texture2D>(StringTable.Get(1909453115)));
		LocaleLoader.TextureCache.Add(LayoutUnit.Small, content.Load<Texture2D>(StringTable.Get(1909453080)));
		LocaleLoader.TextureCache.Add(LayoutUnit.Medium, content.Load<Texture2D>(StringTable.Get(1909453182)));
		LocaleLoader.TextureCache.Add(LayoutUnit.Large, content.Load<Texture2D>(StringTable.Get(1909453153)));
		LocaleLoader.TextureCache.Add(LayoutUnit.Largest, content.Load<Texture2D>(StringTable.Get(1909453125)));
		LocaleLoader.TextureCache.Add(LayoutUnit.Larger, content.Load<Texture2D>(StringTable.Get(1909453222)));
		Renderer.Camera = new CameraController();
		// If building the WorldScene throws, glow is marked unsupported, switched off and saved to
		// the settings file. WorldScene then stays unassigned, so Update only touches it when glow
		// is enabled, and ReleaseResources checks it for null.
		try
		{
			Renderer.WorldScene = new WorldScene();
			SettingsFile.IsGlowUnsupported = false;
		}
		catch
		{
			SettingsFile.IsGlowUnsupported = true;
			SettingsFile.SetGlowEnabled(false);
			SettingsFile.Save();
		}
		// Created last; Update and ReleaseResources call Particles without a null check, so both
		// require Initialize to have completed.
		Renderer.Particles = new ParticleManager();
	}

	/// <summary>
	/// Disposes the sprite batches, the textures named below, every cached texture and effect, and
	/// the world scene and particles, then empties the Palette, PrimaryPalette, TextureCache and
	/// Effects collections. Palette is cleared so that a later InitializePalettes can add the same
	/// keys without Dictionary.Add throwing.
	/// </summary>
	public static void ReleaseResources()
	{
		Renderer.MainSpriteBatch.Dispose();
		Renderer.SecondarySpriteBatch.Dispose();
		Renderer.Palette.Clear();
		Renderer.PrimaryPalette.Clear();
		Renderer.CrosshairTexture.Dispose();
		Renderer.PointerTexture.Dispose();
		Renderer.FillTexture.Dispose();
		Renderer.SpriteTexture20.Dispose();
		Renderer.SpriteTexture21.Dispose();
		Renderer.SpriteTexture23.Dispose();
		Renderer.FallbackPowerUpIcon.Dispose();
		Renderer.RecursionIcon.Dispose();
		Renderer.ThroughputIcon.Dispose();
		Renderer.KilobyteIcon.Dispose();
		Renderer.HealthBoxTexture.Dispose();
		Renderer.NoiseFrame.Dispose();
		Renderer.TopBarTexture.Dispose();
		Renderer.TitleTexture.Dispose();
		Renderer.LoadPanelTexture.Dispose();
		Renderer.ScorePanelTexture.Dispose();
		Renderer.PausePanelTexture.Dispose();
		Renderer.LogoTexture.Dispose();
		Renderer.SliderTrackTexture.Dispose();
		Renderer.SliderKnobTexture.Dispose();
		Renderer.LeftArrowTexture.Dispose();
		Renderer.RightArrowTexture.Dispose();
		// Disposes every entry before clearing, because Clear only drops the references.
		foreach (KeyValuePair<int, Texture2D> texture in Renderer.TextureCache)
		{
			texture.Value.Dispose();
		}
		Renderer.TextureCache.Clear();
		foreach (KeyValuePair<EffectId, Effect> effect in Renderer.Effects)
		{
			effect.Value.Dispose();
		}
		Renderer.Effects.Clear();
		// WorldScene can be null when its constructor failed during Initialize.
		if (Renderer.WorldScene != null)
		{
			Renderer.WorldScene.Dispose();
		}
		Renderer.Particles.Dispose();
	}

	/// <summary>
	/// First sets defaults for colours, slots and HUD metrics, then overrides them per
	/// SettingsFile.Resolution. Widths come from Device.Viewport, not from the enum, so they follow
	/// the actual back buffer: on a 1024-wide viewport HudCenterX defaults to 512 + 100 = 612 and
	/// HudColumnWidth to 1024 / 8 = 128. Panel, button, slot, HudTop and HudBottom fields are set
	/// only inside the cases, so an unlisted resolution keeps their previous values.
	/// </summary>
	public static void ApplyResolutionLayout()
	{
		// Reads Palette, so InitializePalettes must have run first.
		Renderer.ColorPrimary = Renderer.Palette[PaletteSlot.Green];
		Renderer.ColorSecondary = Renderer.Palette[PaletteSlot.Yellow];
		Renderer.ColorTertiary = Renderer.Palette[PaletteSlot.Yellow];
		Renderer.ColorWarning = Renderer.Palette[PaletteSlot.Red];
		Renderer.IconSlot = LayoutUnit.Smaller;
		Renderer.ScoreSlot = LayoutUnit.Smaller;
		Renderer.HudCenterX = Renderer.Device.Viewport.Width / 2 + 100;
		Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 8;
		Renderer.HudRowHeight = 25;
		Renderer.HudRows = 8;
		Renderer.LabelSlot = LayoutUnit.Smaller;
		switch (SettingsFile.Resolution)
		{
		// The smallest layout narrows the HUD: with an 800 viewport, HudCenterX is 400 + 50 = 450
		// and HudColumnWidth is 800 / 10 = 80.
		case ScreenResolution.R800X600:
			Renderer.PanelWidth = 50;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 75;
			Renderer.ButtonHeight = 30;
			Renderer.HudCenterX = Renderer.Device.Viewport.Width / 2 + 50;
			Renderer.HudRows = 8;
			Renderer.ScoreSlot = LayoutUnit.Smallest;
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 10;
			Renderer.CenterSlot = LayoutUnit.Smallest;
			Renderer.TopLeftSlot = LayoutUnit.Small;
			Renderer.TopRightSlot = LayoutUnit.Small;
			Renderer.MidLeftSlot = LayoutUnit.Small;
			Renderer.MidRightSlot = LayoutUnit.Medium;
			Renderer.BottomLeftSlot = LayoutUnit.Small;
			Renderer.BottomRightSlot = LayoutUnit.Larger;
			Renderer.MiniMapSlot = LayoutUnit.Smallest;
			Renderer.HudTop = 50;
			Renderer.HudBottom = 25;
			return;
		case ScreenResolution.R1024X768:
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 8;
			Renderer.HudRowHeight = 20;
			Renderer.PanelWidth = 30;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 35;
			Renderer.CenterSlot = LayoutUnit.Smallest;
			Renderer.TopLeftSlot = LayoutUnit.Medium;
			Renderer.TopRightSlot = LayoutUnit.Medium;
			Renderer.MidLeftSlot = LayoutUnit.Small;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Small;
			Renderer.MiniMapSlot = LayoutUnit.Smaller;
			Renderer.BottomRightSlot = LayoutUnit.Larger;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		case ScreenResolution.R1280X720:
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 6;
			Renderer.HudRowHeight = 20;
			Renderer.PanelWidth = 30;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 35;
			Renderer.CenterSlot = LayoutUnit.Smallest;
			Renderer.TopLeftSlot = LayoutUnit.Medium;
			Renderer.TopRightSlot = LayoutUnit.Medium;
			Renderer.MidLeftSlot = LayoutUnit.Small;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Small;
			Renderer.MiniMapSlot = LayoutUnit.Smaller;
			Renderer.BottomRightSlot = LayoutUnit.Larger;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		case ScreenResolution.R1280X768:
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 6;
			Renderer.HudRowHeight = 20;
			Renderer.PanelWidth = 30;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 35;
			Renderer.CenterSlot = LayoutUnit.Smallest;
			Renderer.TopLeftSlot = LayoutUnit.Medium;
			Renderer.TopRightSlot = LayoutUnit.Medium;
			Renderer.MidLeftSlot = LayoutUnit.Small;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Small;
			Renderer.MiniMapSlot = LayoutUnit.Smaller;
			Renderer.BottomRightSlot = LayoutUnit.Larger;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		case ScreenResolution.R1280X800:
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 6;
			Renderer.HudRowHeight = 20;
			Renderer.PanelWidth = 30;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 35;
			Renderer.CenterSlot = LayoutUnit.Smallest;
			Renderer.TopLeftSlot = LayoutUnit.Medium;
			Renderer.TopRightSlot = LayoutUnit.Medium;
			Renderer.MidLeftSlot = LayoutUnit.Small;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Small;
			Renderer.MiniMapSlot = LayoutUnit.Smaller;
			Renderer.BottomRightSlot = LayoutUnit.Larger;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		// The only 1280-wide case that raises HudRows to 12 and moves CenterSlot and MidLeftSlot
		// up one size, since it has more vertical room.
		case ScreenResolution.R1280X960:
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 6;
			Renderer.HudRowHeight = 20;
			Renderer.HudRows = 12;
			Renderer.PanelWidth = 30;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 35;
			Renderer.CenterSlot = LayoutUnit.Smaller;
			Renderer.TopLeftSlot = LayoutUnit.Medium;
			Renderer.TopRightSlot = LayoutUnit.Medium;
			Renderer.MidLeftSlot = LayoutUnit.Medium;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Small;
			Renderer.MiniMapSlot = LayoutUnit.Smaller;
			Renderer.BottomRightSlot = LayoutUnit.Larger;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		// A 5:4 layout with taller buttons (50), wider panels (75), larger HudTop and HudBottom,
		// and HudCenterX pulled back to width / 2 + 50.
		case ScreenResolution.R1280X1024:
			Renderer.HudRows = 10;
			Renderer.ScoreSlot = LayoutUnit.Smaller;
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 6;
			Renderer.HudRowHeight = 20;
			Renderer.HudCenterX = Renderer.Device.Viewport.Width / 2 + 50;
			Renderer.HudRowHeight = 20;
			Renderer.PanelWidth = 75;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 50;
			Renderer.CenterSlot = LayoutUnit.Smaller;
			Renderer.TopLeftSlot = LayoutUnit.Large;
			Renderer.TopRightSlot = LayoutUnit.Small;
			Renderer.MidLeftSlot = LayoutUnit.Large;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Large;
			Renderer.MiniMapSlot = LayoutUnit.Small;
			Renderer.BottomRightSlot = LayoutUnit.Largest;
			Renderer.HudTop = 125;
			Renderer.HudBottom = 50;
			return;
		// The 768-high wide screens use smaller top and bottom margins (50 and 15) and the
		// smallest minimap slot.
		case ScreenResolution.R1360X768:
			Renderer.HudRows = 10;
			Renderer.ScoreSlot = LayoutUnit.Smaller;
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 6;
			Renderer.HudRowHeight = 20;
			Renderer.PanelWidth = 30;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 35;
			Renderer.CenterSlot = LayoutUnit.Smaller;
			Renderer.TopLeftSlot = LayoutUnit.Medium;
			Renderer.TopRightSlot = LayoutUnit.Small;
			Renderer.MidLeftSlot = LayoutUnit.Small;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Small;
			Renderer.MiniMapSlot = LayoutUnit.Smallest;
			Renderer.BottomRightSlot = LayoutUnit.Largest;
			Renderer.HudTop = 50;
			Renderer.HudBottom = 15;
			return;
		case ScreenResolution.R1366X768:
			Renderer.HudRows = 10;
			Renderer.ScoreSlot = LayoutUnit.Smaller;
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 6;
			Renderer.HudRowHeight = 20;
			Renderer.PanelWidth = 30;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 35;
			Renderer.CenterSlot = LayoutUnit.Smallest;
			Renderer.TopLeftSlot = LayoutUnit.Medium;
			Renderer.TopRightSlot = LayoutUnit.Small;
			Renderer.MidLeftSlot = LayoutUnit.Small;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Small;
			Renderer.MiniMapSlot = LayoutUnit.Smallest;
			Renderer.BottomRightSlot = LayoutUnit.Largest;
			Renderer.HudTop = 50;
			Renderer.HudBottom = 15;
			return;
		case ScreenResolution.R1440X900:
			Renderer.HudRows = 10;
			Renderer.ScoreSlot = LayoutUnit.Smaller;
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 6;
			Renderer.HudRowHeight = 20;
			Renderer.PanelWidth = 30;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 30;
			Renderer.CenterSlot = LayoutUnit.Smaller;
			Renderer.TopLeftSlot = LayoutUnit.Large;
			Renderer.TopRightSlot = LayoutUnit.Small;
			Renderer.MidLeftSlot = LayoutUnit.Small;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Small;
			Renderer.MiniMapSlot = LayoutUnit.Smaller;
			Renderer.BottomRightSlot = LayoutUnit.Largest;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		case ScreenResolution.R1600X900:
			Renderer.HudRows = 10;
			Renderer.ScoreSlot = LayoutUnit.Smaller;
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 6;
			Renderer.HudRowHeight = 20;
			Renderer.IconSlot = LayoutUnit.Small;
			Renderer.PanelWidth = 30;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 45;
			Renderer.CenterSlot = LayoutUnit.Smaller;
			Renderer.TopLeftSlot = LayoutUnit.Large;
			Renderer.TopRightSlot = LayoutUnit.Small;
			Renderer.MidLeftSlot = LayoutUnit.Small;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Small;
			Renderer.MiniMapSlot = LayoutUnit.Smaller;
			Renderer.BottomRightSlot = LayoutUnit.Largest;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		case ScreenResolution.R1600X1200:
			Renderer.HudRows = 10;
			Renderer.ScoreSlot = LayoutUnit.Smaller;
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 6;
			Renderer.HudRowHeight = 20;
			Renderer.IconSlot = LayoutUnit.Small;
			Renderer.IconSlot = LayoutUnit.Small;
			Renderer.PanelWidth = 75;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 50;
			Renderer.CenterSlot = LayoutUnit.Smaller;
			Renderer.TopLeftSlot = LayoutUnit.Large;
			Renderer.TopRightSlot = LayoutUnit.Small;
			Renderer.MidLeftSlot = LayoutUnit.Large;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Large;
			Renderer.MiniMapSlot = LayoutUnit.Small;
			Renderer.BottomRightSlot = LayoutUnit.Largest;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		// The only case that uses 20 HUD rows; at a 1680 viewport the columns are 1680 / 4 = 420
		// wide.
		case ScreenResolution.R1680X1050:
			Renderer.HudRows = 20;
			Renderer.ScoreSlot = LayoutUnit.Smaller;
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 4;
			Renderer.HudRowHeight = 20;
			Renderer.IconSlot = LayoutUnit.Small;
			Renderer.PanelWidth = 75;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 50;
			Renderer.CenterSlot = LayoutUnit.Smaller;
			Renderer.TopLeftSlot = LayoutUnit.Large;
			Renderer.TopRightSlot = LayoutUnit.Small;
			Renderer.MidLeftSlot = LayoutUnit.Large;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Large;
			Renderer.MiniMapSlot = LayoutUnit.Small;
			Renderer.BottomRightSlot = LayoutUnit.Largest;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		// With a 1920 viewport, columns are 1920 / 4 = 480 wide and rows shrink to 15 pixels.
		case ScreenResolution.R1920X1080:
			Renderer.HudRows = 10;
			Renderer.ScoreSlot = LayoutUnit.Smaller;
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 4;
			Renderer.HudRowHeight = 15;
			Renderer.PanelWidth = 100;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 50;
			Renderer.CenterSlot = LayoutUnit.Smaller;
			Renderer.TopLeftSlot = LayoutUnit.Large;
			Renderer.TopRightSlot = LayoutUnit.Small;
			Renderer.MidLeftSlot = LayoutUnit.Large;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Large;
			Renderer.MiniMapSlot = LayoutUnit.Small;
			Renderer.BottomRightSlot = LayoutUnit.Largest;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		case ScreenResolution.R1920X1200:
			Renderer.HudRows = 10;
			Renderer.ScoreSlot = LayoutUnit.Smaller;
			Renderer.HudColumnWidth = Renderer.Device.Viewport.Width / 4;
			Renderer.HudRowHeight = 15;
			Renderer.PanelWidth = 100;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 50;
			Renderer.CenterSlot = LayoutUnit.Smaller;
			Renderer.TopLeftSlot = LayoutUnit.Large;
			Renderer.TopRightSlot = LayoutUnit.Small;
			Renderer.MidLeftSlot = LayoutUnit.Large;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Large;
			Renderer.MiniMapSlot = LayoutUnit.Small;
			Renderer.BottomRightSlot = LayoutUnit.Largest;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		// Leaves the HUD metrics at their defaults: 8 rows of 25 pixels, columns of width / 8 (320
		// at 2560), centre at width / 2 + 100.
		case ScreenResolution.R2560X1440:
			Renderer.PanelWidth = 100;
			Renderer.PanelPadding = 10;
			Renderer.ButtonWidth = 100;
			Renderer.ButtonHeight = 50;
			Renderer.CenterSlot = LayoutUnit.Smaller;
			Renderer.TopLeftSlot = LayoutUnit.Large;
			Renderer.TopRightSlot = LayoutUnit.Small;
			Renderer.MidLeftSlot = LayoutUnit.Large;
			Renderer.MidRightSlot = LayoutUnit.Large;
			Renderer.BottomLeftSlot = LayoutUnit.Large;
			Renderer.MiniMapSlot = LayoutUnit.Small;
			Renderer.BottomRightSlot = LayoutUnit.Largest;
			Renderer.HudTop = 75;
			Renderer.HudBottom = 25;
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Fills Palette with eleven base colours, then with role slots that copy a base colour. Color
	/// is a struct, so each alias holds a copy, and changing one entry later does not change the
	/// others. Uses Dictionary.Add, so it must run on an empty Palette. The random picks at the end
	/// choose among the four PrimaryPalette entries.
	/// </summary>
	public static void InitializePalettes()
	{
		Renderer.Palette.Add(PaletteSlot.Transparent, Microsoft.Xna.Framework.Color.Transparent);
		Renderer.Palette.Add(PaletteSlot.Black, Microsoft.Xna.Framework.Color.Black);
		Renderer.Palette.Add(PaletteSlot.Purple, new Microsoft.Xna.Framework.Color(186, 24, 255));
		Renderer.Palette.Add(PaletteSlot.Blue, new Microsoft.Xna.Framework.Color(0, 0, 255));
		Renderer.Palette.Add(PaletteSlot.Cyan, new Microsoft.Xna.Framework.Color(154, 255, 255));
		Renderer.Palette.Add(PaletteSlot.Green, new Microsoft.Xna.Framework.Color(0, 255, 0));
		Renderer.Palette.Add(PaletteSlot.Yellow, new Microsoft.Xna.Framework.Color(255, 255, 0));
		Renderer.Palette.Add(PaletteSlot.Orange, new Microsoft.Xna.Framework.Color(255, 73, 0));
		Renderer.Palette.Add(PaletteSlot.Red, new Microsoft.Xna.Framework.Color(255, 0, 0));
		Renderer.Palette.Add(PaletteSlot.Magenta, new Microsoft.Xna.Framework.Color(255, 0, 255));
		Renderer.Palette.Add(PaletteSlot.White, Microsoft.Xna.Framework.Color.White);
		// From here on the role slots reuse base entries, so these lines depend on the base
		// colours above already being present.
		Renderer.Palette.Add(PaletteSlot.Grey, Renderer.Palette[PaletteSlot.Black]);
		Renderer.Palette.Add(PaletteSlot.NightBlue, Renderer.Palette[PaletteSlot.Blue]);
		Renderer.Palette.Add(PaletteSlot.DarkColor, Renderer.Palette[PaletteSlot.Black]);
		Renderer.Palette.Add(PaletteSlot.WeekColor, Renderer.Palette[PaletteSlot.Cyan]);
		Renderer.Palette.Add(PaletteSlot.Dark, Renderer.Palette[PaletteSlot.Blue]);
		Renderer.Palette.Add(PaletteSlot.Light, Renderer.Palette[PaletteSlot.Cyan]);
		Renderer.Palette.Add(PaletteSlot.Accent, Renderer.Palette[PaletteSlot.Cyan]);
		Renderer.Palette.Add(PaletteSlot.Glow, Renderer.Palette[PaletteSlot.Cyan]);
		Renderer.Palette.Add(PaletteSlot.Highlight, Renderer.Palette[PaletteSlot.Yellow]);
		Renderer.Palette.Add(PaletteSlot.Warm, Renderer.Palette[PaletteSlot.Orange]);
		Renderer.Palette.Add(PaletteSlot.Hot, Renderer.Palette[PaletteSlot.Red]);
		Renderer.Palette.Add(PaletteSlot.IntroColor, Renderer.Palette[PaletteSlot.Purple]);
		Renderer.Palette.Add(PaletteSlot.Primary, Renderer.Palette[PaletteSlot.Purple]);
		Renderer.Palette.Add(PaletteSlot.Secondary, Renderer.Palette[PaletteSlot.Magenta]);
		Renderer.Palette.Add(PaletteSlot.HealthOn, Renderer.Palette[PaletteSlot.Green]);
		Renderer.Palette.Add(PaletteSlot.HealthOff, Renderer.Palette[PaletteSlot.Red]);
		Renderer.Palette.Add(PaletteSlot.Field, Renderer.Palette[PaletteSlot.Green]);
		Renderer.Palette.Add(PaletteSlot.Normal, Renderer.Palette[PaletteSlot.Black]);
		// PrimaryPalette is the pool that the colour fade and RandomizeColors draw from; its four
		// entries give Rng.Next(0, 4) a result from 0 to 3.
		Renderer.PrimaryPalette.Add(Renderer.Palette[PaletteSlot.Purple]);
		Renderer.PrimaryPalette.Add(Renderer.Palette[PaletteSlot.Blue]);
		Renderer.PrimaryPalette.Add(Renderer.Palette[PaletteSlot.Magenta]);
		Renderer.PrimaryPalette.Add(Renderer.Palette[PaletteSlot.Red]);
		Renderer.SecondaryPalette.Add(Renderer.Palette[PaletteSlot.Yellow]);
		Renderer.SecondaryPalette.Add(Renderer.Palette[PaletteSlot.Magenta]);
		Renderer.SecondaryPalette.Add(Renderer.Palette[PaletteSlot.Green]);
		// Each role colour gets an independent pick, so two roles can land on the same colour.
		Renderer.TargetColor = Renderer.PrimaryPalette[Renderer.Rng.Next(0, Renderer.PrimaryPalette.Count)];
		Renderer.BackgroundColor = Renderer.PrimaryPalette[Renderer.Rng.Next(0, Renderer.PrimaryPalette.Count)];
		Renderer.AccentColor = Renderer.PrimaryPalette[Renderer.Rng.Next(0, Renderer.PrimaryPalette.Count)];
		Renderer.BorderColor = Renderer.PrimaryPalette[Renderer.Rng.Next(0, Renderer.PrimaryPalette.Count)];
		Renderer.HighlightColor = Renderer.PrimaryPalette[Renderer.Rng.Next(0, Renderer.PrimaryPalette.Count)];
		// Block colours are fixed slots rather than random picks; armored and damaged blocks both
		// use yellow.
		Renderer.ReproducingBlockColor = Renderer.Palette[PaletteSlot.Orange];
		Renderer.BonusBlockColor = Renderer.Palette[PaletteSlot.Blue];
		Renderer.StaticBlockColor = Renderer.Palette[PaletteSlot.Red];
		Renderer.WeaponBlockColor = Renderer.Palette[PaletteSlot.Green];
		Renderer.FriendlyBlockColor = Renderer.Palette[PaletteSlot.Purple];
		Renderer.ArmoredBlockColor = Renderer.Palette[PaletteSlot.Yellow];
		Renderer.DamagedBlockColor = Renderer.Palette[PaletteSlot.Yellow];
	}

	/// <summary>
	/// Picks new start and target colours for the fade without resetting ColorBlend, so the fade
	/// continues from its current blend fraction with the new pair.
	/// </summary>
	public static void RandomizeColors()
	{
		Renderer.TargetColor = Renderer.PrimaryPalette[Renderer.Rng.Next(0, Renderer.PrimaryPalette.Count)];
		Renderer.BackgroundColor = Renderer.PrimaryPalette[Renderer.Rng.Next(0, Renderer.PrimaryPalette.Count)];
	}

	/// <summary>
	/// Only Kilobyte, Recursion and Throughput have their own icons; every other power-up type,
	/// Semaphore and Health included, gets FallbackPowerUpIcon.
	/// </summary>
	public static Texture2D GetPowerUpIcon(PowerUpType powerUpType)
	{
		switch (powerUpType)
		{
		case PowerUpType.Kilobyte:
			return Renderer.KilobyteIcon;
		case PowerUpType.Recursion:
			return Renderer.RecursionIcon;
		case PowerUpType.Throughput:
			return Renderer.ThroughputIcon;
		}
		return Renderer.FallbackPowerUpIcon;
	}

	public static bool GetFullScreen()
	{
		return Renderer.GraphicsManager.IsFullScreen;
	}

	/// <summary>
	/// ApplyChanges is needed for the new IsFullScreen value to take effect on the device at once.
	/// </summary>
	public static void SetFullScreen(bool fullScreen)
	{
		Renderer.GraphicsManager.IsFullScreen = fullScreen;
		Renderer.GraphicsManager.ApplyChanges();
	}

	/// <summary>
	/// Maps the settings value to a per-update scroll step and a ring spin speed. Scroll steps are
	/// negative, so ScrollOffset moves down toward -1 and wraps to 0 in Update. At Slow (-0.01) a
	/// wrap takes about 100 updates; at Fast (-0.07) it takes 15, ending near -1.05. An unlisted
	/// value leaves both speeds unchanged.
	/// </summary>
	public static void ApplyBackgroundSpeed()
	{
		switch (SettingsFile.BackgroundSpeed)
		{
		case BackgroundSpeed.Stop:
			Renderer.ScrollSpeed = 0f;
			Renderer.RingSpinSpeed = 0f;
			return;
		case BackgroundSpeed.Slow:
			Renderer.ScrollSpeed = -0.01f;
			Renderer.RingSpinSpeed = 0.05f;
			return;
		case BackgroundSpeed.Fast:
			Renderer.ScrollSpeed = -0.07f;
			Renderer.RingSpinSpeed = 0.1f;
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Stops motion but keeps the current ScrollOffset; ResetScrollOffset rewinds the offset
	/// separately.
	/// </summary>
	public static void ResetScroll()
	{
		Renderer.ScrollSpeed = 0f;
		Renderer.RingSpinSpeed = 0f;
	}

	public static void ResetScrollOffset()
	{
		Renderer.ScrollOffset = 0f;
	}

	/// <summary>
	/// Each timer accumulates elapsed game time and fires when it passes its period: 10 ms for the
	/// colour fade, 100 ms for noise frames, 20 ms for the pulse. Only one period is subtracted per
	/// call, so a long frame leaves a remainder that later calls work off one step each. For
	/// example, a 16 ms frame runs one colour step and leaves 6 ms.
	/// </summary>
	public static void Update(GameTime gameTime, InputState input)
	{
		Renderer.PulseTimer += gameTime.ElapsedGameTime;
		Renderer.NoiseTimer += gameTime.ElapsedGameTime;
		Renderer.ColorTimer += gameTime.ElapsedGameTime;
		Renderer.Particles.Update(gameTime);
		// WorldScene is only updated while glow is enabled; Initialize turns glow off when
		// WorldScene could not be built.
		if (SettingsFile.GetGlowEnabled())
		{
			Renderer.WorldScene.Update(gameTime);
		}
		// A ColorEffect of 0 selects the animated fade. Any other value writes BackgroundColor
		// straight into the terrain and model parameter on every call.
		if (SettingsFile.ColorEffect == 0)
		{
			if (Renderer.ColorTimer > TimeSpan.FromMilliseconds(10.0))
			{
				Renderer.ColorTimer -= TimeSpan.FromMilliseconds(10.0);
				// After a fade finishes, the colour holds while ColorHoldTicks counts down from
				// 100 to below zero, which is 101 steps of 10 ms. Then the old target becomes the
				// new start, ColorBlend restarts at 0, and a fresh target and highlight are drawn
				// from PrimaryPalette.
				if (Renderer.ColorCycleComplete)
				{
					Renderer.ColorHoldTicks--;
					if (Renderer.ColorHoldTicks < 0)
					{
						Renderer.ColorCycleComplete = false;
						Renderer.ColorBlend = 0f;
						Renderer.BackgroundColor = Renderer.TargetColor;
						Renderer.TargetColor = Renderer.PrimaryPalette[Renderer.Rng.Next(0, Renderer.PrimaryPalette.Count)];
						Renderer.HighlightColor = Renderer.PrimaryPalette[Renderer.Rng.Next(0, Renderer.PrimaryPalette.Count)];
					}
				}
				else
				{
					// Sends the blended colour to the terrain and model effects and to the
					// particles, so all three stay the same colour. ColorBlend grows by 0.01 per
					// step, so a full fade from 0 takes about 100 steps, roughly one second. The
					// first fade starts from the initial 0.5.
					Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909453184)].SetValue(Microsoft.Xna.Framework.Color.Lerp(Renderer.BackgroundColor, Renderer.TargetColor, Renderer.ColorBlend).ToVector4());
					Renderer.Effects[EffectId.Model].Parameters[StringTable.Get(1909453184)].SetValue(Microsoft.Xna.Framework.Color.Lerp(Renderer.BackgroundColor, Renderer.TargetColor, Renderer.ColorBlend).ToVector4());
					Renderer.Particles.ApplyColor(Microsoft.Xna.Framework.Color.Lerp(Renderer.BackgroundColor, Renderer.TargetColor, Renderer.ColorBlend));
					Renderer.ColorBlend += 0.01f;
					// Clamps at 1 so the final colour is exactly TargetColor, despite
					// floating-point drift from repeated 0.01 additions.
					if (Renderer.ColorBlend >= 1f)
					{
						Renderer.ColorBlend = 1f;
						Renderer.ColorCycleComplete = true;
						Renderer.ColorHoldTicks = 100;
					}
				}
			}
		}
		else
		{
			Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909453184)].SetValue(Renderer.BackgroundColor.ToVector4());
			Renderer.Effects[EffectId.Model].Parameters[StringTable.Get(1909453184)].SetValue(Renderer.BackgroundColor.ToVector4());
		}
		Renderer.ScrollOffset += Renderer.ScrollSpeed;
		// Wraps in either direction, so negative and positive scroll speeds both stay within the
		// range -1 to 1 that is passed to the shader.
		if (Renderer.ScrollOffset >= 1f || Renderer.ScrollOffset <= -1f)
		{
			Renderer.ScrollOffset = 0f;
		}
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909454409)].SetValue(Renderer.ScrollOffset);
		// Every 100 ms the same new noise frame is written to both the noise and terrain effects,
		// so their noise patterns stay in step.
		if (Renderer.NoiseTimer > TimeSpan.FromMilliseconds(100.0))
		{
			Renderer.NoiseTimer -= TimeSpan.FromMilliseconds(100.0);
			Renderer.NoiseFrame = Renderer.NoiseMap.NextFullFrame();
			Renderer.Effects[EffectId.Noise].Parameters[StringTable.Get(1909454245)].SetValue(Renderer.NoiseFrame);
			Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909454489)].SetValue(Renderer.NoiseFrame);
		}
		// Every 20 ms PulseValue moves by 0.01, bouncing between 0.4 and 0.8. A full rise or fall
		// is 40 steps, about 0.8 s. From the initial 0.5 while rising, the first peak comes after
		// 30 steps. The value is written to the model and noise effects.
		if (Renderer.PulseTimer > TimeSpan.FromMilliseconds(20.0))
		{
			Renderer.PulseTimer -= TimeSpan.FromMilliseconds(20.0);
			if (Renderer.PulseRising)
			{
				Renderer.PulseValue += 0.01f;
				if (Renderer.PulseValue >= 0.8f)
				{
					Renderer.PulseValue = 0.8f;
					Renderer.PulseRising = false;
				}
			}
			else
			{
				Renderer.PulseValue -= 0.01f;
				if (Renderer.PulseValue < 0.4f)
				{
					Renderer.PulseRising = true;
					Renderer.PulseValue = 0.4f;
				}
			}
			Renderer.Effects[EffectId.Model].Parameters[StringTable.Get(1909453303)].SetValue(Renderer.PulseValue);
			Renderer.Effects[EffectId.Noise].Parameters[StringTable.Get(1909453303)].SetValue(Renderer.PulseValue);
		}
	}

	/// <summary>
	/// Writes the light direction, ambient colour and diffuse colour to the model, terrain and
	/// noise effects. The emissive colour goes only to model and terrain, and Update later
	/// overwrites it with the fade colour. It also fixes the four fog distances and sends them to
	/// the background effect. Intensity and Scale are stored here but in this class are only read
	/// by BuildDebugReport.
	/// </summary>
	public static void ConfigureEffects(Vector3 lightDirection, Microsoft.Xna.Framework.Color ambient, Microsoft.Xna.Framework.Color diffuse)
	{
		Renderer.Effects[EffectId.Model].Parameters[StringTable.Get(1909453291)].SetValue(lightDirection);
		Renderer.Effects[EffectId.Model].Parameters[StringTable.Get(1909453264)].SetValue(ambient.ToVector4());
		Renderer.Effects[EffectId.Model].Parameters[StringTable.Get(1909453249)].SetValue(diffuse.ToVector4());
		Renderer.Effects[EffectId.Model].Parameters[StringTable.Get(1909453184)].SetValue(Renderer.EmissiveColor.ToVector4());
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909453291)].SetValue(lightDirection);
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909453264)].SetValue(ambient.ToVector4());
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909453249)].SetValue(diffuse.ToVector4());
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909453184)].SetValue(Renderer.EmissiveColor.ToVector4());
		Renderer.Effects[EffectId.Noise].Parameters[StringTable.Get(1909453291)].SetValue(lightDirection);
		Renderer.Effects[EffectId.Noise].Parameters[StringTable.Get(1909453264)].SetValue(ambient.ToVector4());
		Renderer.Effects[EffectId.Noise].Parameters[StringTable.Get(1909453249)].SetValue(diffuse.ToVector4());
		Renderer.InnerRadius = 2000f;
		Renderer.OuterRadius = 3000f;
		Renderer.MaxDistance = 8500f;
		Renderer.FarDistance = 19300f;
		Renderer.Intensity = 100f;
		Renderer.Scale = 100f;
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909453356)].SetValue(Renderer.MaxDistance);
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909453338)].SetValue(Renderer.FarDistance);
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909453318)].SetValue(Renderer.InnerRadius);
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909453427)].SetValue(Renderer.OuterRadius);
		// The vector's last component is 255 rather than a 0..1 value, unlike the colours
		// elsewhere that go through ToVector4.
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909444472)].SetValue(new Vector4(0f, 0f, 0f, 255f));
	}

	/// <summary>
	/// Re-sends the four public distance fields to the background effect; call it after changing
	/// any of them, because the shader keeps the values from the last upload.
	/// </summary>
	public static void RefreshFogSettings()
	{
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909453356)].SetValue(Renderer.MaxDistance);
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909453338)].SetValue(Renderer.FarDistance);
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909453318)].SetValue(Renderer.InnerRadius);
		Renderer.Effects[EffectId.Background].Parameters[StringTable.Get(1909453427)].SetValue(Renderer.OuterRadius);
	}

	/// <summary>
	/// Places a virtual light 20 units right and 20 units up from the camera, in the camera's own
	/// axes: the local offset is rotated by the camera orientation and then translated to the
	/// camera position. The light points from there toward Player.StartPosition, normalized to unit
	/// length. The same direction goes to the model, terrain and noise effects, so lighting follows
	/// the camera as it moves.
	/// </summary>
	public static void UpdateLightDirection(Vector3 direction)
	{
		Microsoft.Xna.Framework.Matrix rotation = Microsoft.Xna.Framework.Matrix.CreateFromQuaternion(Renderer.Camera.GetOrientation());
		Microsoft.Xna.Framework.Matrix cameraWorld = rotation * Microsoft.Xna.Framework.Matrix.CreateTranslation(Renderer.Camera.GetPosition());
		Vector3 lightOffset = new Vector3(20f, 20f, 0f);
		Vector3 lightPosition = Vector3.Transform(lightOffset, cameraWorld);
		Vector3 lightDirection = Player.StartPosition - lightPosition;
		lightDirection.Normalize();
		Renderer.Effects[EffectId.Model].Parameters[StringTable.Get(1909453291)].SetValue(lightDirection);
		Renderer.Effects[EffectId.Terrain].Parameters[StringTable.Get(1909453291)].SetValue(lightDirection);
		Renderer.Effects[EffectId.Noise].Parameters[StringTable.Get(1909453291)].SetValue(lightDirection);
	}

	/// <summary>
	/// Builds a multi-line text of label-value pairs for Scale, the fog distances and Intensity,
	/// each ending in a newline, with ScrollSpeed appended last without a label or trailing
	/// newline.
	/// </summary>
	public static string BuildDebugReport()
	{
		string text = string.Empty;
		text = text + StringTable.Get(1909453406) + Renderer.Scale.ToString() + Environment.NewLine;
		text = text + StringTable.Get(1909453387) + Renderer.MaxDistance.ToString() + Environment.NewLine;
		text = text + StringTable.Get(1909453488) + Renderer.FarDistance.ToString() + Environment.NewLine;
		text = text + StringTable.Get(1909453468) + Renderer.Intensity.ToString() + Environment.NewLine;
		text = text + StringTable.Get(1909453448) + Renderer.InnerRadius.ToString() + Environment.NewLine;
		text = text + StringTable.Get(1909453556) + Renderer.OuterRadius.ToString() + Environment.NewLine;
		text = text + Renderer.ScrollSpeed.ToString();
		return text;
	}

	/// <summary>
	/// Creates a new DepthStencilState on every call and assigns it to the device; only
	/// depth-buffer enabling is set explicitly.
	/// </summary>
	public static void EnableDepthTest()
	{
		DepthStencilState depthStencilState = new DepthStencilState();
		depthStencilState.DepthBufferEnable = true;
		Renderer.Device.DepthStencilState = depthStencilState;
	}

	public static void DisableDepthTest()
	{
		DepthStencilState depthStencilState = new DepthStencilState();
		depthStencilState.DepthBufferEnable = false;
		Renderer.Device.DepthStencilState = depthStencilState;
	}

	/// <summary>
	/// Health returns plain white, and any type without a case, including the one with no colour of
	/// its own, returns blue. Both bypass Palette.
	/// </summary>
	public static Microsoft.Xna.Framework.Color GetPowerUpColor(PowerUpType powerUpType)
	{
		switch (powerUpType)
		{
		case PowerUpType.Recursion:
			return Renderer.Palette[PaletteSlot.Purple];
		case PowerUpType.Throughput:
			return Renderer.Palette[PaletteSlot.Red];
		case PowerUpType.Semaphore:
			return Renderer.Palette[PaletteSlot.Green];
		case PowerUpType.Kilobyte:
			return Renderer.Palette[PaletteSlot.Yellow];
		case PowerUpType.Health:
			return Microsoft.Xna.Framework.Color.White;
		default:
			return Microsoft.Xna.Framework.Color.Blue;
		}
	}

	/// <summary>
	/// Converts a texture's flat, row-major pixel array into a grid indexed [x, y]. For a
	/// 4-pixel-wide texture, the pixel at x = 1, y = 2 is read from index 1 + 2 * 4 = 9. GetData
	/// reads the whole top mip level, so the array is sized width times height.
	/// </summary>
	public static Microsoft.Xna.Framework.Color[,] GetPixelGrid(Texture2D texture)
	{
		Microsoft.Xna.Framework.Color[] pixels = new Microsoft.Xna.Framework.Color[texture.Width * texture.Height];
		texture.GetData<Microsoft.Xna.Framework.Color>(pixels);
		Microsoft.Xna.Framework.Color[,] grid = new Microsoft.Xna.Framework.Color[texture.Width, texture.Height];
		for (int i = 0; i < texture.Width; i++)
		{
			for (int j = 0; j < texture.Height; j++)
			{
				grid[i, j] = pixels[i + j * texture.Width];
			}
		}
		return grid;
	}

	public static Microsoft.Xna.Framework.GraphicsDeviceManager GraphicsManager;

	public static GraphicsDevice Device;

	public static SpriteBatch SecondarySpriteBatch;

	public static SpriteBatch MainSpriteBatch;

	/// <summary>
	/// Null when its constructor threw during Initialize.
	/// </summary>
	public static WorldScene WorldScene;

	public static CameraController Camera;

	public static TextureGenerator NoiseMap;

	public static Texture2D TopBarTexture;

	public static Texture2D PresentsTexture;

	public static Texture2D LogoTexture;

	public static Texture2D TitleTexture;

	public static Texture2D LoadPanelTexture;

	public static Texture2D ScorePanelTexture;

	public static Texture2D PausePanelTexture;

	public static Texture2D ConfirmPanelTexture;

	public static Texture2D SliderTrackTexture;

	public static Texture2D SliderKnobTexture;

	public static Texture2D LeftArrowTexture;

	public static Texture2D RightArrowTexture;

	public static Texture2D SpriteTexture13;

	public static Texture2D SpriteTexture14;

	public static Texture2D CrosshairTexture;

	public static Texture2D PointerTexture;

	public static Texture2D FillTexture;

	/// <summary>
	/// Holds the loaded texture at first, then the latest generated noise frame once Update starts
	/// replacing it every 100 ms.
	/// </summary>
	public static Texture2D NoiseFrame;

	public static Texture2D HealthBoxTexture;

	public static Texture2D ThroughputIcon;

	public static Texture2D RecursionIcon;

	public static Texture2D KilobyteIcon;

	public static Texture2D FallbackPowerUpIcon;

	public static Texture2D SpriteTexture19;

	public static Texture2D SpriteTexture20;

	public static Texture2D SpriteTexture21;

	public static Texture2D SpriteTexture22;

	public static Texture2D SpriteTexture23;

	public static Texture2D SpriteTexture24;

	public static Texture2D SpriteTexture25;

	public static Texture2D SpriteTexture26;

	public static Texture2D SpriteTexture27;

	public static Texture2D SpriteTexture28;

	/// <summary>
	/// The four distances below are set by ConfigureEffects and uploaded to the background effect;
	/// edit them, then call RefreshFogSettings.
	/// </summary>
	public static float InnerRadius;

	public static float MaxDistance;

	public static float OuterRadius;

	public static float FarDistance;

	public static float Intensity;

	public static float Scale;

	/// <summary>
	/// Layout values in pixels; most are assigned only inside the resolution cases of
	/// ApplyResolutionLayout.
	/// </summary>
	public static int PanelWidth;

	public static int PanelPadding;

	public static int ButtonWidth;

	public static int ButtonHeight;

	public static int HudTop;

	public static int HudBottom;

	public static int HudCenterX;

	public static int HudRows;

	public static int HudColumnWidth;

	public static int HudRowHeight;

	public static LayoutUnit TopLeftSlot;

	public static LayoutUnit TopRightSlot;

	public static LayoutUnit MidLeftSlot;

	public static LayoutUnit MidRightSlot;

	public static LayoutUnit BottomLeftSlot;

	public static LayoutUnit BottomRightSlot;

	public static LayoutUnit CenterSlot;

	public static LayoutUnit IconSlot;

	public static LayoutUnit MiniMapSlot;

	public static LayoutUnit ScoreSlot;

	public static LayoutUnit LabelSlot;

	public static Microsoft.Xna.Framework.Color ColorPrimary;

	public static Microsoft.Xna.Framework.Color ColorSecondary;

	public static Microsoft.Xna.Framework.Color ColorTertiary;

	public static Microsoft.Xna.Framework.Color ColorWarning;

	public static ParticleManager Particles;

	public static float MinAlpha = 0.25f;

	public static float MaxAlpha = 0.8f;

	/// <summary>
	/// Keyed by EffectId and filled once by Initialize. Methods index it directly, so each key they
	/// use must have been added.
	/// </summary>
	public static Dictionary<EffectId, Effect> Effects = new Dictionary<EffectId, Effect>();

	/// <summary>
	/// Keyed by int; ReleaseResources disposes every texture in it.
	/// </summary>
	public static Dictionary<int, Texture2D> TextureCache = new Dictionary<int, Texture2D>();

	/// <summary>
	/// Oscillates between 0.4 and 0.8 in Update; PulseRising gives its current direction.
	/// </summary>
	private static float PulseValue = 0.5f;

	private static bool PulseRising = true;

	private static TimeSpan PulseTimer = TimeSpan.Zero;

	private static TimeSpan NoiseTimer = TimeSpan.Zero;

	/// <summary>
	/// Kept between -1 and 1 by the wrap in Update and written to the background effect every
	/// frame.
	/// </summary>
	private static float ScrollOffset = 0f;

	private static float ScrollSpeed = 0f;

	public static float RingSpinSpeed = 0f;

	private static Microsoft.Xna.Framework.Color EmissiveColor = Microsoft.Xna.Framework.Color.Yellow;

	public static Dictionary<PaletteSlot, Microsoft.Xna.Framework.Color> Palette = new Dictionary<PaletteSlot, Microsoft.Xna.Framework.Color>();

	public static List<Microsoft.Xna.Framework.Color> PrimaryPalette = new List<Microsoft.Xna.Framework.Color>();

	public static List<Microsoft.Xna.Framework.Color> SecondaryPalette = new List<Microsoft.Xna.Framework.Color>();

	/// <summary>
	/// Fraction of the way from BackgroundColor to TargetColor; it rises by 0.01 per 10 ms step up
	/// to 1.
	/// </summary>
	public static float ColorBlend = 0.5f;

	private static TimeSpan ColorTimer = TimeSpan.Zero;

	public static Microsoft.Xna.Framework.Color BackgroundColor = Microsoft.Xna.Framework.Color.Black;

	public static Microsoft.Xna.Framework.Color TargetColor = Microsoft.Xna.Framework.Color.White;

	public static Microsoft.Xna.Framework.Color BorderColor = Microsoft.Xna.Framework.Color.Black;

	public static Microsoft.Xna.Framework.Color AccentColor = Microsoft.Xna.Framework.Color.White;

	public static Microsoft.Xna.Framework.Color HighlightColor = Microsoft.Xna.Framework.Color.White;

	public static Microsoft.Xna.Framework.Color ReproducingBlockColor = Microsoft.Xna.Framework.Color.White;

	public static Microsoft.Xna.Framework.Color BonusBlockColor = Microsoft.Xna.Framework.Color.White;

	public static Microsoft.Xna.Framework.Color StaticBlockColor = Microsoft.Xna.Framework.Color.White;

	public static Microsoft.Xna.Framework.Color WeaponBlockColor = Microsoft.Xna.Framework.Color.White;

	public static Microsoft.Xna.Framework.Color FriendlyBlockColor = Microsoft.Xna.Framework.Color.White;

	public static Microsoft.Xna.Framework.Color ArmoredBlockColor = Microsoft.Xna.Framework.Color.White;

	public static Microsoft.Xna.Framework.Color DamagedBlockColor = Microsoft.Xna.Framework.Color.White;

	public static Microsoft.Xna.Framework.Color HintColor = Microsoft.Xna.Framework.Color.White;

	/// <summary>
	/// True while the finished fade colour is held; ColorHoldTicks counts the remaining 10 ms steps
	/// of that hold.
	/// </summary>
	public static bool ColorCycleComplete = false;

	public static int ColorHoldTicks = 10;

	/// <summary>
	/// Shared generator for all random palette picks in this class.
	/// </summary>
	public static Random Rng = new Random();
}
