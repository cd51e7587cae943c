/*
 * Stores the cursor position from each input update and draws the pointer texture there on the
 * secondary sprite batch.
 */
using Microsoft.Xna.Framework;

public sealed class Hud
{
    private Point cursor;

    public void Update(InputState input)
    {
        cursor = input.CursorPosition;
    }

    public void Draw()
    {
        Renderer.SecondarySpriteBatch.Draw(Renderer.PointerTexture, new Vector2(cursor.X, cursor.Y), Color.White);
    }
}
