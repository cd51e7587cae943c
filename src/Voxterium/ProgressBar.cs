/*
 * Draws a horizontal progress bar inside Bounds. A 2-pixel frame in FillColor is drawn just
 * outside the rectangle, and a fill inside it grows with the stored fraction. The fill color
 * shifts from EndColor toward FillColor as the fraction rises. Draw issues SpriteBatch draws on
 * MainSpriteBatch, which SpriteBatch only accepts between Begin and End.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public sealed class ProgressBar
{
    public Rectangle Bounds;
    public Color FillColor;
    public Color TrackColor;
    public Color EndColor;
    private float Percentage;
    
    public ProgressBar(Rectangle rectangle)
    {
        Bounds = rectangle;
        FillColor = Renderer.Palette[PaletteSlot.WeekColor];
        TrackColor = Renderer.Palette[PaletteSlot.DarkColor];
        EndColor = Renderer.Palette[PaletteSlot.DarkColor];
    }

    public void SetProgress(float percentage)
    {
        // Only the upper bound is clamped to 1; values below zero are stored as given.
        Percentage = percentage;
        if (Percentage > 1)
        {
            Percentage = 1;
        }
    }

    public void Draw()
    {
        // The top and bottom strips sit just above and below Bounds. The side strips are Height +
        // 4 tall, starting 2 pixels higher, so they also fill the corners.
        Renderer.MainSpriteBatch.Draw(Renderer.FillTexture, new Rectangle(Bounds.X, Bounds.Y - 2, Bounds.Width, 2), FillColor);
        Renderer.MainSpriteBatch.Draw(Renderer.FillTexture, new Rectangle(Bounds.X, Bounds.Y + Bounds.Height, Bounds.Width, 2), FillColor);
        Renderer.MainSpriteBatch.Draw(Renderer.FillTexture, new Rectangle(Bounds.X - 2, Bounds.Y - 2, 2, Bounds.Height + 4), FillColor);
        Renderer.MainSpriteBatch.Draw(Renderer.FillTexture, new Rectangle(Bounds.X + Bounds.Width, Bounds.Y - 2, 2, Bounds.Height + 4), FillColor);

        // For a 200-pixel-wide bar at 0.5, the fill is 100 pixels wide and its color is halfway
        // between EndColor and FillColor.
        Renderer.MainSpriteBatch.Draw(Renderer.FillTexture, new Rectangle(Bounds.X, Bounds.Y, (int)(Bounds.Width * Percentage), Bounds.Height), Color.Lerp(EndColor, FillColor, Percentage));
    }
}
