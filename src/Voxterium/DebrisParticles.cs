/*
 * Sets up an additive particle effect whose particles last about a second, drift slowly and grow
 * from 0.5–1.5 to 2.5–3.5 in size, tinted between the palette's accent colour and white.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

internal sealed class DebrisParticles : ParticleEffect
{
	public DebrisParticles()
	{
		// Runs after the base constructor, so the inherited effect must already exist; the sprite
		// texture is bound once per instance.
		this.effect.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture21);
	}

	protected override void Configure(EmitterSettings settings)
	{
		settings.TextureName = StringTable.Get(1909452386);
		settings.MaxParticles = 10000;
		settings.Duration = TimeSpan.FromSeconds(1.0);
		settings.DurationRandomness = 1f;
		settings.MinHorizontalVelocity = 0.5f;
		settings.MaxHorizontalVelocity = 1f;
		settings.MinVerticalVelocity = -0.5f;
		settings.MaxVerticalVelocity = 0.5f;
		settings.EndVelocity = 0f;
		settings.MinColor = Renderer.Palette[PaletteSlot.Accent];
		settings.MaxColor = Microsoft.Xna.Framework.Color.White;
		settings.MinRotateSpeed = -1f;
		settings.MaxRotateSpeed = 1f;
		settings.MinStartSize = 0.5f;
		settings.MaxStartSize = 1.5f;
		settings.MinEndSize = 2.5f;
		settings.MaxEndSize = 3.5f;
		settings.BlendState = BlendState.Additive;
	}
}
