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
		Renderer.MainSpriteBatch.Draw(Renderer.SpriteTexture15
			, new Rectangle(
				SceneManager.GetInput().Crosshair.X - Renderer.SpriteTexture15.Width / 2,
				SceneManager.GetInput().Crosshair.Y - Renderer.SpriteTexture15.Height / 2,
				Renderer.SpriteTexture15.Width,
				Renderer.SpriteTexture15.Height),
				new Color(Color.White.R, Color.White.G, Color.White.B, 0.5f));
	}
}
