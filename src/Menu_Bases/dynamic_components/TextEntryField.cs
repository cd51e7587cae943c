/// <summary>
/// A single-line text input drawn glyph by glyph. Update advances a one-second blink timer for the
/// cursor. It appends strings from KeyToString for keys pressed this frame and removes one
/// character on Backspace. It sets IsSubmitted on Enter or a secondary mouse click, but only when
/// the text is non-empty. Draw writes the text from origin and adds the cursor string while it is
/// in its visible phase and there is room under maxLength. IsSubmitted is only set false in the
/// constructor, so whoever owns the field reads it and resets it.
/// </summary>
public sealed class TextEntryField
{
  private bool cursorVisible;
  private System.TimeSpan blinkTimer;
  /// <summary>
  /// Upper limit on the stored text's length; CenterIn also uses it to size the width it reserves.
  /// </summary>
  private int maxLength;
  private Microsoft.Xna.Framework.Point origin;
  public bool IsSubmitted;
  /// <summary>
  /// Appended to the text only while drawing, and never counted in Text().
  /// </summary>
  private string cursor = StringTable.Get(1909453731);
  private string text = string.Empty;

  public TextEntryField(Microsoft.Xna.Framework.Point position, int maxLength)
  {
    this.maxLength = maxLength;
    this.origin = position;
    this.IsSubmitted = false;
  }

  public int MaxLength() => this.maxLength;

  public void MaxLength(int value) => this.maxLength = value;

  public string Text() => this.text;

  public void Text(string value) => this.text = value;

  public void CenterIn(Microsoft.Xna.Framework.Rectangle screenRectangle)
  {
    // Reserves maxLength cells, each the width of the space glyph plus the font spacing. Example:
    // maxLength 10 and a cell of 8+2 give a half width of 50, so an 800-wide screen yields x =
    // 350.
    int halfWidth = this.maxLength * (LocaleLoader.GetGlyphSprite(' ').GetWidth() + BitmapFont.GetSpacing(Renderer.BottomLeftSlot)) / 2;
    int x = screenRectangle.Width / 2 - halfWidth;
    this.origin = new Microsoft.Xna.Framework.Point(x, this.origin.Y);
  }

  public void Draw()
  {
    string shown = this.text;
    // The cursor appears only when there is room for it, so a full field draws no cursor.
    if (this.cursorVisible && shown.Length < this.maxLength)
      shown += this.cursor;
    Microsoft.Xna.Framework.Point position = this.origin;
    for (int index = 0; index < shown.Length; ++index)
    {
      LocaleLoader.GetGlyphSprite(shown[index]).AnimateColored(position, Renderer.ColorPrimary, Renderer.ColorSecondary);
      // Each glyph advances the pen by its own width plus the font spacing, so glyphs of different
      // widths sit correctly.
      position.X = position.X + (LocaleLoader.GetGlyphSprite(shown[index]).GetWidth() + BitmapFont.GetSpacing(Renderer.BottomLeftSlot));
    }
  }

  public void Update(Microsoft.Xna.Framework.GameTime gameTime, InputState input)
  {
    // Subtracting one second, rather than resetting to zero, keeps the leftover time, so the
    // cursor flips about once a second whatever the frame length.
    this.blinkTimer += gameTime.ElapsedGameTime;
    if (this.blinkTimer > System.TimeSpan.FromSeconds(1.0))
    {
      this.blinkTimer -= System.TimeSpan.FromSeconds(1.0);
      this.cursorVisible = !this.cursorVisible;
    }
    Microsoft.Xna.Framework.Input.Keys[] keys = input.GetPressedKeys();
    // Every held key is checked, but only keys for which WasKeyPressed holds produce input.
    foreach (Microsoft.Xna.Framework.Input.Keys key in keys)
    {
      if (input.WasKeyPressed(key))
      {
        // Backspace drops the last character and does nothing on empty text; it then falls through
        // to KeyToString, which returns empty for it, so nothing is added.
        if (key == Microsoft.Xna.Framework.Input.Keys.Back)
        {
          if (this.text.Length != 0)
            this.text = this.text.Substring(0, this.text.Length - 1);
        }
        else if (key == Microsoft.Xna.Framework.Input.Keys.Enter)
        {
          // Enter with empty text is skipped; otherwise it submits and stops handling the
          // remaining keys this frame.
          if (this.text.Length <= 0)
            continue;
          this.IsSubmitted = true;
          break;
        }
        // Unmapped keys yield an empty string and add nothing; the length check keeps the text
        // within maxLength.
        string typed = this.KeyToString(key);
        if (this.text.Length + typed.Length <= this.maxLength)
          this.text += typed;
      }
    }
    // A secondary mouse click also submits, again only with non-empty text.
    if (!input.WasSecondaryMouseButtonPressed() || this.text.Length <= 0)
      return;
    this.IsSubmitted = true;
  }

  /// <summary>
  /// Maps letter, space, top-row digit and numpad digit keys to table strings, where a top-row key
  /// and its numpad counterpart use the same entry.
  /// </summary>
  public string KeyToString(Microsoft.Xna.Framework.Input.Keys key)
  {
    switch (key)
    {
      case Microsoft.Xna.Framework.Input.Keys.Space:
        return StringTable.Get(1909441058);
      case Microsoft.Xna.Framework.Input.Keys.D0:
        return StringTable.Get(1909453681);
      case Microsoft.Xna.Framework.Input.Keys.D1:
        return StringTable.Get(1909447784);
      case Microsoft.Xna.Framework.Input.Keys.D2:
        return StringTable.Get(1909448435);
      case Microsoft.Xna.Framework.Input.Keys.D3:
        return StringTable.Get(1909448514);
      case Microsoft.Xna.Framework.Input.Keys.D4:
        return StringTable.Get(1909447121);
      case Microsoft.Xna.Framework.Input.Keys.D5:
        return StringTable.Get(1909447462);
      case Microsoft.Xna.Framework.Input.Keys.D6:
        return StringTable.Get(1909450039);
      case Microsoft.Xna.Framework.Input.Keys.D7:
        return StringTable.Get(1909450236);
      case Microsoft.Xna.Framework.Input.Keys.D8:
        return StringTable.Get(1909450318);
      case Microsoft.Xna.Framework.Input.Keys.D9:
        return StringTable.Get(1909450559);
      case Microsoft.Xna.Framework.Input.Keys.NumPad0:
        return StringTable.Get(1909453681);
      case Microsoft.Xna.Framework.Input.Keys.NumPad1:
        return StringTable.Get(1909447784);
      case Microsoft.Xna.Framework.Input.Keys.NumPad2:
        return StringTable.Get(1909448435);
      case Microsoft.Xna.Framework.Input.Keys.NumPad3:
        return StringTable.Get(1909448514);
      case Microsoft.Xna.Framework.Input.Keys.NumPad4:
        return StringTable.Get(1909447121);
      case Microsoft.Xna.Framework.Input.Keys.NumPad5:
        return StringTable.Get(1909447462);
      case Microsoft.Xna.Framework.Input.Keys.NumPad6:
        return StringTable.Get(1909450039);
      case Microsoft.Xna.Framework.Input.Keys.NumPad7:
        return StringTable.Get(1909450236);
      case Microsoft.Xna.Framework.Input.Keys.NumPad8:
        return StringTable.Get(1909450318);
      case Microsoft.Xna.Framework.Input.Keys.NumPad9:
        return StringTable.Get(1909450559);
      case Microsoft.Xna.Framework.Input.Keys.A:
        return StringTable.Get(1909453723);
      case Microsoft.Xna.Framework.Input.Keys.B:
        return StringTable.Get(1909445134);
      case Microsoft.Xna.Framework.Input.Keys.C:
        return StringTable.Get(1909453715);
      case Microsoft.Xna.Framework.Input.Keys.D:
        return StringTable.Get(1909453707);
      case Microsoft.Xna.Framework.Input.Keys.E:
        return StringTable.Get(1909453699);
      case Microsoft.Xna.Framework.Input.Keys.F:
        return StringTable.Get(1909453819);
      case Microsoft.Xna.Framework.Input.Keys.G:
        return StringTable.Get(1909453811);
      case Microsoft.Xna.Framework.Input.Keys.H:
        return StringTable.Get(1909445142);
      case Microsoft.Xna.Framework.Input.Keys.I:
        return StringTable.Get(1909453803);
      case Microsoft.Xna.Framework.Input.Keys.J:
        return StringTable.Get(1909453795);
      case Microsoft.Xna.Framework.Input.Keys.K:
        return StringTable.Get(1909453787);
      case Microsoft.Xna.Framework.Input.Keys.L:
        return StringTable.Get(1909445158);
      case Microsoft.Xna.Framework.Input.Keys.M:
        return StringTable.Get(1909453779);
      case Microsoft.Xna.Framework.Input.Keys.N:
        return StringTable.Get(1909453771);
      case Microsoft.Xna.Framework.Input.Keys.O:
        return StringTable.Get(1909453763);
      case Microsoft.Xna.Framework.Input.Keys.P:
        return StringTable.Get(1909455931);
      case Microsoft.Xna.Framework.Input.Keys.Q:
        return StringTable.Get(1909455923);
      case Microsoft.Xna.Framework.Input.Keys.R:
        return StringTable.Get(1909455915);
      case Microsoft.Xna.Framework.Input.Keys.S:
        return StringTable.Get(1909445126);
      case Microsoft.Xna.Framework.Input.Keys.T:
        return StringTable.Get(1909455907);
      case Microsoft.Xna.Framework.Input.Keys.U:
        return StringTable.Get(1909455899);
      case Microsoft.Xna.Framework.Input.Keys.V:
        return StringTable.Get(1909455891);
      case Microsoft.Xna.Framework.Input.Keys.W:
        return StringTable.Get(1909445150);
      case Microsoft.Xna.Framework.Input.Keys.X:
        return StringTable.Get(1909445182);
      case Microsoft.Xna.Framework.Input.Keys.Y:
        return StringTable.Get(1909445174);
      case Microsoft.Xna.Framework.Input.Keys.Z:
        return StringTable.Get(1909445166);
      // Any other key gives an empty string, which Update treats as no input.
      default:
        return string.Empty;
    }
  }
}
