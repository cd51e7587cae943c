using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class WorldScene : IDisposable
{
	private RenderTarget2D target;

	public WorldScene()
	{
		CreateTarget();
	}

	private void CreateTarget()
	{
		PresentationParameters pp = Renderer.Device.PresentationParameters;
		target = new RenderTarget2D(Renderer.Device, pp.BackBufferWidth, pp.BackBufferHeight, false, pp.BackBufferFormat, pp.DepthStencilFormat, pp.MultiSampleCount, RenderTargetUsage.DiscardContents);
	}

	public void Update(GameTime gameTime)
	{
		PresentationParameters pp = Renderer.Device.PresentationParameters;
		if (target.Width != pp.BackBufferWidth || target.Height != pp.BackBufferHeight)
		{
			target.Dispose();
			CreateTarget();
		}
	}

	public void BeginCapture()
	{
		Renderer.Device.SetRenderTarget(target);
		Renderer.Device.Clear(SceneManager.CurrentScene.PrimaryColor);
	}

	public void EndCapture()
	{
		Renderer.Device.SetRenderTarget(null);
		Renderer.MainSpriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Opaque);
		Renderer.MainSpriteBatch.Draw(target, Vector2.Zero, Color.White);
		Renderer.MainSpriteBatch.End();
	}

	public void Dispose()
	{
		target.Dispose();
	}
}
