/*
 * Runs the panels, dialog text, score name entry and continue prompt as a static state machine
 * keyed by CurrentState. SetState runs once per state change and builds what that state shows,
 * sometimes chaining straight into another state. UpdateState runs each frame, reads input and
 * calls SetState to move on, and DrawState draws what the current state shows. LayoutLines
 * rebuilds the statistic or score text lines at the end of every UpdateState, and DrawState stacks
 * those lines inside linesArea. The Show methods pair LayoutLines with a Build method and record
 * the built panel in activePanel, which UpdateState updates every frame.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Handles the panels, labels and prompts shown between levels.
/// </summary>
public static class MenuManager
{
    /// <summary>
    /// Each panel field holds the grid last made by its matching Build method and stays null until
    /// that method has run.
    /// </summary>
    private static PlacedGrid confirmPanel;
    private static PlacedGrid loadPanel;
    private static PlacedGrid scorePanel;
    private static PlacedGrid pausePanel;
    private static TextLabel levelTitle;
    private static TextLabel continueLabel;
    private static HoverButton yesButton;
    private static HoverButton noButton;
    private static TextLabel congratulationsLabel;
    private static TextLabel highScoreLabel;
    private static TextLabel enterNameLabel;
    /// <summary>
    /// Fetched for the current level only on entering Briefing or Defeat; the entry, Victory,
    /// GameOver and Finished states and LayoutLines use it without fetching, so one of those two
    /// states must come first.
    /// </summary>
    private static ScoreTable scoreTable;
    /// <summary>
    /// Top-left and size of the stacked text lines, recomputed by LayoutLines and read by
    /// DrawState.
    /// </summary>
    private static Rectangle linesArea;
    /// <summary>
    /// Set by the Show methods (null after ShowTextDialog); updated every frame by UpdateState, and
    /// drawn by DrawState in the Briefing states when LevelAdvance is not 0 and in states without
    /// their own branch.
    /// </summary>
    private static PlacedGrid activePanel;

    /// <summary>
    /// The dialog box that types out the level text.
    /// </summary>
    public static Typewriter DialogBox;

    /// <summary>
    /// Moved only in GameOver by UpdateState, but drawn by DrawPointer in both GameOver and
    /// Victory.
    /// </summary>
    private static Hud pointer = new Hud();
    /// <summary>
    /// Created up front so SetState can reset IsSubmitted before BuildNameEntry has made the real
    /// field.
    /// </summary>
    private static TextEntryField nameField = new TextEntryField(Point.Zero, 10);

    /// <summary>
    /// The state the menus are currently in.
    /// </summary>
    public static AtmosphereState CurrentState = AtmosphereState.None;

    private static List<TextLabel> labels = new List<TextLabel>();
    /// <summary>
    /// Cleared and refilled on every LayoutLines call, so anything added elsewhere would not last a
    /// frame.
    /// </summary>
    private static List<TextLine> lines = new List<TextLine>();

    /// <summary>
    /// Whether the menus wait for the final choice after the score entry.
    /// </summary>
    public static bool isAwaitingChoice = false;

    /// <summary>
    /// Whether the dialog box has finished typing.
    /// </summary>
    public static bool IsDialogComplete()
    {
        // DialogBox is assigned only by BuildTextDialog and the LevelAdvance 0 branch of
        // BuildScorePanel, so one of them must have run before this is called.
        return DialogBox.IsComplete;
    }

    /// <summary>
    /// Builds the confirmation panel centered at the top of the screen.
    /// </summary>
    public static void BuildConfirmPanel()
    {
        // Centers horizontally: the panel's pixel width is the texture width times the
        // BottomLeftSlot cached texture width, halved. A 1024-wide viewport, a texture 20 wide and
        // a slot texture 8 wide give 512 - 160 / 2 = 432.
        int x = Renderer.Device.Viewport.Width / 2 - Renderer.ConfirmPanelTexture.Width * LocaleLoader.TextureCache[Renderer.BottomLeftSlot].Width / 2;
        confirmPanel = new PlacedGrid(new Point(x, Renderer.HudTop), Renderer.ConfirmPanelTexture, Renderer.BottomLeftSlot);
    }

    /// <summary>
    /// Builds the loading panel centered at the top of the screen.
    /// </summary>
    public static void BuildLoadPanel()
    {
        // This flag is cleared here and in BuildTextDialog and BuildScorePanel, so a later entry
        // state whose stats don't qualify goes on to GameOver or Victory rather than Finished.
        isAwaitingChoice = false;
        int x = Renderer.Device.Viewport.Width / 2 - Renderer.LoadPanelTexture.Width * LocaleLoader.TextureCache[Renderer.BottomLeftSlot].Width / 2;
        loadPanel = new PlacedGrid(new Point(x, Renderer.HudTop), Renderer.LoadPanelTexture, Renderer.BottomLeftSlot);
    }

    /// <summary>
    /// Builds the dialog box with the text of the current level.
    /// </summary>
    public static void BuildTextDialog()
    {
        isAwaitingChoice = false;
        Rectangle screen = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);
        // The title is split only to count its lines for the box height; the Typewriter still
        // receives the whole unsplit text.
        string[] textLines = SessionManager.Current.GetLevel().CustomTitle.Split(Environment.NewLine);
        // The box is 250 times the CenterSlot texture width wide and 6 times its height per (line
        // count + 10) tall; with an 8 by 8 texture and 3 lines that is 2000 by 624 pixels,
        // centered on the screen.
        int width = LocaleLoader.TextureCache[Renderer.CenterSlot].Width * 5 * 50;
        int height = LocaleLoader.TextureCache[Renderer.CenterSlot].Height * 6 * (textLines.Length + 10);
        int left = screen.Width / 2 - width / 2;
        int top = screen.Height / 2 - height / 2;
        Rectangle bounds = new Rectangle(left, top, width, height);
        DialogBox = new Typewriter(SessionManager.Current.GetLevel().CustomTitle, bounds);
    }

    /// <summary>
    /// Builds the score panel, or the title and text of the level.
    /// </summary>
    public static void BuildScorePanel()
    {
        isAwaitingChoice = false;
        Viewport viewport = Renderer.Device.Viewport;
        int x = viewport.Width / 2 - Renderer.ScorePanelTexture.Width * LocaleLoader.TextureCache[Renderer.BottomLeftSlot].Width / 2;
        // LevelAdvance 0 shows the level title and its Description typed into a dialog box instead
        // of the score panel; that branch leaves scorePanel as it was, so ShowScorePanel then sets
        // activePanel to whatever scorePanel last held.
        if (SessionManager.Current.GetLevel().LevelAdvance == 0)
        {
            levelTitle = new TextLabel(SessionManager.Current.GetLevel().Title, new Point(x, Renderer.HudTop), Renderer.BottomLeftSlot);
            labels.Clear();
            Rectangle screen = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);
            int width = LocaleLoader.TextureCache[Renderer.CenterSlot].Width * 5 * 50;
            // A fixed height of 6 * 30 CenterSlot heights, independent of how long the description
            // is.
            int height = LocaleLoader.TextureCache[Renderer.CenterSlot].Height * 6 * 30;
            // The box top is taken from the title's bottom before CenterIn repositions the title.
            int top = levelTitle.Bottom() + Renderer.HudTop;
            int left = screen.Width / 2 - width / 2;
            string text = SessionManager.Current.GetLevel().Description;
            Rectangle bounds = new Rectangle(left, top, width, height);
            DialogBox = new Typewriter(text, bounds);
            levelTitle.CenterIn(screen);
            return;
        }
        scorePanel = new PlacedGrid(new Point(x, Renderer.HudTop), Renderer.ScorePanelTexture, Renderer.BottomLeftSlot);
    }

    /// <summary>
    /// Builds the labels and the field for entering a high score name.
    /// </summary>
    public static void BuildNameEntry()
    {
        // Each label starts at x 0 and 50 pixels below the Bottom of the one above, beginning at
        // HudTop, and is then centered in the screen.
        congratulationsLabel = new TextLabel(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.Congratulations], new Point(0, Renderer.HudTop), Renderer.TopRightSlot);
        highScoreLabel = new TextLabel(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.HighScoreEarned], new Point(0, congratulationsLabel.Bottom() + 50), Renderer.TopRightSlot);
        enterNameLabel = new TextLabel(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.EnterName], new Point(0, highScoreLabel.Bottom() + 50), Renderer.CenterSlot);
        Rectangle screen = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);
        congratulationsLabel.CenterIn(screen);
        highScoreLabel.CenterIn(screen);
        enterNameLabel.CenterIn(screen);
        // A fresh field replaces the earlier one, so previously typed text and its IsSubmitted
        // flag are dropped.
        nameField = new TextEntryField(new Point(congratulationsLabel.Left(), enterNameLabel.Bottom() + 50), 10);
        nameField.CenterIn(screen);
        // Prefills the stored name so it can be submitted again unchanged; an empty stored name
        // leaves the field blank.
        if (SettingsFile.PlayerName != string.Empty)
        {
            nameField.Text(SettingsFile.PlayerName);
        }
    }

    /// <summary>
    /// Builds the continue label with its yes and no buttons.
    /// </summary>
    public static void BuildContinueButtons()
    {
        continueLabel = new TextLabel(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.Continue], new Point(0, Renderer.HudTop), Renderer.TopRightSlot);
        // Yes sits 50 pixels below the prompt and no 50 pixels below yes, each then centered.
        yesButton = new HoverButton(Voxterium.UI.UIComponents.ButtonType.Yes, new Point(0, continueLabel.Bottom() + 50), Renderer.TopRightSlot);
        noButton = new HoverButton(Voxterium.UI.UIComponents.ButtonType.No, new Point(0, yesButton.Bottom() + 50), Renderer.TopRightSlot);
        Rectangle screen = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);
        continueLabel.CenterIn(screen);
        yesButton.CenterIn(screen);
        noButton.CenterIn(screen);
    }

    /// <summary>
    /// Builds the pause panel in the middle of the screen.
    /// </summary>
    public static void BuildPausePanel()
    {
        Viewport viewport = Renderer.Device.Viewport;
        int x = viewport.Width / 2 - Renderer.PausePanelTexture.Width * LocaleLoader.TextureCache[Renderer.BottomLeftSlot].Width / 2;
        // Unlike the other panels this one is centered vertically too, using the texture height
        // times the slot texture height.
        int y = Renderer.Device.Viewport.Height / 2 - Renderer.PausePanelTexture.Height * LocaleLoader.TextureCache[Renderer.BottomLeftSlot].Height / 2;
        pausePanel = new PlacedGrid(new Point(x, y), Renderer.PausePanelTexture, Renderer.BottomLeftSlot);
    }

    /// <summary>
    /// Switches to a new state and builds what it shows.
    /// </summary>
    /// <param name="state">the state to switch to</param>
    /// <param name="force">whether to rebuild when the state is unchanged</param>
    public static void SetState(AtmosphereState state, bool force)
    {
        // Without force, asking for the current state again does nothing, so its panels and dialog
        // are not rebuilt.
        if (CurrentState == state && !force)
        {
            return;
        }
        // CurrentState is set before building so the Show methods' LayoutLines picks the text of
        // the new state.
        CurrentState = state;
        switch (CurrentState)
        {
            case AtmosphereState.Story:
                isAwaitingChoice = false;
                ShowTextDialog();
                // These branches clear IsSubmitted so a name submitted in an earlier entry state
                // doesn't fire again on the next entry.
                nameField.IsSubmitted = false;
                return;
            case AtmosphereState.Briefing:
                isAwaitingChoice = false;
                scoreTable = ScoreTableCache.GetTableForLevel(SessionManager.Current.GetLevel());
                ShowScorePanel();
                nameField.IsSubmitted = false;
                return;
            case AtmosphereState.Loading:
                // Loading leaves isAwaitingChoice alone here, but BuildLoadPanel clears it.
                ShowLoadPanel();
                nameField.IsSubmitted = false;
                return;
            case AtmosphereState.Defeat:
                scoreTable = ScoreTableCache.GetTableForLevel(SessionManager.Current.GetLevel());
                ShowPausePanel();
                nameField.IsSubmitted = false;
                return;
            case AtmosphereState.GameOverEntry:
                // Stats that earn no place in scoreTable skip name entry: with isAwaitingChoice
                // set (by Finished) the chain goes to Finished, otherwise to GameOver. The
                // recursive call proceeds because CurrentState differs from the target.
                if (!scoreTable.Qualifies(SessionManager.Current.GetStats()))
                {
                    if (isAwaitingChoice)
                    {
                        SetState(AtmosphereState.Finished, false);
                        return;
                    }
                    SetState(AtmosphereState.GameOver, false);
                    return;
                }
                // Stays in the entry state; UpdateState moves on once the name is submitted.
                BuildNameEntry();
                return;
            case AtmosphereState.VictoryEntry:
                // Same as the game over entry, except a non-qualifying run with no pending choice
                // goes to Victory.
                if (!scoreTable.Qualifies(SessionManager.Current.GetStats()))
                {
                    if (isAwaitingChoice)
                    {
                        SetState(AtmosphereState.Finished, false);
                        return;
                    }
                    SetState(AtmosphereState.Victory, false);
                    return;
                }
                BuildNameEntry();
                return;
            case AtmosphereState.Victory:
                // Victory builds the continue buttons as well, but in this state only the confirm
                // panel is drawn and only the fire input is read.
                ShowConfirmPanel();
                BuildContinueButtons();
                return;
            case AtmosphereState.GameOver:
                // GameOver keeps the previous activePanel; its prompt and buttons are drawn
                // instead of a panel.
                BuildContinueButtons();
                return;
            case AtmosphereState.Finished:
                // Marks the final choice as pending: an entry state that is submitted or skipped
                // afterwards returns to Finished, until a Build method or the Story or Briefing
                // state clears the flag.
                isAwaitingChoice = true;
                ShowConfirmPanel();
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Updates the current state.
    /// </summary>
    /// <param name="gameTime">the game time</param>
    public static void UpdateState(GameTime gameTime)
    {
        // Updated every frame whatever the state, including states whose draw branch ignores it.
        if (activePanel != null)
        {
            activePanel.Update();
        }
        switch (CurrentState)
        {
            case AtmosphereState.Story:
                DialogBox.UpdateTyping(gameTime);
                break;
            case AtmosphereState.Briefing:
            case AtmosphereState.BriefingIdle:
                // For other levels the Briefing states only show the panel and lines, so nothing
                // is typed.
                if (SessionManager.Current.GetLevel().LevelAdvance == 0)
                {
                    levelTitle.Update(SceneManager.GetInput());
                    DialogBox.UpdateTyping(gameTime);
                }
                break;
            case AtmosphereState.Defeat:
                // On fire, ScoreMode 0 goes through name entry, which itself skips to GameOver if
                // the score doesn't qualify; any other ScoreMode goes straight to GameOver.
                if (SceneManager.GetInput().IsFireRequested())
                {
                    if (SessionManager.Current.GetLevel().ScoreMode == 0)
                    {
                        SetState(AtmosphereState.GameOverEntry, false);
                    }
                    else
                    {
                        SetState(AtmosphereState.GameOver, false);
                    }
                }
                break;
            case AtmosphereState.GameOverEntry:
            case AtmosphereState.VictoryEntry:
                congratulationsLabel.Update(SceneManager.GetInput());
                enterNameLabel.Update(SceneManager.GetInput());
                highScoreLabel.Update(SceneManager.GetInput());
                nameField.Update(gameTime, SceneManager.GetInput());
                // On submit the name is saved to the settings file, the score inserted and the
                // score cache saved before the state changes, so the score lines laid out for the
                // next state include the new entry.
                if (nameField.IsSubmitted)
                {
                    SettingsFile.PlayerName = nameField.Text();
                    SettingsFile.Save();
                    scoreTable.Insert(nameField.Text(), SessionManager.Current.GetStats());
                    ScoreTableCache.Save();
                    // A pending final choice leads to Finished; otherwise CurrentState tells which
                    // entry state this is, game over entry going to GameOver and victory entry to
                    // Victory.
                    if (isAwaitingChoice)
                    {
                        ShowConfirmPanel();
                        SetState(AtmosphereState.Finished, false);
                    }
                    else if (CurrentState == AtmosphereState.GameOverEntry)
                    {
                        SetState(AtmosphereState.GameOver, false);
                    }
                    else
                    {
                        SetState(AtmosphereState.Victory, false);
                    }
                }
                break;
            case AtmosphereState.Victory:
                if (SceneManager.GetInput().IsFireRequested())
                {
                    // Fire in Victory advances the progression; the continue buttons built for
                    // Victory are not read here.
                    SessionManager.AdvanceProgression();
                }
                break;
            case AtmosphereState.GameOver:
                pointer.Update(SceneManager.GetInput());
                continueLabel.Update(SceneManager.GetInput());
                yesButton.Update(SceneManager.GetInput());
                noButton.Update(SceneManager.GetInput());
                // Yes is checked first, so it wins if both report a click in the same frame. Yes
                // replays the level when LevelAdvance is 0, otherwise resets the run statistics
                // and advances the progression; no returns to the title.
                if (yesButton.CheckClicked())
                {
                    if (SessionManager.Current.GetLevel().LevelAdvance == 0)
                    {
                        SessionManager.ReplayLevel();
                    }
                    else
                    {
                        SessionManager.Current.GetStats().ResetRun();
                        SessionManager.AdvanceProgression();
                    }
                }
                else if (noButton.CheckClicked())
                {
                    SceneManager.ResetToTitle();
                }
                break;
            case AtmosphereState.Finished:
                // Finished keeps typing whichever DialogBox was built last.
                DialogBox.UpdateTyping(gameTime);
                break;
        }
        // Runs after the state switch so the lines follow a state change made this frame and the
        // current statistics.
        LayoutLines();
    }

    /// <summary>
    /// Draws the current state and its text lines.
    /// </summary>
    public static void DrawState()
    {
        // None draws nothing at all, not even the text lines.
        if (CurrentState == AtmosphereState.None)
        {
            return;
        }
        switch (CurrentState)
        {
            case AtmosphereState.Story:
                // No panel is drawn in Story because ShowTextDialog cleared activePanel.
                DialogBox.LayoutLines();
                break;
            case AtmosphereState.Briefing:
            case AtmosphereState.BriefingIdle:
                if (SessionManager.Current.GetLevel().LevelAdvance == 0)
                {
                    DialogBox.LayoutLines();
                    levelTitle.Draw();
                }
                else if (activePanel != null)
                {
                    activePanel.DrawShaded();
                }
                // The labels list is drawn only in Briefing, not in BriefingIdle.
                if (CurrentState != AtmosphereState.BriefingIdle)
                {
                    foreach (TextLabel label in labels)
                    {
                        label.Draw();
                    }
                }
                break;
            case AtmosphereState.Victory:
                // Victory and Finished draw confirmPanel directly rather than activePanel.
                confirmPanel.DrawShaded();
                break;
            case AtmosphereState.GameOver:
                // GameOver draws only the prompt and buttons, with no panel behind them.
                continueLabel.Draw();
                yesButton.Draw();
                noButton.Draw();
                break;
            case AtmosphereState.Finished:
                confirmPanel.DrawShaded();
                break;
            case AtmosphereState.GameOverEntry:
            case AtmosphereState.VictoryEntry:
                congratulationsLabel.Draw();
                highScoreLabel.Draw();
                enterNameLabel.Draw();
                nameField.Draw();
                break;
            default:
                // Loading, Defeat and any other state without its own branch draw the active panel
                // if one is set.
                if (activePanel != null)
                {
                    activePanel.DrawShaded();
                }
                break;
        }

        // Lines are stacked down from linesArea's top using the same step LayoutLines summed, line
        // height plus four small spacings, so the stack fills the area's height.
        int y = linesArea.Y;
        foreach (TextLine line in lines)
        {
            line.DrawText(new Point(linesArea.X, y));
            y += line.GetHeight() + BitmapFont.GetSpacing(LayoutUnit.Small) * 4;
        }
    }

    /// <summary>
    /// Draws the mouse pointer on the end screens.
    /// </summary>
    public static void DrawPointer()
    {
        // Drawn in Victory as well, even though UpdateState only moves the pointer in GameOver.
        if (CurrentState == AtmosphereState.GameOver || CurrentState == AtmosphereState.Victory)
        {
            pointer.Draw();
        }
    }

    /// <summary>
    /// Builds the text lines of the current state and places them above the bottom of the hud.
    /// </summary>
    public static void LayoutLines()
    {
        // Called from every UpdateState and each Show method, so the list always reflects the
        // current stats or score table.
        lines.Clear();
        Viewport viewport = Renderer.Device.Viewport;
        float screenWidth = viewport.Width;
        int screenHeight = Renderer.Device.Viewport.Height;
        // States without a case keep this empty list, giving a zero-size area at screenHeight -
        // HudBottom and no lines drawn.
        List<string> text = new List<string>();
        switch (CurrentState)
        {
            case AtmosphereState.Briefing:
            case AtmosphereState.BriefingIdle:
                text = SessionManager.Current.GetStats().GetStatisticsLines();
                break;
            case AtmosphereState.Loading:
                text = SessionManager.Current.GetStats().GetStatusLines();
                break;
            case AtmosphereState.Victory:
            case AtmosphereState.GameOver:
            case AtmosphereState.Finished:
                // The three end states list the score table, so scoreTable must already have been
                // fetched.
                text = scoreTable.FormatLines();
                break;
        }
        foreach (string entry in text)
        {
            lines.Add(new TextLine(entry));
        }
        int maxWidth = 0;
        int totalHeight = 0;
        foreach (TextLine line in lines)
        {
            if (line.MeasureWidth() > maxWidth)
            {
                maxWidth = line.MeasureWidth();
            }
            totalHeight += line.GetHeight() + BitmapFont.GetSpacing(LayoutUnit.Small) * 4;
        }
        // Centered horizontally and ending HudBottom above the screen bottom: with a 1024 by 768
        // screen and HudBottom 40 the example gives x = 512 - 100 = 412 and y = 768 - 32 - 40 =
        // 696. maxWidth / 2 is integer division, so a width of 201 subtracts 100.
        float x = screenWidth / 2f - maxWidth / 2;
        float y = screenHeight - totalHeight - Renderer.HudBottom;
        linesArea = new Rectangle((int)x, (int)y, maxWidth, totalHeight);
    }

    /// <summary>
    /// Shows the score panel.
    /// </summary>
    public static void ShowScorePanel()
    {
        // Each Show method lays out lines, builds its panel, then records that panel as
        // activePanel; building must come before the assignment or activePanel would keep the
        // earlier instance.
        LayoutLines();
        BuildScorePanel();
        activePanel = scorePanel;
    }

    /// <summary>
    /// Shows the loading panel.
    /// </summary>
    public static void ShowLoadPanel()
    {
        LayoutLines();
        BuildLoadPanel();
        activePanel = loadPanel;
    }

    /// <summary>
    /// Shows the pause panel.
    /// </summary>
    public static void ShowPausePanel()
    {
        LayoutLines();
        BuildPausePanel();
        activePanel = pausePanel;
    }

    /// <summary>
    /// Shows the confirmation panel.
    /// </summary>
    public static void ShowConfirmPanel()
    {
        LayoutLines();
        BuildConfirmPanel();
        activePanel = confirmPanel;
    }

    /// <summary>
    /// Shows the text dialog.
    /// </summary>
    public static void ShowTextDialog()
    {
        LayoutLines();
        BuildTextDialog();
        // No panel while the text dialog is shown, so UpdateState and DrawState's fallback skip
        // panel work.
        activePanel = null;
    }
}
