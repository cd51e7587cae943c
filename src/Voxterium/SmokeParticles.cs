/*
 * Sets up a small additive smoke effect of at most 200 particles that last about a second, move
 * faster than debris or fire and grow slightly, tinted between the palette's dark and light
 * colours.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

internal sealed class SmokeParticles : ParticleEffect
{
	public SmokeParticles()
	{
		this.effect.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture20);
	}

	protected override void Configure(EmitterSettings settings)
	{
		settings.TextureName = StringTable.Get(1909452386);
		// Capped at 200, far below the 10000 used by debris and fire.
		settings.MaxParticles = 200;
		settings.Duration = TimeSpan.FromSeconds(1.0);
		settings.DurationRandomness = 1f;
		settings.MinHorizontalVelocity = 5f;
		settings.MaxHorizontalVelocity = 10f;
		settings.MinVerticalVelocity = -8f;
		settings.MaxVerticalVelocity = 8f;
		settings.EndVelocity = 0f;
		settings.MinColor = Renderer.Palette[PaletteSlot.Dark];
		settings.MaxColor = Renderer.Palette[PaletteSlot.Light];
		settings.MinRotateSpeed = -1f;
		settings.MaxRotateSpeed = 1f;
		settings.MinStartSize = 0.2f;
		settings.MaxStartSize = 0.5f;
		settings.MinEndSize = 0.5f;
		settings.MaxEndSize = 0.75f;
		settings.BlendState = BlendState.Additive;
	}
}
