/*
 * A clickable text button: a SpriteText label whose hit rectangle is the label's size at Position.
 * Update must run each frame before CheckClicked is read. It tracks hover, plays a sound once per
 * hover entry, and raises IsClicked for the frame in which the secondary mouse button is pressed
 * over it. Draw then picks the highlighted or shaded label.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Voxterium;
using Voxterium.Input;
using Voxterium.UI.UIComponents;

/// <summary>
/// Кнопочка. Нормальная компонента пользовательского интерфейса с текстом.
/// </summary>
public sealed class HoverButton : IUiElement
{
    public HoverButton(ButtonType kind, Point position, LayoutUnit layout)
    {
        ButtonKind = kind;
        WasHovered = false;
        IsHovered = false;
        IsClicked = false;
        Position = position;
        IsInteractive = true;
        label = new SpriteText(LocaleLoader.GetButtonLabels() [kind], layout);
        // Bounds is a snapshot. After Position is changed directly, UpdateBounds must be called or
        // hit-testing uses the old place.
        Bounds = new Rectangle(Position.X, Position.Y, label.GetTotalWidth(), label.GetHeight());
    }

    /// <summary>
    /// Centers horizontally using only viewport.Width and ignores viewport.X. Example: an 800-wide
    /// viewport and a 200-wide label give left = 400 - 100 = 300. Y is kept.
    /// </summary>
    public void CenterIn(Rectangle viewport)
    {
        int halfWidth = Width() / 2;
        int left = viewport.Width / 2 - halfWidth;
        Position = new Point(left, Position.Y);
        Bounds = new Rectangle(Position.X, Position.Y, label.GetTotalWidth(), label.GetHeight());
    }

    public void UpdateBounds()
    {
        Bounds = new Rectangle(Position.X, Position.Y, label.GetTotalWidth(), label.GetHeight());
    }

    public int Width()
    {
        return label.GetTotalWidth();
    }

    public bool CheckClicked()
    {
        return IsClicked;
    }

    public int Right()
    {
        return Position.X + label.GetTotalWidth();
    }

    public int Left()
    {
        return Position.X;
    }

    public int Top()
    {
        return Position.Y;
    }

    public int Bottom()
    {
        return Position.Y + label.GetHeight();
    }

    /// <summary>
    /// WasHovered makes the hover sound play only on the frame the cursor enters. IsClicked is
    /// recomputed every call, so it is true for a single update. A non-interactive button is never
    /// hovered and so never clicked.
    /// </summary>
    public void Update(InputState input)
    {
        MouseState mouse = input.GetMouse();
        Rectangle cursor = new Rectangle(mouse.X, input.GetMouse().Y, 1, 1);
        IsHovered = cursor.Intersects(Bounds) && IsInteractive;
        if (IsHovered && !WasHovered)
        {
            SoundPlayer.Play(Sound.ButtonHover);
            WasHovered = true;
        }
        else if (!IsHovered)
        {
            WasHovered = false;
        }
        if (IsHovered && input.WasSecondaryMouseButtonPressed())
        {
            IsClicked = true;
        }
        else
        {
            IsClicked = false;
        }
        label.Update();
    }

    public void Draw()
    {
        // Non-interactive buttons are drawn highlighted, just like hovered ones.
        if (IsHovered || !IsInteractive)
        {
            label.DrawHighlighted(Position);
            return;
        }
        label.DrawShaded(Position);
    }

    private SpriteText label;

    public PaletteSlot Hint;

    public Point Position;

    public Rectangle Bounds;

    protected bool IsHovered;

    protected bool IsClicked;

    protected bool WasHovered;

    public bool IsInteractive;

    protected ButtonType ButtonKind;
}
