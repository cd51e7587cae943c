/*
 * Three sealed particle effects that differ only in their data. Each constructor binds a different
 * Renderer sprite texture to the effect parameter under the same string-table key. Each Configure
 * fills the EmitterSettings it receives with fixed capacity, lifetime, velocity, size and colour
 * ranges and additive blending.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

internal sealed class BeamParticles : ParticleEffect
{
	public BeamParticles()
	{
		// this.effect comes from the ParticleEffect base and must already exist when this
		// constructor runs. All three classes set the same parameter, so only the texture differs.
		this.effect.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture22);
	}

	protected override void Configure(EmitterSettings settings)
	{
		settings.TextureName = StringTable.Get(1909452386);
		settings.MaxParticles = 1000;
		settings.Duration = TimeSpan.FromMilliseconds(500.0);
		settings.DurationRandomness = 1f;
		settings.MinHorizontalVelocity = 0.5f;
		settings.MaxHorizontalVelocity = 2f;
		settings.MinVerticalVelocity = -1f;
		settings.MaxVerticalVelocity = 1f;
		settings.EndVelocity = 0f;
		settings.MinColor = Renderer.Palette[PaletteSlot.Glow];
		settings.MaxColor = Color.White;
		settings.MinRotateSpeed = -1f;
		settings.MaxRotateSpeed = 1f;
		settings.MinStartSize = 0.5f;
		settings.MaxStartSize = 1f;
		settings.MinEndSize = 1.5f;
		settings.MaxEndSize = 2.5f;
		// Additive blending adds each particle's colour onto what is behind it, so overlapping
		// particles brighten instead of covering each other.
		settings.BlendState = BlendState.Additive;
	}
}

internal sealed class ChainParticles : ParticleEffect
{
	public ChainParticles()
	{
		this.effect.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture25);
	}

	protected override void Configure(EmitterSettings settings)
	{
		settings.TextureName = StringTable.Get(1909452386);
		// Has half the beam effect's capacity, with particles that last twice as long and move and
		// grow faster.
		settings.MaxParticles = 500;
		settings.Duration = TimeSpan.FromSeconds(1.0);
		settings.DurationRandomness = 1f;
		settings.MinHorizontalVelocity = 2f;
		settings.MaxHorizontalVelocity = 5f;
		settings.MinVerticalVelocity = -2f;
		settings.MaxVerticalVelocity = 2f;
		settings.EndVelocity = 0f;
		settings.MinColor = Renderer.Palette[PaletteSlot.HealthOn];
		settings.MaxColor = Color.White;
		settings.MinRotateSpeed = -1f;
		settings.MaxRotateSpeed = 1f;
		settings.MinStartSize = 1f;
		settings.MaxStartSize = 2f;
		settings.MinEndSize = 3f;
		settings.MaxEndSize = 4f;
		settings.BlendState = BlendState.Additive;
	}
}

internal sealed class ChainSparkParticles : ParticleEffect
{
	public ChainSparkParticles()
	{
		this.effect.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture20);
	}

	protected override void Configure(EmitterSettings settings)
	{
		settings.TextureName = StringTable.Get(1909452386);
		settings.MaxParticles = 500;
		settings.Duration = TimeSpan.FromMilliseconds(500.0);
		settings.DurationRandomness = 1f;
		// Sparks are the fastest and smallest of the three, with a horizontal speed of 10 to 20
		// against at most 5 elsewhere, and sizes of at most 1.
		settings.MinHorizontalVelocity = 10f;
		settings.MaxHorizontalVelocity = 20f;
		settings.MinVerticalVelocity = -10f;
		settings.MaxVerticalVelocity = 10f;
		settings.EndVelocity = 0f;
		settings.MinColor = Renderer.Palette[PaletteSlot.Highlight];
		settings.MaxColor = Color.White;
		settings.MinRotateSpeed = -1f;
		settings.MaxRotateSpeed = 1f;
		settings.MinStartSize = 0.2f;
		settings.MaxStartSize = 0.5f;
		settings.MinEndSize = 0.5f;
		settings.MaxEndSize = 1f;
		settings.BlendState = BlendState.Additive;
	}
}
