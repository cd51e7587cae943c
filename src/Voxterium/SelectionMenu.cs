using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public sealed class SelectionMenu : IUiElement
{
    Point pozitie;
    public int SelectedIndex;
    List<MenuItem> rawButtons;
    PlacedGrid leftButton;
    Rectangle leftRectangle;
    PlacedGrid rightButton;
    Rectangle rightRectangle;
    int maxTextWidth;
    bool hoveringLeft;
    bool hoveringRight;
    bool sunetHovering;
    LayoutUnit easingType;

    public SelectionMenu(Point _pozitie, Dictionary<string, PixelGrid> _buttons, int _index, LayoutUnit _easingType)
    {
        pozitie = _pozitie;
        rawButtons = new List<MenuItem>();
        easingType = _easingType;
        SelectedIndex = _index;

        leftButton = new PlacedGrid(pozitie, Renderer.LeftArrowTexture, easingType);
        leftRectangle = new Rectangle(pozitie.X, pozitie.Y, leftButton.GetWidth(), leftButton.GetHeight());

        maxTextWidth = 0;
        Rectangle textRectangle;
        foreach (KeyValuePair<string,PixelGrid> kv in _buttons)
        {
            if (kv.Value.GetWidth() > maxTextWidth)
            {
                maxTextWidth = kv.Value.GetWidth();
            }
            textRectangle = new Rectangle(leftButton.Position.X+leftButton.GetWidth()+10, pozitie.Y, kv.Value.GetWidth(), kv.Value.GetHeight());
            rawButtons.Add(new MenuItem(kv.Key,kv.Value,textRectangle));
        }

        foreach (MenuItem rb in rawButtons)
        {
            rb.Bounds = new Rectangle(leftButton.Position.X + leftButton.GetWidth() + 10, pozitie.Y, maxTextWidth, leftButton.GetHeight());
        }

        rightButton = new PlacedGrid(new Point(leftButton.Position.X + leftButton.GetWidth() + 10 + maxTextWidth + 10,pozitie.Y), Renderer.RightArrowTexture, easingType);
        rightRectangle = new Rectangle(rightButton.Position.X, pozitie.Y, rightButton.GetWidth(), rightButton.GetHeight());
    }

    public string GetSelectedName()
    {
        return rawButtons[SelectedIndex].Label;
    }

    public void CenterIn(Rectangle rectangle)
    {
        int centeredwidth = (MenuWidth() / 2);
        int xpos = rectangle.Width / 2 - centeredwidth;

        pozitie = new Point(xpos, leftButton.Position.Y);
        leftButton.Position = pozitie;
        leftRectangle = new Rectangle(pozitie.X, pozitie.Y, leftButton.GetWidth(), leftButton.GetHeight());

        foreach (MenuItem rb in rawButtons)
        {
            rb.Bounds = new Rectangle(leftButton.Position.X + leftButton.GetWidth() + 10, pozitie.Y, maxTextWidth, rb.Value.GetHeight());
        }

        rightButton.Position = new Point(rawButtons[0].Bounds.X + maxTextWidth + 10, pozitie.Y);
        rightRectangle = new Rectangle(rightButton.Position.X, pozitie.Y, rightButton.GetWidth(), rightButton.GetHeight());
    }

    public int MenuWidth()
    {
        return leftButton.GetWidth() + 10 + rawButtons[0].Bounds.Width + 10 + rightButton.GetWidth();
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

    public void SelectOption(string value)
    {
        for (int i = 0; i < rawButtons.Count; i++)
        {
            if (rawButtons[i].Label == value)
            {
                SelectedIndex = i;
                break;
            }
        }
    }

    public void Update(InputState manager)
    {
        Rectangle mouse;
        MouseState msMouseState = manager.GetMouse();
        mouse = new Rectangle(msMouseState.X, manager.GetMouse().Y, 1, 1);

        hoveringLeft = mouse.Intersects(leftRectangle);
        hoveringRight = mouse.Intersects(rightRectangle);
        if (hoveringLeft || hoveringRight)
        {
            if (!sunetHovering)
            {
                Sound2.Play(SoundEffect.Hover);
                sunetHovering = true;
            }
        }
        else if (!hoveringLeft && !hoveringRight)
        {
            sunetHovering = false;
        }
        if (hoveringRight && manager.WasSecondaryMouseButtonPressed())
        {
            SelectNext();
        }
        if (hoveringLeft && manager.WasSecondaryMouseButtonPressed())
        {
            SelectPrevious();
        }
        rightButton.Update();
        leftButton.Update();
        foreach (MenuItem button in rawButtons)
        {
            button.Value.Step();
        }
    }

    public void SelectNext()
    {
        SelectedIndex++;
        if (SelectedIndex > rawButtons.Count - 1)
        {
            SelectedIndex = 0;
        }
    }

    public void SelectPrevious()
    {
        SelectedIndex--;
        if (SelectedIndex < 0)
        {
            SelectedIndex = rawButtons.Count - 1;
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
        rawButtons[SelectedIndex].Value.AnimateColored(new Point(rawButtons[SelectedIndex].Bounds.X,rawButtons[SelectedIndex].Bounds.Y),Renderer.ColorPrimary,Renderer.ColorSecondary);
    }
}

public sealed class MenuItem
{
    public string Label;
    public PixelGrid Value;
    public Rectangle Bounds;

    public MenuItem(string _name, PixelGrid _button, Rectangle _rectangle)
    {
        this.Label = _name;
        this.Value = _button;
        this.Bounds = _rectangle;
    }
}
