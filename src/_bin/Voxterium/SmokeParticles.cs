using System;
using Microsoft.Xna.Framework.Graphics;

internal sealed class SmokeParticles : ParticleEffect
{
	public SmokeParticles()
	{
		this.ui.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture20);
	}

	protected override void Configure(EmitterSettings settings)
	{
		settings.vm = StringTable.Get(1909452386);
		settings.vn = 200;
		settings.vo = TimeSpan.FromSeconds(1.0);
		settings.vp = 1f;
		settings.vr = 5f;
		settings.vs = 10f;
		settings.vt = -8f;
		settings.vu = 8f;
		settings.vw = 0f;
		settings.vx = Renderer.Palette[PaletteSlot.Dark];
		settings.vy = Renderer.Palette[PaletteSlot.Light];
		settings.vz = -1f;
		settings.wa = 1f;
		settings.wb = 0.2f;
		settings.wc = 0.5f;
		settings.wd = 0.5f;
		settings.we = 0.75f;
		settings.wf = BlendState.Additive;
	}
}
