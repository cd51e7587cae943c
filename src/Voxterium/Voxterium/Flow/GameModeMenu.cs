/*
 * Shows a browser for the stored high-score tables: a row of three top buttons picks Arcade,
 * Survival or Casual, and a second widget picks the difficulty or the arcade level. The score
 * table that matches both choices is turned into text lines and centered below them. BuildSubMenu
 * replaces the second widget whenever the top choice changes. RefreshScoreLines then looks up the
 * table through ScoreTableCache and recomputes the box that Draw and GetListBottom use.
 * ProcessInput decides which of the two calls a frame of input needs.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using Voxterium.UI.UIComponents;

/// <summary>
/// Browses the high-score tables by game mode and level
/// </summary>
public sealed class GameModeMenu
{
    /// <summary>
    /// The top row, in the order Arcade, Survival, Casual; its selection decides which of the two
    /// widgets below is read, updated and drawn.
    /// </summary>
    private ButtonGroup gameTypes;
    /// <summary>
    /// Shared by Survival and Casual and rebuilt by BuildSubMenu each time one of them is chosen;
    /// never built while Arcade is selected.
    /// </summary>
    private ButtonGroup subGameTypes;
    /// <summary>
    /// Built only when BuildSubMenu runs with Arcade selected.
    /// </summary>
    private OptionSelector levelSelector;
    /// <summary>
    /// Cleared and refilled by each RefreshScoreLines call; Draw walks it in order.
    /// </summary>
    private List<TextLine> scoreLines;
    /// <summary>
    /// Only used to place the top row before it is centered.
    /// </summary>
    private Point origin;
    /// <summary>
    /// The position and size of the score text, set by RefreshScoreLines; Draw starts the text at
    /// its top-left and GetListBottom reports its lower edge.
    /// </summary>
    private Rectangle boundingBox;

    /// <summary>
    /// Initializes a new instance of the <see cref="GameModeMenu"/> class.
    /// </summary>
    /// <param name="origin">
    /// The origin.
    /// </param>
    public GameModeMenu(Point origin)
    {
        this.scoreLines = new List<TextLine>();

        this.origin = origin;
        List<ButtonType> types = new List<ButtonType>();
        types.Add(ButtonType.Arcade);
        types.Add(ButtonType.Survival);
        types.Add(ButtonType.Casual);

        // Placed at the origin first, then re-centered in the full viewport on the next line.
        this.gameTypes = new ButtonGroup(this.origin, types, 0, Renderer.MidLeftSlot);

        this.gameTypes.CenterIn(new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height));

        // Builds the second widget and fills the score lines, so the menu can be drawn at once.
        this.BuildSubMenu();
    }

    /// <summary>
    /// Gets the bottom of the score lines.
    /// </summary>
    /// <returns>
    /// The text bottom.
    /// </returns>
    public int GetListBottom()
    {
        // Callers can lay out items beneath the table; the value is current only after the latest
        // RefreshScoreLines.
        return this.boundingBox.Y + this.boundingBox.Height;
    }

    /// <summary>
    /// Rebuilds the hierarchy.
    /// </summary>
    public void BuildSubMenu()
    {
        // Only the widget for the current top choice is rebuilt; the other one keeps whatever it
        // was last built as.
        ButtonType gameType = this.gameTypes.SelectedButton();
        List<ButtonType> subTypes = new List<ButtonType>();

        switch (gameType)
        {
            case ButtonType.Survival:
                subTypes.Add(ButtonType.Noob);
                subTypes.Add(ButtonType.Normal);
                subTypes.Add(ButtonType.Hard);
                subTypes.Add(ButtonType.Leet);
                subTypes.Add(ButtonType.Random);
                subTypes.Add(ButtonType.Leveled);
                // Placed one button height below the top row and then centered in the viewport,
                // the same as the level selector in the Arcade case.
                this.subGameTypes = new ButtonGroup(new Point(0, this.gameTypes.Bottom() + Renderer.ButtonHeight), subTypes, 0, Renderer.MidLeftSlot);
                this.subGameTypes.CenterIn(new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height));
                break;
            case ButtonType.Casual:
                subTypes.Add(ButtonType.Noob);
                subTypes.Add(ButtonType.Normal);
                subTypes.Add(ButtonType.Hard);
                subTypes.Add(ButtonType.Leet);
                // Casual gets the first four difficulties of the Survival list, without Random and
                // Leveled.
                this.subGameTypes = new ButtonGroup(new Point(0, this.gameTypes.Bottom() + Renderer.ButtonHeight), subTypes, 0, Renderer.MidLeftSlot);
                this.subGameTypes.CenterIn(new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height));
                break;
            case ButtonType.Arcade:
                // The campaign is loaded from the repository again, so the list follows the
                // current level data rather than SessionManager.Catalog.
                CampaignManager campaign = SessionManager.Repository.LoadCampaign();
                Dictionary<string, SpriteText> levelLabels = new Dictionary<string, SpriteText>();
                Dictionary<string, Guid> levelIds = new Dictionary<string, Guid>();
                foreach (PlayerProfile level in campaign.OrderedLevels)
                {
                    // Labels and ids are keyed by DisplayTitle, so two levels with the same title
                    // make Dictionary.Add throw ArgumentException.
                    levelLabels.Add(level.DisplayTitle, new SpriteText(level.DisplayTitle, Renderer.MidLeftSlot));
                    levelIds.Add(level.DisplayTitle, level.Id);
                }
                this.levelSelector = new OptionSelector(new Point(0, this.gameTypes.Bottom() + Renderer.ButtonHeight), levelLabels, levelIds, 0, Renderer.MidLeftSlot);
                this.levelSelector.CenterIn(new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height));
                break;
        }

        // The new widget's selection decides which table is shown, so the score lines are rebuilt
        // straight after it.
        this.RefreshScoreLines();
    }

    /// <summary>
    /// Rebuilds the score lines and calculates the bounding box.
    /// </summary>
    public void RefreshScoreLines()
    {
        // Reads the widget that BuildSubMenu built for this choice, so BuildSubMenu must have run
        // since the top selection last changed.
        ButtonType topChoice = this.gameTypes.SelectedButton();
        ScoreTable table;
        ButtonType subType;
        Guid id = Guid.Empty;
        float screenWidth;
        List<string> formattedLines;
        int width = 0;
        int totalHeight = 0;
        float topY;

        switch (topChoice)
        {
            case ButtonType.Survival:
                subType = this.subGameTypes.SelectedButton();
                switch (subType)
                {
                    case ButtonType.Noob:
                        table = ScoreTableCache.GetTableForMode(GameMode2.SurvivalNoob, Guid.Empty);
                        break;
                    case ButtonType.Normal:
                        table = ScoreTableCache.GetTableForMode(GameMode2.SurvivalNormal, Guid.Empty);
                        break;
                    case ButtonType.Hard:
                        table = ScoreTableCache.GetTableForMode(GameMode2.SurvivalHard, Guid.Empty);
                        break;
                    case ButtonType.Leet:
                        table = ScoreTableCache.GetTableForMode(GameMode2.SurvivalHardCore, Guid.Empty);
                        break;
                    // Random and Leveled are stored as modes of their own, not as Survival
                    // difficulties.
                    case ButtonType.Random:
                        table = ScoreTableCache.GetTableForMode(GameMode2.Random, Guid.Empty);
                        break;
                    case ButtonType.Leveled:
                        table = ScoreTableCache.GetTableForMode(GameMode2.Leveled, Guid.Empty);
                        break;
                    default:
                        table = ScoreTableCache.GetTableForMode(GameMode2.SurvivalNoob, Guid.Empty);
                        break;
                }

                break;
            case ButtonType.Casual:
                subType = this.subGameTypes.SelectedButton();
                switch (subType)
                {
                    case ButtonType.Noob:
                        table = ScoreTableCache.GetTableForMode(GameMode2.CasualNoob, Guid.Empty);
                        break;
                    case ButtonType.Normal:
                        table = ScoreTableCache.GetTableForMode(GameMode2.CasualNormal, Guid.Empty);
                        break;
                    case ButtonType.Hard:
                        table = ScoreTableCache.GetTableForMode(GameMode2.CasualHard, Guid.Empty);
                        break;
                    case ButtonType.Leet:
                        table = ScoreTableCache.GetTableForMode(GameMode2.CasualHardCore, Guid.Empty);
                        break;
                    default:
                        table = ScoreTableCache.GetTableForMode(GameMode2.CasualNoob, Guid.Empty);
                        break;
                }
                break;
            case ButtonType.Arcade:
                // Arcade tables are keyed by level id, while all other tables use the mode with
                // Guid.Empty.
                id = this.levelSelector.SelectedId();
                table = ScoreTableCache.GetTableForMode(GameMode2.Arcade, id);
                break;
            default:
                table = ScoreTableCache.GetTableForMode(GameMode2.SurvivalNoob, Guid.Empty);
                break;
        }
        this.scoreLines.Clear();
        screenWidth = Renderer.Device.Viewport.Width;
        // FormatLines gives three header lines and then one line per entry, so a ten-entry table
        // yields 13 lines.
        formattedLines = table.FormatLines();
        foreach (string text in formattedLines)
        {
            this.scoreLines.Add(new TextLine(text));
        }

        width = 0;
        totalHeight = 0;

        // Width is the widest line, and height adds each line's height plus four text spaces, the
        // same step Draw uses.
        foreach (TextLine line in this.scoreLines)
        {
            if (line.MeasureWidth() > width)
            {
                width = line.MeasureWidth();
            }
            totalHeight += line.GetHeight() + BitmapFont.GetSpacing(LayoutUnit.TextSpace) * 4;
        }

        // Centers the block horizontally; width / 2 is integer division, so with a 1280-wide
        // viewport and a 401-wide block, left = 640 - 200 = 440.
        float left = screenWidth / 2 - width / 2;
        topY = 0;

        // The table starts one button height below whichever widget is shown under the top row.
        if (topChoice == ButtonType.Arcade)
        {
            topY = this.levelSelector.Bottom() + Renderer.ButtonHeight;
        }
        else
        {
            topY = this.subGameTypes.Bottom() + Renderer.ButtonHeight;
        }

        // Fractional left and top values are truncated to whole pixels.
        this.boundingBox = new Rectangle((int)left, (int)topY, width, totalHeight);
    }

    /// <summary>
    /// Handles the input of the menu.
    /// </summary>
    /// <param name="input">
    /// The input state.
    /// </param>
    public void ProcessInput(InputState input)
    {
        // The top row gets input first; when it activates, the second widget is replaced and gets
        // no input this frame.
        this.gameTypes.Update(input);
        if (this.gameTypes.Activated)
        {
            this.BuildSubMenu();
            return;
        }

        ButtonType gameType = this.gameTypes.SelectedButton();

        // Survival and Casual share the difficulty group, and the table is refreshed only when it
        // activates or the level selector reports a change, not every frame.
        switch (gameType)
        {
            case ButtonType.Survival:
            case ButtonType.Casual:
                this.subGameTypes.Update(input);
                if (this.subGameTypes.Activated)
                {
                    this.RefreshScoreLines();
                }
                break;
            case ButtonType.Arcade:
                this.levelSelector.Update(input);
                if (this.levelSelector.Changed)
                {
                    this.RefreshScoreLines();
                }
                break;
        }
    }

    /// <summary>
    /// Draws the buttons and the score lines.
    /// </summary>
    public void Draw()
    {
        // Only the widget under the current top choice is drawn, which matches the one
        // ProcessInput updates.
        this.gameTypes.Draw();
        ButtonType gameType = this.gameTypes.SelectedButton();

        switch (gameType)
        {
            case ButtonType.Survival:
            case ButtonType.Casual:
                this.subGameTypes.Draw();
                break;
            case ButtonType.Arcade:
                this.levelSelector.Draw();
                break;
        }

        int lineTop = this.boundingBox.Y;
        foreach (TextLine line in this.scoreLines)
        {
            line.DrawText(new Point(this.boundingBox.X, lineTop));
            // Uses the same step as the height sum in RefreshScoreLines, so the lines fill the
            // bounding box exactly.
            lineTop += line.GetHeight() + BitmapFont.GetSpacing(LayoutUnit.TextSpace) * 4;
        }
    }
}
