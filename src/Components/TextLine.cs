using Microsoft.Xna.Framework;

/// <summary>
/// A single line of text drawn with the glyph sprites.
/// </summary>
public sealed class TextLine
{
    /// <summary>
    /// Must not be null; every draw and measure method reads text.Length.
    /// </summary>
    private string text;

    /// <summary>
    /// Creates a line with the given text.
    /// </summary>
    /// <param name="text">the text of the line</param>
    public TextLine(string text)
    {
        this.text = text;
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    public void Clear()
    {
    }

    /// <summary>
    /// Gets the text of the line.
    /// </summary>
    public string GetText()
    {
        return text;
    }

    /// <summary>
    /// Sets the text of the line.
    /// </summary>
    /// <param name="text">the new text</param>
    public void SetText(string text)
    {
        this.text = text;
    }

    /// <summary>
    /// Draws the line in the primary colors.
    /// </summary>
    /// <param name="position">the top left of the line</param>
    public void DrawText(Point position)
    {
        Point current = position;
        // Each glyph moves the pen by its width plus the center slot spacing, matching
        // MeasureWidth.
        for (int i = 0; i < text.Length; i++)
        {
            LocaleLoader.GetGlyphSprite(text[i]).AnimateColored(current, Renderer.ColorPrimary, Renderer.ColorSecondary);
            current.X = current.X + (LocaleLoader.GetGlyphSprite(text[i]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot));
        }
    }

    /// <summary>
    /// Draws the line in the shadow colors.
    /// </summary>
    /// <param name="position">the top left of the line</param>
    public void DrawTextShadow(Point position)
    {
        Point current = position;
        for (int i = 0; i < text.Length; i++)
        {
            // Same layout as DrawText; only the color pair differs.
            LocaleLoader.GetGlyphSprite(text[i]).AnimateColored(current, Renderer.ColorTertiary, Renderer.ColorWarning);
            current.X = current.X + (LocaleLoader.GetGlyphSprite(text[i]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot));
        }
    }

    /// <summary>
    /// Draws the line in the given colors.
    /// </summary>
    /// <param name="position">the top left of the line</param>
    /// <param name="foreground">the first color</param>
    /// <param name="background">the second color</param>
    public void DrawTextColored(Point position, Color foreground, Color background)
    {
        Point current = position;
        for (int i = 0; i < text.Length; i++)
        {
            LocaleLoader.GetGlyphSprite(text[i]).AnimateColored(current, foreground, background);
            current.X = current.X + (LocaleLoader.GetGlyphSprite(text[i]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot));
        }
    }

    /// <summary>
    /// Draws the line in the given palette slots.
    /// </summary>
    /// <param name="position">the top left of the line</param>
    /// <param name="foreground">the first palette slot</param>
    /// <param name="background">the second palette slot</param>
    public void DrawTextStyled(Point position, PaletteSlot foreground, PaletteSlot background)
    {
        Point current = position;
        for (int i = 0; i < text.Length; i++)
        {
            // Takes palette slots through Animate, where the other draw methods pass colors to
            // AnimateColored.
            LocaleLoader.GetGlyphSprite(text[i]).Animate(current, foreground, background);
            current.X = current.X + (LocaleLoader.GetGlyphSprite(text[i]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot));
        }
    }

    /// <summary>
    /// Measures the width of the line.
    /// </summary>
    public int MeasureWidth()
    {
        int width = 0;
        for (int i = 0; i < text.Length; i++)
        {
            width = width + LocaleLoader.GetGlyphSprite(text[i]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot);
        }
        // Drops the spacing added after the last glyph; e.g. widths 5 and 6 with spacing 1:
        // 5+1+6+1 = 13, minus 1 gives 12. An empty line measures 0.
        return text.Length > 0 ? width - BitmapFont.GetSpacing(Renderer.CenterSlot) : 0;
    }

    /// <summary>
    /// Gets the height of the line.
    /// </summary>
    public int GetHeight()
    {
        // Only the first glyph sets the height; an empty line uses the space glyph, so it still
        // takes room in the layout.
        return LocaleLoader.GetGlyphSprite(text.Length > 0 ? text[0] : ' ').GetHeight();
    }
}
