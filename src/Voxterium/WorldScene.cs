/*
 * Draws a frame into an offscreen target the size of the back buffer and then copies it to the
 * screen. Calls must come as BeginCapture, the scene's drawing, then EndCapture, and Update
 * rebuilds the target when the window size changes.
 */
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
		PresentationParameters presentation = Renderer.Device.PresentationParameters;
		// The target copies the back buffer's format, depth buffer and multisample count;
		// DiscardContents drops its contents once it is unbound, and BeginCapture clears it for
		// that reason.
		target = new RenderTarget2D(Renderer.Device, presentation.BackBufferWidth, presentation.BackBufferHeight, false, presentation.BackBufferFormat, presentation.DepthStencilFormat, presentation.MultiSampleCount, RenderTargetUsage.DiscardContents);
	}

	public void Update(GameTime gameTime)
	{
		PresentationParameters presentation = Renderer.Device.PresentationParameters;
		// Only a change in width or height rebuilds the target; the old one is disposed before it
		// is replaced.
		if (target.Width != presentation.BackBufferWidth || target.Height != presentation.BackBufferHeight)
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
