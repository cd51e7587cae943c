using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

[Collection("Game")]
public class RenderTests
{
	private readonly GameFixture fixture;

	public RenderTests(GameFixture fixture)
	{
		this.fixture = fixture;
	}

	private static int DrawnParticles()
	{
		long before = Renderer.Device.Metrics.PrimitiveCount;
		Renderer.Overlay.Draw();
		return (int)(Renderer.Device.Metrics.PrimitiveCount - before) / 2;
	}

	private static void Advance(double seconds)
	{
		Renderer.Overlay.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds)));
	}

	[Fact]
	public void ParticlesAddedAreDrawnUntilTheirDurationEnds()
	{
		fixture.Run(() =>
		{
			SettingsFile.ParticleDensity = ParticleAmount.Normal;
			Advance(10);
			Assert.Equal(0, DrawnParticles());
			Renderer.Overlay.EmitPulse(Vector3.Zero);
			Advance(0.5);
			Assert.Equal(31, DrawnParticles());
			Advance(0.6);
			Assert.Equal(0, DrawnParticles());
		});
	}

	[Fact]
	public void GlowCaptureShowsWhatWasDrawnInside()
	{
		fixture.Run(() =>
		{
			Renderer.WorldScene.BeginCapture();
			Renderer.MainSpriteBatch.Begin();
			Renderer.MainSpriteBatch.Draw(Renderer.SpriteTexture17, new Rectangle(0, 0, 4000, 4000), Color.Lime);
			Renderer.MainSpriteBatch.End();
			Renderer.WorldScene.EndCapture();
			Assert.Empty(Renderer.Device.GetRenderTargets());
			Color[] pixel = new Color[1];
			Renderer.Device.GetBackBufferData(new Rectangle(10, 10, 1, 1), pixel, 0, 1);
			Assert.Equal(Color.Lime, pixel[0]);
		});
	}
}
