/*
 * Reveals a block of text one character at a time, with a sound per step. The constructor
 * word-wraps the text into lines sized for the area and creates one empty TextLine per line.
 * UpdateTyping fills the current line a character at a time and moves to the next line when it is
 * full. SkipToEnd fills every line at once, LayoutLines positions the lines, and IsComplete tells
 * the caller when all text is shown.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using Voxterium;

/// <summary>
/// Класс, описывающий поведение игрового label-а
/// </summary>
public sealed class Typewriter
{
    public Typewriter(string text, Rectangle area)
    {
        this.area = area;
        currentLine = 0;
        currentChar = 0;
        // The milliseconds that must pass, strictly more than, before the next character appears.
        delayMs = 20;
        IsComplete = false;
        progress = 0;
        texts = new List<string>();
        SplitText(text);
        elapsed = TimeSpan.Zero;
    }

    /// <summary>
    /// Пересчитывает позиции всех входящих элементов
    /// </summary>
    public void LayoutLines()
    {
        int startY = area.Y;
        // The line step is six times the slot texture height plus four times the font spacing.
        // Each line is placed at area.X and the running Y.
        int height = LocaleLoader.TextureCache[Renderer.CenterSlot].Height * 6;
        foreach (TextLine line in lines)
        {
            line.DrawText(new Point(area.X, startY));
            startY += height + BitmapFont.GetSpacing(Renderer.CenterSlot) * 4;
        }
    }

    /// <summary>
    /// Бегущие буковки. Здесь логика
    /// </summary>
    public void UpdateTyping(GameTime gameTime)
    {
        if (!IsComplete)
        {
            elapsed += gameTime.ElapsedGameTime;
            // Only one delay is subtracted per call, so at most one character appears per update
            // and the leftover time carries over. Example: with 16 ms frames, the second call
            // reaches 32 > 20, reveals a character and keeps 12 ms.
            if (elapsed > TimeSpan.FromMilliseconds(delayMs))
            {
                elapsed = elapsed - TimeSpan.FromMilliseconds(delayMs);
                SoundPlayer.Play(Sound.Typing);
                string fullText = texts[currentLine];
                string currentText = lines[currentLine].GetText();
                // The line's current text is compared with its full text. When the reveal reaches
                // the full length, the line counter advances and the character counter resets to
                // 0.
                if (currentText.Length < fullText.Length)
                {
                    currentChar += 1;
                    currentText = fullText.Substring(0, currentChar);
                    lines[currentLine].SetText(currentText);
                    if (currentText.Length >= fullText.Length)
                    {
                        currentLine++;
                        currentChar = 0;
                        if (currentLine >= texts.Count)
                        {
                            IsComplete = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Сразу показывает весь текст
    /// </summary>
    public void SkipToEnd()
    {
        // Relies on lines and texts having equal counts, which SplitText guarantees. Setting
        // currentLine past the end matches the state UpdateTyping reaches on completion.
        for (int i = 0; i < texts.Count; i++)
        {
            lines[i].SetText(texts[i]);
        }
        currentLine = texts.Count;
        IsComplete = true;
    }

    private void SplitText(string source)
    {
        // A line holds area.Width / charWidth characters, with charWidth being six times the slot
        // texture width plus one spacing. Example: width 600 and charWidth 30 give 20.
        int charWidth = LocaleLoader.TextureCache[Renderer.CenterSlot].Width * 6 + BitmapFont.GetSpacing(Renderer.CenterSlot);
        int maxChars = area.Width / charWidth;
        string current = string.Empty;
        string[] paragraphs = source.Split(Environment.NewLine);
        foreach (string paragraph in paragraphs)
        {
            string[] words = paragraph.Split(' ');
            foreach (string word in words)
            {
                // A line breaks when the word would push past the limit or when the word equals
                // either of two marker strings. current includes trailing spaces. Example: with a
                // limit of 10, "hello " (6) plus "world" (5) is 11, so "hello " is stored and
                // "world " starts the next line.
                if (word.Length + current.Length > maxChars || word == StringTable.Get(1909453754) || word == StringTable.Get(1909453746))
                {
                    // A break with nothing collected stores a placeholder entry instead of an
                    // empty string.
                    if (current == string.Empty)
                    {
                        current = StringTable.Get(1909441058);
                    }
                    texts.Add(current);
                    current = string.Empty;
                }
                // Marker words only force a break and are never added to the text.
                if (word != StringTable.Get(1909453754) && word != StringTable.Get(1909453746))
                {
                    current = current + word + ' ';
                }
            }
            // Each paragraph ends its own line, so newlines in the source always start a new
            // entry.
            texts.Add(current);
            current = string.Empty;
        }
        // One TextLine per wrapped string, starting empty. UpdateTyping and SkipToEnd index both
        // lists with the same index.
        lines = new List<TextLine>();
        foreach (string line in texts)
        {
            lines.Add(new TextLine(string.Empty));
        }
    }

    private List<TextLine> lines;

    private List<string> texts;

    private double progress;

    private int delayMs;

    /// <summary>
    /// Флаг, оповещающий о том, что анимация закончилась
    /// </summary>
    public bool IsComplete;

    private int currentLine;

    private int currentChar;

    private TimeSpan elapsed;

    private Rectangle area;
}
