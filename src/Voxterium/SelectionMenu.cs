/*
 * A horizontal option picker: a left arrow, the selected option's picture and a right arrow, laid
 * out in a row with 10-pixel gaps. Every option shares one slot as wide as the widest picture, so
 * switching options never moves the arrows. Update tracks hover over the arrows and steps
 * SelectedIndex with wraparound; Draw shows the hover state and only the selected picture.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public sealed class SelectionMenu : IUiElement
{
    Point position;
    public int SelectedIndex;
    List<MenuItem> items;
    PlacedGrid leftButton;
    Rectangle leftRectangle;
    PlacedGrid rightButton;
    Rectangle rightRectangle;
    int maxTextWidth;
    bool hoveringLeft;
    bool hoveringRight;
    bool hoverSoundPlayed;
    LayoutUnit layout;

    /// <summary>
    /// Items follow the dictionary's enumeration order, and selectedIndex is stored unchecked, so
    /// it must fall within that range. For example, a 32-pixel arrow with pictures 80 and 120 wide
    /// puts every picture at X + 42 and the right arrow at X + 172.
    /// </summary>
    public SelectionMenu(Point location, Dictionary<string, PixelGrid> options, int selectedIndex, LayoutUnit layoutUnit)
    {
        position = location;
        items = new List<MenuItem>();
        layout = layoutUnit;
        SelectedIndex = selectedIndex;

        leftButton = new PlacedGrid(position, Renderer.LeftArrowTexture, layout);
        leftRectangle = new Rectangle(position.X, position.Y, leftButton.GetWidth(), leftButton.GetHeight());

        maxTextWidth = 0;
        Rectangle textRectangle;
        foreach (KeyValuePair<string,PixelGrid> option in options)
        {
            if (option.Value.GetWidth() > maxTextWidth)
            {
                maxTextWidth = option.Value.GetWidth();
            }
            textRectangle = new Rectangle(leftButton.Position.X+leftButton.GetWidth()+10, position.Y, option.Value.GetWidth(), option.Value.GetHeight());
            items.Add(new MenuItem(option.Key,option.Value,textRectangle));
        }

        foreach (MenuItem item in items)
        {
            // Replaces each item's provisional bounds with the shared slot, as wide as the widest
            // picture and as tall as the left arrow.
            item.Bounds = new Rectangle(leftButton.Position.X + leftButton.GetWidth() + 10, position.Y, maxTextWidth, leftButton.GetHeight());
        }

        rightButton = new PlacedGrid(new Point(leftButton.Position.X + leftButton.GetWidth() + 10 + maxTextWidth + 10,position.Y), Renderer.RightArrowTexture, layout);
        rightRectangle = new Rectangle(rightButton.Position.X, position.Y, rightButton.GetWidth(), rightButton.GetHeight());
    }

    public string GetSelectedName()
    {
        return items[SelectedIndex].Label;
    }

    /// <summary>
    /// Sets the left edge to half the rectangle's width minus half the menu width, keeping Y, then
    /// rebuilds both hit rectangles and every slot. Slot heights now come from each item's own
    /// picture rather than from the arrow.
    /// </summary>
    public void CenterIn(Rectangle rectangle)
    {
        int halfWidth = (Width() / 2);
        int left = rectangle.Width / 2 - halfWidth;

        position = new Point(left, leftButton.Position.Y);
        leftButton.Position = position;
        leftRectangle = new Rectangle(position.X, position.Y, leftButton.GetWidth(), leftButton.GetHeight());

        foreach (MenuItem item in items)
        {
            item.Bounds = new Rectangle(leftButton.Position.X + leftButton.GetWidth() + 10, position.Y, maxTextWidth, item.Value.GetHeight());
        }

        rightButton.Position = new Point(items[0].Bounds.X + maxTextWidth + 10, position.Y);
        rightRectangle = new Rectangle(rightButton.Position.X, position.Y, rightButton.GetWidth(), rightButton.GetHeight());
    }

    /// <summary>
    /// Reads items[0] for the slot width, so the menu needs at least one option.
    /// </summary>
    public int Width()
    {
        return leftButton.GetWidth() + 10 + items[0].Bounds.Width + 10 + rightButton.GetWidth();
    }

    public int Left()
    {
        return leftButton.Position.X;
    }

    public int Bottom()
    {
        return leftButton.Position.Y + leftButton.GetHeight();
    }

    public int Right()
    {
        return rightButton.Position.X + rightButton.GetWidth();
    }

    public int Top()
    {
        return leftButton.Position.Y;
    }

    /// <summary>
    /// An unmatched label leaves SelectedIndex unchanged.
    /// </summary>
    public void SelectOption(string label)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].Label == label)
            {
                SelectedIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// Draw reads the hover flags set here. hoverSoundPlayed is set once the sound plays and
    /// cleared only when the pointer is over neither arrow, so the sound plays once per entry.
    /// </summary>
    public void Update(InputState input)
    {
        Rectangle cursor;
        MouseState mouse = input.GetMouse();
        cursor = new Rectangle(mouse.X, input.GetMouse().Y, 1, 1);

        hoveringLeft = cursor.Intersects(leftRectangle);
        hoveringRight = cursor.Intersects(rightRectangle);
        if (hoveringLeft || hoveringRight)
        {
            if (!hoverSoundPlayed)
            {
                SoundPlayer.Play(Sound.Hover);
                hoverSoundPlayed = true;
            }
        }
        else if (!hoveringLeft && !hoveringRight)
        {
            hoverSoundPlayed = false;
        }
        // Right steps forward and left steps backward, both wrapping at the ends.
        if (hoveringRight && input.WasSecondaryMouseButtonPressed())
        {
            SelectNext();
        }
        if (hoveringLeft && input.WasSecondaryMouseButtonPressed())
        {
            SelectPrevious();
        }
        rightButton.Update();
        leftButton.Update();
        foreach (MenuItem item in items)
        {
            item.Value.Step();
        }
    }

    public void SelectNext()
    {
        SelectedIndex++;
        if (SelectedIndex > items.Count - 1)
        {
            SelectedIndex = 0;
        }
    }

    public void SelectPrevious()
    {
        SelectedIndex--;
        if (SelectedIndex < 0)
        {
            SelectedIndex = items.Count - 1;
        }
    }

    public void Draw()
    {
        if (hoveringRight)
        {
            rightButton.DrawHighlighted();
        }
        else
        {
            rightButton.DrawShaded();
        }
        if (hoveringLeft)
        {
            leftButton.DrawHighlighted();
        }
        else
        {
            leftButton.DrawShaded();
        }
        items[SelectedIndex].Value.AnimateColored(new Point(items[SelectedIndex].Bounds.X,items[SelectedIndex].Bounds.Y),Renderer.ColorPrimary,Renderer.ColorSecondary);
    }
}

/// <summary>
/// Holds one option's label, picture and slot; SelectionMenu rewrites Bounds whenever it lays out
/// or recentres.
/// </summary>
public sealed class MenuItem
{
    public string Label;
    public PixelGrid Value;
    public Rectangle Bounds;

    public MenuItem(string label, PixelGrid picture, Rectangle bounds)
    {
        this.Label = label;
        this.Value = picture;
        this.Bounds = bounds;
    }
}
