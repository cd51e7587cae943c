using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

internal sealed class SparkParticles : ParticleEffect
{
	public SparkParticles()
	{
		this.ui.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture20);
	}

	protected override void Configure(EmitterSettings settings)
	{
		settings.vm = StringTable.Get(1909452386);
		settings.vn = 100;
		settings.vo = TimeSpan.FromSeconds(2.0);
		settings.vp = 1f;
		settings.vr = 20f;
		settings.vs = 30f;
		settings.vt = -20f;
		settings.vu = 20f;
		settings.vw = 0f;
		settings.vx = Color.Green;
		settings.vy = Color.LimeGreen;
		settings.vz = -1f;
		settings.wa = 1f;
		settings.wb = 0.5f;
		settings.wc = 0.75f;
		settings.wd = 2f;
		settings.we = 2.5f;
		settings.wf = BlendState.Additive;
	}
}
