/// <summary>
/// A fixed piece of sprite text placed at a point and usable as an IUiElement; its edges come from
/// the text's total width and height.
/// </summary>
public sealed class TextLabel : IUiElement
{
    private Microsoft.Xna.Framework.Point origin;
  private SpriteText label;

  public TextLabel(string text, Microsoft.Xna.Framework.Point position, LayoutUnit layout)
  {
    this.origin = position;
    this.label = new SpriteText(text, layout);
  }

    /// <summary>
    /// Moves only X, centering the text across the rectangle's width, and leaves Y as it is.
    /// </summary>
    public void CenterIn(Microsoft.Xna.Framework.Rectangle screenRectangle)
    {
    int halfWidth = this.Width / 2;
    int x = screenRectangle.Width / 2 - halfWidth;
    this.origin = new Microsoft.Xna.Framework.Point(x, this.origin.Y);
  }

    public int Width => this.label.GetTotalWidth();

    public int Right() => this.origin.X + this.label.GetTotalWidth();

    public int Left() => this.origin.X;

    public int Top() => this.origin.Y;

    public int Bottom() => this.origin.Y + this.label.GetHeight();

    public void Update(InputState input) => this.label.Update();

    public void Draw() => this.label.DrawShaded(this.origin);

    /// <summary>
    /// Draws with the plain Draw call, while Draw uses the shaded form.
    /// </summary>
    public void Drop() => this.label.Draw(this.origin);
}
