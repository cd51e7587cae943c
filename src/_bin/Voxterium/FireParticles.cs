using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

internal sealed class FireParticles : ParticleEffect
{
	public FireParticles()
	{
		this.ui.Parameters[StringTable.Get(1909452396)].SetValue(Renderer.SpriteTexture24);
	}

	protected override void Configure(EmitterSettings settings)
	{
		settings.vm = StringTable.Get(1909452386);
		settings.vn = 10000;
		settings.vo = TimeSpan.FromMilliseconds(300.0);
		settings.vp = 1f;
		settings.vr = 0.1f;
		settings.vs = 0.1f;
		settings.vt = -0.1f;
		settings.vu = 0.1f;
		settings.vw = 0f;
		settings.vx = Color.Lerp(Renderer.Palette[PaletteSlot.Accent], Color.White, Renderer.MinAlpha);
		settings.vy = Color.Lerp(Renderer.Palette[PaletteSlot.Accent], Color.White, Renderer.MaxAlpha);
		settings.vz = -1f;
		settings.wa = 1f;
		settings.wb = 2.5f;
		settings.wc = 3.5f;
		settings.wd = 0.5f;
		settings.we = 1f;
		settings.wf = BlendState.Additive;
	}
}
