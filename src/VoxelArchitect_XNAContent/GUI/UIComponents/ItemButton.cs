using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using Voxterium;

/// <summary>
/// Компонент пользовательского интерфейса, состоящий из кнопки и окантовки.
/// </summary>
public sealed class ItemButton : IUiElement
{
    public ItemButton(Guid id, string text, Point position, LayoutUnit st)
    {
        itemId = id;
        WasHovered = false;
        IsHovered = false;
        IsClicked = false;
        Position = position;
        IsInteractive = true;
        frame = new PlacedGrid(position, 15, 15, st);
        label = new SpriteText(text, st);
        int wd = label.GetTotalWidth() / 2;
        int center = frame.GetWidth() / 2 - wd + Position.X;
        int hg = label.GetHeight() / 2;
        int center2 = frame.GetHeight() / 2 - hg + Position.Y;
        TextPosition = new Point(center, center2);
        Bounds = new Rectangle(Position.X, Position.Y, frame.GetWidth(), frame.GetHeight());
    }

    public Guid GetItemId()
    {
        return itemId;
    }

    public void CenterIn(Rectangle viewport)
    {
        int wd = Width() / 2;
        int center = viewport.Width / 2 - wd;
        TextPosition = new Point(TextPosition.X + center - Position.X, TextPosition.Y);
        Position = new Point(center, Position.Y);
        frame.Position = Position;
        Bounds = new Rectangle(Position.X, Position.Y, frame.GetWidth(), frame.GetHeight());
    }

    public int Width()
    {
        return frame.GetWidth();
    }

    public bool CheckClicked()
    {
        return IsClicked;
    }

    public int Right()
    {
        return Position.X + frame.GetWidth();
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
        return Position.Y + frame.GetHeight();
    }

    public void Update(InputState p)
    {
        Rectangle m;
        MouseState ms = p.GetMouse();
        m = new Rectangle(ms.X, p.GetMouse().Y, 1, 1);
        IsHovered = m.Intersects(Bounds) && IsInteractive;
        if (IsHovered && !WasHovered)
        {
            SoundPlayer.Play(Sound.ButtonHover);
            WasHovered = true;
        }
        else if (!IsHovered)
        {
            WasHovered = false;
        }
        if (IsInteractive && IsHovered && p.WasSecondaryMouseButtonPressed())
        {
            IsClicked = true;
        }
        else
        {
            IsClicked = false;
        }
        frame.Update();
        label.Update();
    }

    public void Draw()
    {
        if (IsHovered || !IsInteractive)
        {
            frame.DrawHighlighted();
            label.DrawHighlighted(TextPosition);
            return;
        }
        frame.DrawShaded();
        label.DrawShaded(TextPosition);
    }

    private SpriteText label;

    private PlacedGrid frame;

    private System.Guid itemId;

    public PaletteSlot Hint;

    public Point Position;

    public Point TextPosition;

    public Rectangle Bounds;

    protected bool IsHovered;

    protected bool IsClicked;

    protected bool WasHovered;

    public bool IsInteractive;
}
