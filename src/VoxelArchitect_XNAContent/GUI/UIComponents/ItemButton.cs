/*
 * A clickable item tile: a PlacedGrid frame with a SpriteText label centered inside it, carrying a
 * Guid that callers read back after a click. Hit-testing uses the frame's rectangle. Hover, sound
 * and click are updated per frame with the same rules as HoverButton, and Draw highlights both
 * frame and label when the tile is hovered or non-interactive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using Voxterium;

/// <summary>
/// Компонент пользовательского интерфейса, состоящий из кнопки и окантовки.
/// </summary>
public sealed class ItemButton : IUiElement
{
    public ItemButton(Guid id, string text, Point position, LayoutUnit layout)
    {
        itemId = id;
        WasHovered = false;
        IsHovered = false;
        IsClicked = false;
        Position = position;
        IsInteractive = true;
        frame = new PlacedGrid(position, 15, 15, layout);
        label = new SpriteText(text, layout);
        // Centers the label inside the frame. Example: frame width 120 and label width 40 give
        // textX = 60 - 20 + Position.X = Position.X + 40. Y is centered the same way.
        int halfWidth = label.GetTotalWidth() / 2;
        int textX = frame.GetWidth() / 2 - halfWidth + Position.X;
        int halfHeight = label.GetHeight() / 2;
        int textY = frame.GetHeight() / 2 - halfHeight + Position.Y;
        TextPosition = new Point(textX, textY);
        Bounds = new Rectangle(Position.X, Position.Y, frame.GetWidth(), frame.GetHeight());
    }

    public Guid GetItemId()
    {
        return itemId;
    }

    /// <summary>
    /// The text offset uses the old Position.X, so TextPosition must be shifted before Position is
    /// reassigned. The label moves by the same amount as the frame and stays centered.
    /// </summary>
    public void CenterIn(Rectangle viewport)
    {
        int halfWidth = Width() / 2;
        int left = viewport.Width / 2 - halfWidth;
        TextPosition = new Point(TextPosition.X + left - Position.X, TextPosition.Y);
        Position = new Point(left, Position.Y);
        // The frame keeps its own position, so it must be moved too or it would draw at the old
        // spot.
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

    /// <summary>
    /// IsClicked is recomputed each call, so it reflects only the current frame. Frame and label
    /// animations advance after input is handled.
    /// </summary>
    public void Update(InputState input)
    {
        Rectangle cursor;
        MouseState mouse = input.GetMouse();
        cursor = new Rectangle(mouse.X, input.GetMouse().Y, 1, 1);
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
        if (IsInteractive && IsHovered && input.WasSecondaryMouseButtonPressed())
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
