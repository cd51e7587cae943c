using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using Voxterium;
using Voxterium.Input;

/// <summary>
/// Постраничное меню элементов с кнопками перелистывания на предыдущую и следующую страницу.
/// </summary>
public sealed class PagedItemMenu
{
    public PagedItemMenu(Point position)
    {
        origin = position;
        Dictionary<string, SpriteText> frames = new Dictionary<string, SpriteText>();
        foreach (string text in SessionManager.Repository.Sets.Keys)
        {
            frames.Add(text, new SpriteText(text, Renderer.MidLeftSlot));
        }
        setSelector = new OptionSelector(origin, frames, 0, Renderer.MidLeftSlot);
        setSelector.CenterIn(new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height));
        buttons = new List<ItemButton>();
        currentPage = SessionManager.GetLevelCount();
        ShowPage(currentPage);
        PrevClicked = false;
        NextClicked = false;
        ItemClicked = false;
        ClickedItemId = Guid.Empty;
    }

    /// <summary>
    /// Возвращает текущую выбранную страницу.
    /// </summary>
    public int GetCurrentPage()
    {
        return currentPage;
    }

    public bool HasClick()
    {
        return PrevClicked || NextClicked || ItemClicked;
    }

    public int GetBottom()
    {
        return buttons [buttons.Count - 1].Bottom();
    }

    /// <summary>
    /// Устанавливает выбранную страницу.
    /// </summary>
    public void ShowPage(int page)
    {
        if (page < 0)
        {
            return;
        }
        int cc = SessionManager.Catalog.OrderedLevels.Count % 8;
        if (cc != 0)
        {
            cc = 1;
        }
        if (page >= SessionManager.Catalog.OrderedLevels.Count / 8 + cc)
        {
            return;
        }
        currentPage = page;
        List<PlayerProfile> pi = SessionManager.GetLevelsPage(page);
        buttons.Clear();
        int column = 0;
        int x = origin.X;
        int itemOffset = setSelector.Bottom() + Renderer.ButtonHeight;
        foreach (PlayerProfile info in pi)
        {
            ItemButton cb;
            if (info.Visible)
            {
                cb = new ItemButton(info.Id, StringTable.Get(1909453739), new Point(x, itemOffset), Renderer.MidLeftSlot);
                cb.IsInteractive = false;
            }
            else
            {
                cb = new ItemButton(info.Id, info.DisplayTitle, new Point(x, itemOffset), Renderer.MidLeftSlot);
            }
            column++;
            if (column >= 4)
            {
                column = 0;
                itemOffset = cb.Bottom() + Renderer.ButtonHeight;
                x = origin.X;
            }
            else
            {
                x += cb.Width() + 10;
            }
            buttons.Add(cb);
        }
        Point position = new Point(origin.X - Renderer.LeftArrowTexture.Width * LocaleLoader.TextureCache[Renderer.MidLeftSlot].Width, setSelector.Bottom() + Renderer.ButtonHeight);
        Point position2 = new Point(buttons [Math.Min(3, buttons.Count - 1)].Right() + 10, setSelector.Bottom() + Renderer.ButtonHeight);
        prevArrow = new PlacedGrid(position, Renderer.LeftArrowTexture, Renderer.MidLeftSlot);
        prevArea = new Rectangle(position.X, position.Y, prevArrow.GetWidth(), prevArrow.GetHeight());
        nextArrow = new PlacedGrid(position2, Renderer.RightArrowTexture, Renderer.MidLeftSlot);
        nextArea = new Rectangle(position2.X, position2.Y, nextArrow.GetWidth(), nextArrow.GetHeight());
    }

    /// <summary>
    /// Основной метод вычисления действий у элементов UI. Подсчитывает, наводится ли мышь на UI-компоненты.
    /// </summary>
    /// <param name="gameTime">GameTime</param>
    public void Update(GameTime gameTime, InputState p)
    {
        setSelector.Update(p);
        PrevClicked = false;
        NextClicked = false;
        ItemClicked = false;
        ClickedItemId = Guid.Empty;
        Rectangle m;
        MouseState ms = p.GetMouse();
        m = new Rectangle(ms.X, p.GetMouse().Y, 1, 1);
        nextHovered = m.Intersects(nextArea);
        prevHovered = m.Intersects(prevArea);
        if ((nextHovered || prevHovered) && !arrowsHovered)
        {
            Sound2.Play(SoundEffect.ButtonHover);
            arrowsHovered = true;
        }
        else if (!nextHovered && !prevHovered)
        {
            arrowsHovered = false;
        }
        if (nextHovered && p.WasSecondaryMouseButtonPressed())
        {
            NextClicked = true;
            return;
        }
        if (prevHovered && p.WasSecondaryMouseButtonPressed())
        {
            PrevClicked = true;
            return;
        }
        foreach (ItemButton cb in buttons)
        {
            cb.Update(p);
            if (cb.CheckClicked())
            {
                ItemClicked = true;
                ClickedItemId = cb.GetItemId();
                return;
            }
        }
        nextArrow.Update();
        prevArrow.Update();
    }

    public void Draw()
    {
        setSelector.Draw();
        if (nextHovered)
        {
            nextArrow.DrawHighlighted();
        }
        else
        {
            nextArrow.DrawShaded();
        }
        if (prevHovered)
        {
            prevArrow.DrawHighlighted();
        }
        else
        {
            prevArrow.DrawShaded();
        }
        foreach (IUiElement item in buttons)
        {
            item.Draw();
        }
    }

    private List<ItemButton> buttons;

    private int currentPage;

    private Point origin;

    private PlacedGrid prevArrow;

    private Rectangle prevArea;

    private PlacedGrid nextArrow;

    private Rectangle nextArea;

    private OptionSelector setSelector;

    private bool nextHovered;

    private bool prevHovered;

    private bool arrowsHovered;

    public bool PrevClicked;

    public bool NextClicked;

    public bool ItemClicked;

    public Guid ClickedItemId;
}
