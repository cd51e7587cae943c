using System;
using Microsoft.Xna.Framework.Graphics;

internal sealed class DebrisParticles : ParticleEffect
{
	public DebrisParticles()
	{
		this.ui.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture21);
	}

	protected override void Configure(EmitterSettings settings)
	{
		settings.vm = StringTable.Get(1909452386);
		settings.vn = 10000;
		settings.vo = TimeSpan.FromSeconds(1.0);
		settings.vp = 1f;
		settings.vr = 0.5f;
		settings.vs = 1f;
		settings.vt = -0.5f;
		settings.vu = 0.5f;
		settings.vw = 0f;
		settings.vx = Renderer.Palette[PaletteSlot.Accent];
		settings.vy = Microsoft.Xna.Framework.Color.White;
		settings.vz = -1f;
		settings.wa = 1f;
		settings.wb = 0.5f;
		settings.wc = 1.5f;
		settings.wd = 2.5f;
		settings.we = 3.5f;
		settings.wf = BlendState.Additive;
	}
}
