/*
 * Sets up a short-lived additive particle effect whose particles last about 300 ms, barely move
 * and shrink from 2.5–3.5 to 0.5–1 in size, in a pale version of the palette's accent colour.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

internal sealed class FireParticles : ParticleEffect
{
	public FireParticles()
	{
		this.effect.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture24);
	}

	protected override void Configure(EmitterSettings settings)
	{
		settings.TextureName = StringTable.Get(1909452386);
		settings.MaxParticles = 10000;
		settings.Duration = TimeSpan.FromMilliseconds(300.0);
		settings.DurationRandomness = 1f;
		settings.MinHorizontalVelocity = 0.1f;
		settings.MaxHorizontalVelocity = 0.1f;
		settings.MinVerticalVelocity = -0.1f;
		settings.MaxVerticalVelocity = 0.1f;
		settings.EndVelocity = 0f;
		// Both colour limits push the accent colour toward white, by MinAlpha and MaxAlpha; an
		// amount of 0.5 would give a colour halfway between the two.
		settings.MinColor = Color.Lerp(Renderer.Palette[PaletteSlot.Accent], Color.White, Renderer.MinAlpha);
		settings.MaxColor = Color.Lerp(Renderer.Palette[PaletteSlot.Accent], Color.White, Renderer.MaxAlpha);
		settings.MinRotateSpeed = -1f;
		settings.MaxRotateSpeed = 1f;
		settings.MinStartSize = 2.5f;
		settings.MaxStartSize = 3.5f;
		settings.MinEndSize = 0.5f;
		settings.MaxEndSize = 1f;
		settings.BlendState = BlendState.Additive;
	}
}
