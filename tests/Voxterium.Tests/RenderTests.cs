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
	public void ParticlesInViewColourThePicture()
	{
		fixture.Run(() =>
		{
			SettingsFile.ParticleDensity = ParticleAmount.Normal;
			Advance(10);
			RenderTarget2D target = new RenderTarget2D(Renderer.Device, 64, 64);
			Renderer.Device.SetRenderTarget(target);
			Renderer.Device.Clear(Color.Black);
			Renderer.Overlay.EmitPulse(Renderer.Camera.GetPosition() + Matrix.Invert(Renderer.Camera.GetViewMatrix()).Forward * 10);
			Advance(0.3);
			Renderer.Overlay.Draw();
			Renderer.Device.SetRenderTarget(null);
			Color[] pixels = new Color[64 * 64];
			target.GetData(pixels);
			Assert.Contains(pixels, pixel => pixel != Color.Black);
		});
	}

	[Fact]
	public void FramesDrawWithGlowCaptureOnAndOff()
	{
		foreach (bool glow in new[] { true, false })
		{
			fixture.Run(() => SettingsFile.SetMusicEnabled(glow));
			fixture.Frames(2);
			fixture.Run(() => Assert.Empty(Renderer.Device.GetRenderTargets()));
		}
	}
}
