/*
 * Sets up an additive spark effect of at most 100 particles that last about two seconds, fly out
 * faster than the other effects here and grow from 0.5–0.75 to 2–2.5 in size.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

internal sealed class SparkParticles : ParticleEffect
{
	public SparkParticles()
	{
		this.effect.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture20);
	}

	protected override void Configure(EmitterSettings settings)
	{
		settings.TextureName = StringTable.Get(1909452386);
		settings.MaxParticles = 100;
		settings.Duration = TimeSpan.FromSeconds(2.0);
		settings.DurationRandomness = 1f;
		settings.MinHorizontalVelocity = 20f;
		settings.MaxHorizontalVelocity = 30f;
		settings.MinVerticalVelocity = -20f;
		settings.MaxVerticalVelocity = 20f;
		settings.EndVelocity = 0f;
		// The colours are fixed greens rather than palette entries, so a palette change does not
		// affect sparks.
		settings.MinColor = Color.Green;
		settings.MaxColor = Color.LimeGreen;
		settings.MinRotateSpeed = -1f;
		settings.MaxRotateSpeed = 1f;
		settings.MinStartSize = 0.5f;
		settings.MaxStartSize = 0.75f;
		settings.MinEndSize = 2f;
		settings.MaxEndSize = 2.5f;
		settings.BlendState = BlendState.Additive;
	}
}
