/// <summary>
/// A horizontal chooser that lays out a left arrow, the selected option's caption and a right arrow
/// in a row, with gaps of 10 between them. The constructors measure every label to find the widest
/// one and give all options one slot of that width. The right arrow is placed after that slot, so
/// the arrows stay put as the choice changes. On each frame, Update tests the mouse against the two
/// arrow rectangles, plays a hover sound once per entry, and steps the index with wraparound on a
/// secondary-button click. Changed is true only for that frame. Draw highlights a hovered arrow and
/// paints only the selected label. At least one option is needed, since Width, CenterIn and Draw
/// read the items list by index.
/// </summary>
public sealed class OptionSelector : IUiElement
{
    /// <summary>
    /// Index into items in label enumeration order; it is public and unchecked, so SelectedName,
    /// SelectedId and Draw rely on it being in range.
    /// </summary>
    public int SelectedIndex;
    private Microsoft.Xna.Framework.Point origin;
    private System.Collections.Generic.List<OptionItem> items;
    private PlacedGrid leftArrow;
    private Microsoft.Xna.Framework.Rectangle leftBounds;
    private PlacedGrid rightArrow;
    private Microsoft.Xna.Framework.Rectangle rightBounds;
  private int maxLabelWidth;
  private bool hoverRight;
  private bool hoverLeft;
  /// <summary>
  /// Remembers that the hover sound already played, so it sounds once when the cursor reaches an
  /// arrow rather than on every frame.
  /// </summary>
  private bool hoverSoundPlayed;
    /// <summary>
    /// Cleared at the start of every Update and set only when an arrow click changed the selection,
    /// so it signals a change for one frame.
    /// </summary>
    public bool Changed;
  private LayoutUnit layout;

  public OptionSelector(
    Microsoft.Xna.Framework.Point position,
    System.Collections.Generic.Dictionary<string, SpriteText> labels,
    int selectedIndex,
    LayoutUnit layoutUnit)
  {
    this.origin = position;
    this.Changed = false;
    this.items = new System.Collections.Generic.List<OptionItem>();
    this.layout = layoutUnit;
    this.SelectedIndex = selectedIndex;
    this.leftArrow = new PlacedGrid(this.origin, Renderer.LeftArrowTexture, this.layout);
    this.leftBounds = new Microsoft.Xna.Framework.Rectangle(this.origin.X, this.origin.Y, this.leftArrow.GetWidth(), this.leftArrow.GetHeight());
    this.maxLabelWidth = 0;
    // Items are created in the dictionary's enumeration order, and SelectedIndex refers to that
    // order.
    foreach (System.Collections.Generic.KeyValuePair<string, SpriteText> option in labels)
    {
      if (option.Value.GetTotalWidth() > this.maxLabelWidth)
        this.maxLabelWidth = option.Value.GetTotalWidth();
      // These bounds use each label's own size but are temporary; the loop below replaces them
      // once the widest label is known.
      Microsoft.Xna.Framework.Rectangle bounds = new Microsoft.Xna.Framework.Rectangle(this.leftArrow.Position.X + this.leftArrow.GetWidth() + 10, this.origin.Y, option.Value.GetTotalWidth(), option.Value.GetHeight());
      this.items.Add(new OptionItem(option.Key, option.Value, bounds));
    }
    // Every item gets one shared slot as wide as the widest label. Example: left arrow 20 wide at
    // x=100, labels 40 and 60 wide: slot at x=130 with width 60, right arrow at 100+20+10+60+10 =
    // 200.
    foreach (OptionItem item in this.items)
      item.Bounds = new Microsoft.Xna.Framework.Rectangle(this.leftArrow.Position.X + this.leftArrow.GetWidth() + 10, this.origin.Y, this.maxLabelWidth, this.leftArrow.GetHeight());
    this.rightArrow = new PlacedGrid(new Microsoft.Xna.Framework.Point(this.leftArrow.Position.X + this.leftArrow.GetWidth() + 10 + this.maxLabelWidth + 10, this.origin.Y), Renderer.RightArrowTexture, this.layout);
    this.rightBounds = new Microsoft.Xna.Framework.Rectangle(this.rightArrow.Position.X, this.origin.Y, this.rightArrow.GetWidth(), this.rightArrow.GetHeight());
  }

  /// <summary>
  /// Same layout as the first constructor, but it also stores a Guid per option; ids needs an entry
  /// for every label key, or the dictionary lookup throws.
  /// </summary>
  public OptionSelector(
    Microsoft.Xna.Framework.Point position,
    System.Collections.Generic.Dictionary<string, SpriteText> labels,
    System.Collections.Generic.Dictionary<string, System.Guid> ids,
    int selectedIndex,
    LayoutUnit layoutUnit)
  {
    this.Changed = false;
    this.origin = position;
    this.items = new System.Collections.Generic.List<OptionItem>();
    this.layout = layoutUnit;
    this.SelectedIndex = selectedIndex;
    this.leftArrow = new PlacedGrid(this.origin, Renderer.LeftArrowTexture, this.layout);
    this.leftBounds = new Microsoft.Xna.Framework.Rectangle(this.origin.X, this.origin.Y, this.leftArrow.GetWidth(), this.leftArrow.GetHeight());
    this.maxLabelWidth = 0;
    foreach (System.Collections.Generic.KeyValuePair<string, SpriteText> option in labels)
    {
      if (option.Value.GetTotalWidth() > this.maxLabelWidth)
        this.maxLabelWidth = option.Value.GetTotalWidth();
      Microsoft.Xna.Framework.Rectangle bounds = new Microsoft.Xna.Framework.Rectangle(this.leftArrow.Position.X + this.leftArrow.GetWidth() + 10, this.origin.Y, option.Value.GetTotalWidth(), option.Value.GetHeight());
      this.items.Add(new OptionItem(option.Key, option.Value, bounds, ids[option.Key]));
    }
    foreach (OptionItem item in this.items)
      item.Bounds = new Microsoft.Xna.Framework.Rectangle(this.leftArrow.Position.X + this.leftArrow.GetWidth() + 10, this.origin.Y, this.maxLabelWidth, this.leftArrow.GetHeight());
    this.rightArrow = new PlacedGrid(new Microsoft.Xna.Framework.Point(this.leftArrow.Position.X + this.leftArrow.GetWidth() + 10 + this.maxLabelWidth + 10, this.origin.Y), Renderer.RightArrowTexture, this.layout);
    this.rightBounds = new Microsoft.Xna.Framework.Rectangle(this.rightArrow.Position.X, this.origin.Y, this.rightArrow.GetWidth(), this.rightArrow.GetHeight());
  }

  /// <summary>
  /// Both accessors read the item at SelectedIndex, so the list must be non-empty and the index in
  /// range.
  /// </summary>
  public string SelectedName() => this.items[this.SelectedIndex].Caption;

  public System.Guid SelectedId() => this.items[this.SelectedIndex].Id;

  /// <summary>
  /// Centers against the rectangle's width only, ignoring its X, and keeps the current Y. Example:
  /// screen 800 wide, selector 200 wide: X = 400 - 100 = 300.
  /// </summary>
  public void CenterIn(Microsoft.Xna.Framework.Rectangle screenRectangle)
  {
    int halfWidth = this.Width / 2;
    int x = screenRectangle.Width / 2 - halfWidth;
    this.origin = new Microsoft.Xna.Framework.Point(x, this.leftArrow.Position.Y);
    this.leftArrow.Position = this.origin;
    this.leftBounds = new Microsoft.Xna.Framework.Rectangle(this.origin.X, this.origin.Y, this.leftArrow.GetWidth(), this.leftArrow.GetHeight());
    // Rebuilds the shared slots using each label's height, where the constructors used the arrow
    // height.
    foreach (OptionItem item in this.items)
      item.Bounds = new Microsoft.Xna.Framework.Rectangle(this.leftArrow.Position.X + this.leftArrow.GetWidth() + 10, this.origin.Y, this.maxLabelWidth, item.Label.GetHeight());
    // All items share one slot, so the first item's X fixes the right arrow's position.
    this.rightArrow.Position = new Microsoft.Xna.Framework.Point(this.items[0].Bounds.X + this.maxLabelWidth + 10, this.origin.Y);
    this.rightBounds = new Microsoft.Xna.Framework.Rectangle(this.rightArrow.Position.X, this.origin.Y, this.rightArrow.GetWidth(), this.rightArrow.GetHeight());
  }

    /// <summary>
    /// Sum of the row's parts; it reads items[0], so it needs at least one option.
    /// </summary>
    public int Width
        => this.leftArrow.GetWidth() + 10 + this.items[0].Bounds.Width + 10 + this.rightArrow.GetWidth();

    public int Left() => this.leftArrow.Position.X;

    public int Bottom() => this.leftArrow.Position.Y + this.leftArrow.GetHeight();

    public int Right() => this.rightArrow.Position.X + this.rightArrow.GetWidth();

    public int Top() => this.leftArrow.Position.Y;

  public void SelectByName(string caption)
  {
    for (int index = 0; index < this.items.Count; ++index)
    {
      if (this.items[index].Caption == caption)
      {
        this.SelectedIndex = index;
        break;
      }
    }
  }

  public void Update(InputState input)
  {
    this.Changed = false;
    // The mouse position is turned into a 1x1 rectangle so it can be hit-tested with Intersects.
    Microsoft.Xna.Framework.Rectangle cursor = new Microsoft.Xna.Framework.Rectangle(input.GetMouse().X, input.GetMouse().Y, 1, 1);
    this.hoverRight = cursor.Intersects(this.rightBounds);
    this.hoverLeft = cursor.Intersects(this.leftBounds);
    // The sound plays on the first frame over either arrow; leaving both arrows resets the flag so
    // the next entry plays it again.
    if (this.hoverRight || this.hoverLeft)
    {
      if (!this.hoverSoundPlayed)
      {
        SoundPlayer.Play(Sound.MenuHover);
        this.hoverSoundPlayed = true;
      }
    }
    else if (!this.hoverRight && !this.hoverLeft)
      this.hoverSoundPlayed = false;
    // A secondary-button click on the right arrow advances the choice and one on the left arrow
    // goes back; either one sets Changed for this frame.
    if (this.hoverRight && input.WasSecondaryMouseButtonPressed())
    {
      this.SelectNext();
      this.Changed = true;
    }
    if (this.hoverLeft && input.WasSecondaryMouseButtonPressed())
    {
      this.SelectPrevious();
      this.Changed = true;
    }
    // Arrow sprites and every label, shown or not, are updated each frame.
    this.rightArrow.Update();
    this.leftArrow.Update();
    foreach (OptionItem item in this.items)
      item.Label.Update();
  }

  /// <summary>
  /// Wraps past the last item to 0. Example: with 3 items, index 2 becomes 3 and then 0.
  /// </summary>
  public void SelectNext()
  {
    ++this.SelectedIndex;
    if (this.SelectedIndex <= this.items.Count - 1)
      return;
    this.SelectedIndex = 0;
  }

  /// <summary>
  /// Wraps below 0 to the last item. Example: with 3 items, index 0 becomes -1 and then 2.
  /// </summary>
  public void SelectPrevious()
  {
    --this.SelectedIndex;
    if (this.SelectedIndex >= 0)
      return;
    this.SelectedIndex = this.items.Count - 1;
  }

  public void Draw()
  {
    // A hovered arrow draws highlighted and the other draws shaded.
    if (this.hoverRight)
      this.rightArrow.DrawHighlighted();
    else
      this.rightArrow.DrawShaded();
    if (this.hoverLeft)
      this.leftArrow.DrawHighlighted();
    else
      this.leftArrow.DrawShaded();
    // Only the selected label is drawn, at the top-left of the shared slot.
    this.items[this.SelectedIndex].Label.DrawShaded(new Microsoft.Xna.Framework.Point(this.items[this.SelectedIndex].Bounds.X, this.items[this.SelectedIndex].Bounds.Y));
  }
}
