/*
 * Draws the crosshair texture centred on the current input cursor, at half alpha, through the
 * shared main sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class CursorOverlay
{
	public CursorOverlay()
	{
		
	}

	public void DrawCursor()
	{
		// the crosshair
		Renderer.MainSpriteBatch.Draw(Renderer.CrosshairTexture
			, new Rectangle(
				SceneManager.GetInput().CursorPosition.X - Renderer.CrosshairTexture.Width / 2,
				SceneManager.GetInput().CursorPosition.Y - Renderer.CrosshairTexture.Height / 2,
				Renderer.CrosshairTexture.Width,
				Renderer.CrosshairTexture.Height),
				new Color(Color.White.R, Color.White.G, Color.White.B, 0.5f));
	}
}
