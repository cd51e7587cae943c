/*
 * Draws the profiler summary and camera description as two lines of text at a fixed offset.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class StatusOverlay
{
    public static SpriteFont Font;
    public static Vector2 Offset = new Vector2(0f, 50f);

    public static void DrawStatus()
    {
        string text = Profiler.GetSummary() + Environment.NewLine + Renderer.Camera.GetDescription();
        // Must run between the secondary batch's Begin and End calls.
        Renderer.SecondarySpriteBatch.DrawString(Font, text, Offset, Profiler.GetColor());
    }
}
