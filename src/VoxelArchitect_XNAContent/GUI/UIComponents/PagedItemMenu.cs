/*
 * Shows one page of levels as a grid of ItemButtons, four per row, under a set selector, with
 * previous and next arrows. ShowPage rebuilds the buttons and arrows for a page. Update reports at
 * most one click per frame through public flags that the caller reads, and Draw renders selector,
 * arrows, then buttons. Update only sets flags and never calls ShowPage.
 */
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
    /// <summary>
    /// The selector gets one label per set name, starting at index 0, and is centered in the full
    /// viewport. The menu opens on the last completed page; an out-of-range value is ignored by
    /// ShowPage.
    /// </summary>
    public PagedItemMenu(Point position)
    {
        origin = position;
        Dictionary<string, SpriteText> setLabels = new Dictionary<string, SpriteText>();
        foreach (string setName in SessionManager.Repository.Sets.Keys)
        {
            setLabels.Add(setName, new SpriteText(setName, Renderer.MidLeftSlot));
        }
        setSelector = new OptionSelector(origin, setLabels, 0, Renderer.MidLeftSlot);
        setSelector.CenterIn(new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height));
        buttons = new List<ItemButton>();
        currentPage = SessionManager.GetLastCompletedPage();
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

    /// <summary>
    /// Reads the last button, so the current page must have at least one button.
    /// </summary>
    public int GetBottom()
    {
        return buttons [buttons.Count - 1].Bottom();
    }

    /// <summary>
    /// Устанавливает выбранную страницу.
    /// </summary>
    public void ShowPage(int page)
    {
        // Page count is levels / 8 rounded up. Example: 20 levels gives 2 + 1 = 3 pages (0 to 2),
        // so page 3 or -1 returns without changing currentPage or the buttons.
        if (page < 0)
        {
            return;
        }
        int partialPage = SessionManager.Catalog.OrderedLevels.Count % 8;
        if (partialPage != 0)
        {
            partialPage = 1;
        }
        if (page >= SessionManager.Catalog.OrderedLevels.Count / 8 + partialPage)
        {
            return;
        }
        currentPage = page;
        List<PlayerProfile> levels = SessionManager.GetLevelsPage(page);
        buttons.Clear();
        int column = 0;
        int x = origin.X;
        // The first row sits one ButtonHeight below the set selector.
        int rowY = setSelector.Bottom() + Renderer.ButtonHeight;
        foreach (PlayerProfile level in levels)
        {
            ItemButton button;
            // A level with Visible set gets a fixed string-table label and is made
            // non-interactive. Otherwise the button shows DisplayTitle.
            if (level.Visible)
            {
                button = new ItemButton(level.Id, StringTable.Get(1909453739), new Point(x, rowY), Renderer.MidLeftSlot);
                button.IsInteractive = false;
            }
            else
            {
                button = new ItemButton(level.Id, level.DisplayTitle, new Point(x, rowY), Renderer.MidLeftSlot);
            }
            column++;
            // After the fourth button the next row starts one ButtonHeight below that button's
            // bottom. Otherwise x steps right by the button's width plus 10.
            if (column >= 4)
            {
                column = 0;
                rowY = button.Bottom() + Renderer.ButtonHeight;
                x = origin.X;
            }
            else
            {
                x += button.Width() + 10;
            }
            buttons.Add(button);
        }
        // The previous arrow sits left of origin, offset by the arrow texture's width times the
        // slot texture's width. The next arrow sits 10 pixels right of the fourth button, or the
        // last one on a shorter page. Example: 2 buttons give Math.Min(3, 1) = 1, the second
        // button.
        Point prevPosition = new Point(origin.X - Renderer.LeftArrowTexture.Width * LocaleLoader.TextureCache[Renderer.MidLeftSlot].Width, setSelector.Bottom() + Renderer.ButtonHeight);
        Point nextPosition = new Point(buttons [Math.Min(3, buttons.Count - 1)].Right() + 10, setSelector.Bottom() + Renderer.ButtonHeight);
        prevArrow = new PlacedGrid(prevPosition, Renderer.LeftArrowTexture, Renderer.MidLeftSlot);
        prevArea = new Rectangle(prevPosition.X, prevPosition.Y, prevArrow.GetWidth(), prevArrow.GetHeight());
        nextArrow = new PlacedGrid(nextPosition, Renderer.RightArrowTexture, Renderer.MidLeftSlot);
        nextArea = new Rectangle(nextPosition.X, nextPosition.Y, nextArrow.GetWidth(), nextArrow.GetHeight());
    }

    /// <summary>
    /// Основной метод вычисления действий у элементов UI. Подсчитывает, наводится ли мышь на UI-компоненты.
    /// </summary>
    /// <param name="gameTime">GameTime</param>
    public void Update(GameTime gameTime, InputState input)
    {
        // Click flags are cleared first, so they describe only this frame.
        setSelector.Update(input);
        PrevClicked = false;
        NextClicked = false;
        ItemClicked = false;
        ClickedItemId = Guid.Empty;
        Rectangle cursor;
        MouseState mouse = input.GetMouse();
        cursor = new Rectangle(mouse.X, input.GetMouse().Y, 1, 1);
        nextHovered = cursor.Intersects(nextArea);
        prevHovered = cursor.Intersects(prevArea);
        // arrowsHovered makes the sound play once when the cursor enters either arrow, not on
        // every frame it stays there.
        if ((nextHovered || prevHovered) && !arrowsHovered)
        {
            SoundPlayer.Play(Sound.ButtonHover);
            arrowsHovered = true;
        }
        else if (!nextHovered && !prevHovered)
        {
            arrowsHovered = false;
        }
        // Arrows are checked before items, and the first click found returns at once. On that
        // frame the later buttons and the arrow animations are not updated.
        if (nextHovered && input.WasSecondaryMouseButtonPressed())
        {
            NextClicked = true;
            return;
        }
        if (prevHovered && input.WasSecondaryMouseButtonPressed())
        {
            PrevClicked = true;
            return;
        }
        foreach (ItemButton button in buttons)
        {
            button.Update(input);
            if (button.CheckClicked())
            {
                ItemClicked = true;
                ClickedItemId = button.GetItemId();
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
        // Buttons are drawn last, so they appear over the selector and arrows.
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
