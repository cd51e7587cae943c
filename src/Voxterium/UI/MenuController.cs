/*
 * Runs the front-end menus as a screen state machine held in currentScreen. Most Show methods
 * clear the shared widget collections, build one screen's buttons and controls stacked below the
 * top bar, and then set currentScreen. Update runs each frame: it advances the intro, credits,
 * score, arcade and key-capture screens, updates every widget, and passes the last clicked button
 * to HandleButton. HandleButton switches on screen and button to open another screen, start a
 * level or write settings. Settings screens preselect their controls from SettingsFile, and on
 * Save read the same controls back by key, cast them, and store the chosen values.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Voxterium;
using Voxterium.GameSettings;
using Voxterium.Input;
using Voxterium.UI.UIComponents;

/// <summary>
/// One instance holds all menu state. The three widget collections are shared by every screen and
/// rebuilt on each switch, so widgets from the previous screen are dropped rather than hidden.
/// </summary>
public sealed class MenuController {
    /// <summary>
    /// Clickable buttons for the current screen, keyed by ButtonType. Update polls each one and
    /// sends a click to HandleButton under this key, so the key is what HandleButton matches on.
    /// </summary>
    private Dictionary<ButtonType, HoverButton> _labeledButtons;
    /// <summary>
    /// Stateful widgets (sliders, option groups, selection menu, key labels) for the current
    /// screen. They are updated and drawn but never clicked through HandleButton. Save handlers
    /// look them up by the key used when they were added and cast them back, so a key or type
    /// change must be made in both places.
    /// </summary>
    private Dictionary<ButtonType, IUiElement> _controls;
    /// <summary>
    /// Static text lines. Update and Draw touch them on the Credits and GraphicsNotice screens and
    /// nowhere else.
    /// </summary>
    private List<IUiElement> _textLabels;
    /// <summary>
    /// Selects which branch of Update, Draw and HandleButton runs. It is public, so outside code
    /// can read or set it; setting it directly skips the widget rebuild a Show method does.
    /// </summary>
    public MenuScreen currentScreen;
    /// <summary>
    /// Top bar; its Y and height are the anchor from which almost every screen stacks its first
    /// widget.
    /// </summary>
    private PlacedGrid _topBar;
    /// <summary>
    /// Second bar, right-aligned under the top bar; credits text and the arcade selector start
    /// below it.
    /// </summary>
    private PlacedGrid _botBar;
    private PlacedGrid _logo;
    /// <summary>
    /// Set on the first fire press on the Intro screen so the drop runs once; nothing in this class
    /// sets it back to false.
    /// </summary>
    private bool _logoDropped;
    private SpriteText _versionLabel;
    /// <summary>
    /// True once the pause menu has been shown. Options and Help then return to the pause menu on
    /// Back instead of the main menu. Only the constructor sets it to false.
    /// </summary>
    public bool inGame;
    /// <summary>
    /// Viewport-sized rectangle that CenterIn uses to position widgets; set in the constructor and
    /// in Resize.
    /// </summary>
    private Rectangle _viewportRect;
    /// <summary>
    /// Intro text box, built once in the constructor and advanced only on the IntroSlideIn screen.
    /// </summary>
    private Typewriter _introText;
    /// <summary>
    /// Credits text box, created by ShowCredits; it exists whenever currentScreen is Credits,
    /// because only ShowCredits sets that screen.
    /// </summary>
    private Typewriter _creditsText;
    /// <summary>
    /// Action chosen on the key-bindings screen; Update's BindKey branch gives it the first pressed
    /// key.
    /// </summary>
    private GameAction _actionToBind;
    /// <summary>
    /// Built by ShowArcadeSelector and used only while the screen is ArcadeMode.
    /// </summary>
    private PagedItemMenu _arcadeSelector;
    /// <summary>
    /// Built by ShowScores and used only while the screen is HiScores.
    /// </summary>
    private GameModeMenu _scoreBrowser;

    /// <summary>
    /// Builds the bars, logo and intro text from the current viewport and textures, then opens the
    /// logo screen on a first start or the main menu otherwise.
    /// </summary>
    public MenuController(bool isFirstStart) {
        // Version text is the localized label followed directly by the version constant, with no
        // separator added here.
        _versionLabel = new SpriteText(GameText.Labels[LabelText.VersionNumberString] + GameConstants.VersionNumber, LayoutUnit.Default);

        // The collections must exist before any Show call, because each one starts with
        // ClearButtons, which calls Clear on them.
        _controls = new Dictionary<ButtonType, IUiElement>();
        _labeledButtons = new Dictionary<ButtonType, HoverButton>();
        _textLabels = new List<IUiElement>();
        _viewportRect = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);

        currentScreen = MenuScreen.MainMenu;
        // Centres the top bar horizontally from the slot texture width times the bar texture
        // width. Example: viewport 800, slot width 4, bar width 50 gives X = 400 - 200/2 = 300.
        // The Y comes from PanelWidth.
        _topBar = new PlacedGrid(new Point(_viewportRect.Width / 2 - LocaleLoader.TextureCache[Renderer.TopLeftSlot].Width * Renderer.TopBarTexture.Width / 2, Renderer.PanelWidth), Renderer.TopBarTexture, Renderer.TopLeftSlot);
        // Aligns the second bar's right edge with the top bar's right edge: X = top X + top width
        // - title width × slot width. Its Y is the top bar's bottom plus PanelPadding.
        _botBar = new PlacedGrid(new Point(_topBar.Position.X + _topBar.GetWidth() - Renderer.TitleTexture.Width * LocaleLoader.TextureCache[Renderer.TopRightSlot].Width, _topBar.Position.Y + _topBar.GetHeight() + Renderer.PanelPadding), Renderer.TitleTexture, Renderer.TopRightSlot);
        // Centres the logo on both axes by the same product of slot size and texture size.
        _logo = new PlacedGrid(new Point(_viewportRect.Width / 2 - LocaleLoader.TextureCache[Renderer.MidRightSlot].Width * Renderer.LogoTexture.Width / 2, _viewportRect.Height / 2 - LocaleLoader.TextureCache[Renderer.MidRightSlot].Height * Renderer.LogoTexture.Height / 2), Renderer.LogoTexture, Renderer.MidRightSlot);
        inGame = false;

        // Intro box width is the viewport width minus slot width × 50. Example: slot width 2 on an
        // 800 viewport gives 800 - 100 = 700.
        int introWidth = LocaleLoader.TextureCache[Renderer.CenterSlot].Width * 5 * 10;
        introWidth = _viewportRect.Width - introWidth;
        // Height is slot height × 60. A slot height of 3 gives 180.
        int introHeight = LocaleLoader.TextureCache[Renderer.CenterSlot].Height * 6 * 10;
        // Continuing the example, left = 400 - 350 = 50.
        int introLeft = _viewportRect.Width / 2 - introWidth / 2;
        // Top is half the viewport height minus the full box height, so the box's bottom edge sits
        // on the vertical centre. With 600 high: 300 - 180 = 120.
        int introTop = _viewportRect.Height / 2 - introHeight;
        Rectangle introRect = new Rectangle(introLeft, introTop, introWidth, introHeight);

        _introText = new Typewriter(LocaleLoader.GetStaticTexts()[StaticText.IntroString], introRect);

        // A first start enters the Intro screen. Fire presses in Update then drop the logo, type
        // the intro text, and finally reach the main menu.
        if (isFirstStart) {
            ShowLogo();
            return;
        }
        ShowMainMenu();
    }

    /// <summary>
    /// Refreshes only the centering rectangle and reopens Options. The bars and logo keep the
    /// positions computed in the constructor.
    /// </summary>
    public void Resize() {
        _viewportRect = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);
        ShowOptions();
    }

    /// <summary>
    /// Adds no widgets. On IntroSlideIn, Update advances the logo and the typed text, and Draw
    /// draws just those two.
    /// </summary>
    public void ShowIntroText() {
        ClearButtons();
        currentScreen = MenuScreen.IntroSlideIn;
    }

    /// <summary>
    /// Adds no widgets. On Intro, Update waits for a fire press to drop the logo.
    /// </summary>
    public void ShowLogo() {
        ClearButtons();
        currentScreen = MenuScreen.Intro;
    }

    /// <summary>
    /// Stacks five buttons in a column at HudCenterX. Example: top bar Y 20, height 40, ButtonWidth
    /// 30 puts Play at Y 90. If Play's bottom is 110 and ButtonHeight 10, Stats goes at 120, and so
    /// on down the column.
    /// </summary>
    public void ShowMainMenu() {
        ClearButtons();

        // The first button sits below the top bar with ButtonWidth as the vertical gap; the rest
        // use ButtonHeight.
        _labeledButtons.Add(ButtonType.Play, new HoverButton(ButtonType.Play, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        // Each position reads the previous button's Bounds from the dictionary, so the Adds must
        // stay in this order. Reading a key not yet added throws KeyNotFoundException.
        _labeledButtons.Add(ButtonType.Stats, new HoverButton(ButtonType.Stats, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Play].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Options, new HoverButton(ButtonType.Options, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Stats].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Credits, new HoverButton(ButtonType.Credits, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Options].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Exit, new HoverButton(ButtonType.Exit, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Credits].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.MainMenu;
    }

    /// <summary>
    /// Same column layout as the main menu. HandleButton routes Scores and Back on this screen.
    /// </summary>
    public void ShowStatsMenu() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Scores, new HoverButton(ButtonType.Scores, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Milestone, new HoverButton(ButtonType.Milestone, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Scores].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Milestone].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.StatSelection;
    }

    /// <summary>
    /// Loads the score cache, builds the score browser at the top bar's Y, and puts Back below the
    /// browser's list.
    /// </summary>
    public void ShowScores() {
        ClearButtons();
        ScoreTableCache.Load();
        _scoreBrowser = new GameModeMenu(new Point(0, _topBar.Position.Y));

        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _scoreBrowser.GetListBottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        // The button is placed at HudCenterX first for its Y, then CenterIn repositions it against
        // the viewport.
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.HiScores;
    }

    /// <summary>
    /// Builds a fresh credits typewriter each time the screen opens. The box is the top bar's
    /// width, starts below the second bar, and is slot height × 36 tall; a slot height of 4 gives
    /// 144.
    /// </summary>
    public void ShowCredits() {
        ClearButtons();

        Point textPosition = new Point(_topBar.Position.X, _botBar.Position.Y + _botBar.GetHeight() + Renderer.ButtonHeight);
        Rectangle textRectangle = new Rectangle(textPosition.X, textPosition.Y, _topBar.GetWidth(), LocaleLoader.TextureCache[Renderer.MidLeftSlot].Height * 6 * 6);
        _creditsText = new Typewriter(LocaleLoader.GetStaticTexts()[StaticText.CreditsString], textRectangle);

        // Back follows the bottom of the text rectangle, not the typed text, so its place does not
        // change while the text types.
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, textRectangle.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.Credits;
    }

    /// <summary>
    /// Three text lines stacked down the screen with Back three button-heights below the last;
    /// Update and Draw show the lines because this screen is one of the two that use _textLabels.
    /// </summary>
    public void ShowGraphicsNotice() {
        ClearButtons();

        _textLabels.Add(new TextLabel(LocaleLoader.GetStaticTexts()[StaticText.ChangeGraphics1], new Point(0, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.TopRightSlot));
        // Indexes 0, 1 and 2 rely on List keeping insertion order, so each line is placed under
        // the one added just before it.
        _textLabels.Add(new TextLabel(LocaleLoader.GetStaticTexts()[StaticText.ChangeGraphics2], new Point(0, _textLabels[0].Bottom() + Renderer.ButtonHeight), Renderer.TopRightSlot));
        _textLabels.Add(new TextLabel(LocaleLoader.GetStaticTexts()[StaticText.ChangeGraphics3], new Point(0, _textLabels[1].Bottom() + Renderer.ButtonHeight), Renderer.TopRightSlot));
        foreach (IUiElement textLine in _textLabels) {
            textLine.CenterIn(_viewportRect);
        }

        // The larger gap of three button-heights sets Back apart from the text block.
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _textLabels[2].Bottom() + Renderer.ButtonHeight * 3), Renderer.MidLeftSlot));
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.GraphicsNotice;
    }

    /// <summary>
    /// Each option here sends HandleButton to a further menu or to the arcade selector.
    /// </summary>
    public void ShowPlayMenu() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Arcade, new HoverButton(ButtonType.Arcade, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Survival, new HoverButton(ButtonType.Survival, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Arcade].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Casual, new HoverButton(ButtonType.Casual, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Survival].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Casual].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.GameSelection;
    }

    /// <summary>
    /// Its buttons are handled under ChallengeMode_SelectLevel in HandleButton.
    /// </summary>
    public void ShowLevelSelect() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Static, new HoverButton(ButtonType.Static, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Random, new HoverButton(ButtonType.Random, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Static].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Leveled, new HoverButton(ButtonType.Leveled, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Random].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Leveled].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.ChallengeMode_SelectLevel;
    }

    /// <summary>
    /// Survival and casual screens use the same button keys. currentScreen alone decides which game
    /// mode HandleButton starts.
    /// </summary>
    public void ShowSurvivalMenu() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Noob, new HoverButton(ButtonType.Noob, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Normal, new HoverButton(ButtonType.Normal, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Noob].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Normal].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.ChallengeMode_SelectSurvival;
    }

    public void ShowCasualMenu() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Noob, new HoverButton(ButtonType.Noob, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Normal, new HoverButton(ButtonType.Normal, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Noob].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Normal].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.ChallengeMode_SelectCasual;
    }

    /// <summary>
    /// Reached from both the main menu and the pause menu. Back picks its target from inGame.
    /// </summary>
    public void ShowOptions() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Control, new HoverButton(ButtonType.Control, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Graphics, new HoverButton(ButtonType.Graphics, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Control].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Audio, new HoverButton(ButtonType.Audio, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Graphics].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Language, new HoverButton(ButtonType.Language, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Audio].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Language].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.Options;
    }

    /// <summary>
    /// Two sliders start at the stored volumes and are kept under the Music and Sound keys, which
    /// the Audio Save handler reads back.
    /// </summary>
    public void ShowAudioOptions() {
        ClearButtons();

        // Both sliders start at half the viewport width minus 100 and are then moved by CenterIn.
        VolumeSlider musicSlider = new VolumeSlider(ButtonType.Music, new Point(_viewportRect.Width / 2 - 100, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), SettingsFile.MusicVolume, Renderer.MidLeftSlot);
        VolumeSlider soundSlider = new VolumeSlider(ButtonType.Sound, new Point(_viewportRect.Width / 2 - 100, musicSlider.Bottom() + Renderer.ButtonHeight), SettingsFile.SoundVolume, Renderer.MidLeftSlot);

        musicSlider.CenterIn(_viewportRect);
        soundSlider.CenterIn(_viewportRect);

        _controls.Add(ButtonType.Music, musicSlider);
        _controls.Add(ButtonType.Sound, soundSlider);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, soundSlider.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        // Save and Back sit half a button-height apart here, closer than the full gap between menu
        // items.
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.Audio;
    }

    /// <summary>
    /// Builds a selection menu from every loaded locale entry, keyed by name, with the stored
    /// language code selected.
    /// </summary>
    public void ShowLanguageOptions() {
        ClearButtons();

        Dictionary<string, PixelGrid> languages = new Dictionary<string, PixelGrid>();

        // LocaleEntries is enumerated as key/value pairs, so its keys are unique and the Add below
        // cannot hit a duplicate.
        foreach (KeyValuePair<string, MenuEntry> language in LocaleLoader.LocaleEntries) {
            languages.Add(language.Key, language.Value.Widget);
        }

        SelectionMenu languageMenu = new SelectionMenu(new Point(0, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), languages, 0, Renderer.MidLeftSlot);
        languageMenu.CenterIn(_viewportRect);
        // Selection by the stored code runs after construction and centering; the Language Save
        // handler reads the chosen name back with GetSelectedName.
        languageMenu.SelectOption(SettingsFile.LanguageCode);

        _controls.Add(ButtonType.Language, languageMenu);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, languageMenu.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.Language;
    }

    /// <summary>
    /// Builds four option groups (resolution, display mode, glow, anti-aliasing) preselected from
    /// SettingsFile, plus a link to effect options and a Save/Back pair placed side by side.
    /// </summary>
    public void ShowGraphicsOptions() {
        ClearButtons();

        // The list order defines the group indexes. The switch below must give each stored
        // resolution its position in this list.
        List<ButtonType> resolutionChoice = new List<ButtonType>();
        resolutionChoice.Add(ButtonType.R800X600);
        resolutionChoice.Add(ButtonType.R1024X768);
        resolutionChoice.Add(ButtonType.R1280X720);
        resolutionChoice.Add(ButtonType.R1280X768);
        resolutionChoice.Add(ButtonType.R1280X800);
        resolutionChoice.Add(ButtonType.R1280X960);
        resolutionChoice.Add(ButtonType.R1280X1024);
        resolutionChoice.Add(ButtonType.R1360X768);
        resolutionChoice.Add(ButtonType.R1366X768);
        resolutionChoice.Add(ButtonType.R1440X900);
        resolutionChoice.Add(ButtonType.R1600X900);
        resolutionChoice.Add(ButtonType.R1600X1200);
        resolutionChoice.Add(ButtonType.R1680X1050);
        resolutionChoice.Add(ButtonType.R1920X1080);
        resolutionChoice.Add(ButtonType.R1920X1200);
        resolutionChoice.Add(ButtonType.R2560X1440);

        // Starts at 0, so a stored resolution that matches no case preselects the first entry,
        // 800×600.
        int selectedValue = 0;
        switch (SettingsFile.Resolution) {
            case ScreenResolution.R800X600:
                selectedValue = 0;
                break;
            case ScreenResolution.R1024X768:
                selectedValue = 1;
                break;
            case ScreenResolution.R1280X720:
                selectedValue = 2;
                break;
            case ScreenResolution.R1280X768:
                selectedValue = 3;
                break;
            case ScreenResolution.R1280X800:
                selectedValue = 4;
                break;
            case ScreenResolution.R1280X960:
                selectedValue = 5;
                break;
            case ScreenResolution.R1280X1024:
                selectedValue = 6;
                break;
            case ScreenResolution.R1360X768:
                selectedValue = 7;
                break;
            case ScreenResolution.R1366X768:
                selectedValue = 8;
                break;
            case ScreenResolution.R1440X900:
                selectedValue = 9;
                break;
            case ScreenResolution.R1600X900:
                selectedValue = 10;
                break;
            case ScreenResolution.R1600X1200:
                selectedValue = 11;
                break;
            case ScreenResolution.R1680X1050:
                selectedValue = 12;
                break;
            case ScreenResolution.R1920X1080:
                selectedValue = 13;
                break;
            case ScreenResolution.R1920X1200:
                selectedValue = 14;
                break;
            case ScreenResolution.R2560X1440:
                selectedValue = 15;
                break;
        }

        // The index passed here marks the preselected option; the same local is reused for the
        // next groups.
        ButtonGroup resolutionGroup = new ButtonGroup(new Point(0, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), resolutionChoice, selectedValue, Renderer.MidLeftSlot);

        // Index 1 is Windowed and 0 is Fullscreen, matching the list built just below and the Save
        // handler's mapping.
        if (SettingsFile.IsWindowed) { selectedValue = 1; }
        else { selectedValue = 0; }

        List<ButtonType> fullscreenChoice = new List<ButtonType>();
        fullscreenChoice.Add(ButtonType.Fullscreen);
        fullscreenChoice.Add(ButtonType.Windowed);
        ButtonGroup fullscreenGroup = new ButtonGroup(new Point(0, resolutionGroup.Bottom() + Renderer.ButtonHeight), fullscreenChoice, selectedValue, Renderer.MidLeftSlot);

        // Glow order is On then Off, so enabled maps to 0. The Save handler uses the same mapping.
        if (SettingsFile.GetGlowEnabled()) { selectedValue = 0; }
        else { selectedValue = 1; }

        List<ButtonType> glowChoice = new List<ButtonType>();
        glowChoice.Add(ButtonType.GlowOn);
        glowChoice.Add(ButtonType.GlowOff);
        ButtonGroup glowGroup = new ButtonGroup(new Point(0, fullscreenGroup.Bottom() + Renderer.ButtonHeight), glowChoice, selectedValue, Renderer.MidLeftSlot);

        // No default case. A stored value outside these three leaves selectedValue at the glow
        // group's index (0 or 1).
        switch (SettingsFile.AntiAliasing) {
            case AntiAliasing.Off:
                selectedValue = 0;
                break;
            case AntiAliasing.AA2:
                selectedValue = 1;
                break;
            case AntiAliasing.AA4:
                selectedValue = 2;
                break;
        }

        List<ButtonType> antiAliasingChoice = new List<ButtonType>();
        antiAliasingChoice.Add(ButtonType.AAOff);
        antiAliasingChoice.Add(ButtonType.AA2);
        antiAliasingChoice.Add(ButtonType.AA4);
        ButtonGroup antiAliasingGroup = new ButtonGroup(new Point(0, glowGroup.Bottom() + Renderer.ButtonHeight), antiAliasingChoice, selectedValue, Renderer.MidLeftSlot);

        resolutionGroup.CenterIn(_viewportRect);
        glowGroup.CenterIn(_viewportRect);
        fullscreenGroup.CenterIn(_viewportRect);
        antiAliasingGroup.CenterIn(_viewportRect);

        // These keys name whole groups; the GraphicsOptions Save handler reads them back by
        // exactly these keys.
        _controls.Add(ButtonType.Resolution, resolutionGroup);
        _controls.Add(ButtonType.Fullscreen, fullscreenGroup);
        _controls.Add(ButtonType.GlowOn, glowGroup);
        _controls.Add(ButtonType.AAOff, antiAliasingGroup);

        _labeledButtons.Add(ButtonType.GameEffects, new HoverButton(ButtonType.GameEffects, new Point(Renderer.HudCenterX, antiAliasingGroup.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.GameEffects].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        // Width of the Save/Back pair with a ButtonHeight gap. Example: Save 80, gap 10, Back 70
        // gives 160; on an 800 viewport the pair starts at 400 - 80 = 320.
        int saveBackWidth = _labeledButtons[ButtonType.Save].Width() + Renderer.ButtonHeight + _labeledButtons[ButtonType.Back].Width();
        int saveBackLeft = _viewportRect.Width / 2 - saveBackWidth / 2;

        _labeledButtons[ButtonType.GameEffects].CenterIn(_viewportRect);
        // Save keeps its Y and moves to the computed left edge. Back then starts one ButtonHeight
        // right of Save's right edge, at 410 in the example.
        _labeledButtons[ButtonType.Save].Position = new Point(saveBackLeft, _labeledButtons[ButtonType.Save].Position.Y);
        _labeledButtons[ButtonType.Back].Position = new Point(_labeledButtons[ButtonType.Save].Right() + Renderer.ButtonHeight, _labeledButtons[ButtonType.Save].Position.Y);
        // Position is assigned directly here instead of through CenterIn, so UpdateBounds follows
        // to bring each button's Bounds in line with its new place.
        _labeledButtons[ButtonType.Save].UpdateBounds();
        _labeledButtons[ButtonType.Back].UpdateBounds();

        currentScreen = MenuScreen.GraphicsOptions;
    }

    /// <summary>
    /// Three option groups for particles, background speed and colour effect, each preselected from
    /// SettingsFile and stacked under the previous one.
    /// </summary>
    public void ShowEffectsOptions() {
        ClearButtons();

        int selectedValue = 0;
        // Starts at 0, so an unmatched particle setting preselects None. Index order must match
        // particleChoice and the GameOption Save handler.
        switch (SettingsFile.ParticleDensity) {
            case ParticleAmount.None:
                selectedValue = 0;
                break;
            case ParticleAmount.Some:
                selectedValue = 1;
                break;
            case ParticleAmount.Normal:
                selectedValue = 2;
                break;
            case ParticleAmount.Lots:
                selectedValue = 3;
                break;
        }

        List<ButtonType> particleChoice = new List<ButtonType>();
        particleChoice.Add(ButtonType.NoParticles);
        particleChoice.Add(ButtonType.SomeParticles);
        particleChoice.Add(ButtonType.NormalParticles);
        particleChoice.Add(ButtonType.LotsOfParticles);
        ButtonGroup particleGroup = new ButtonGroup(new Point(0, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), particleChoice, selectedValue, Renderer.MidLeftSlot);
        particleGroup.CenterIn(_viewportRect);
        // Stored under NormalParticles; the Save handler reads this key, so the key names the
        // group, not an option.
        _controls.Add(ButtonType.NormalParticles, particleGroup);

        // No default. An unmatched background speed keeps the particle group's index, which can be
        // 3 and beyond this group's three options.
        switch (SettingsFile.BackgroundSpeed) {
            case BackgroundSpeed.Stop:
                selectedValue = 0;
                break;
            case BackgroundSpeed.Slow:
                selectedValue = 1;
                break;
            case BackgroundSpeed.Fast:
                selectedValue = 2;
                break;
        }

        List<ButtonType> backgroundChoice = new List<ButtonType>();
        backgroundChoice.Add(ButtonType.BackgroundStop);
        backgroundChoice.Add(ButtonType.BackgroundSlow);
        backgroundChoice.Add(ButtonType.BackgroundFast);
        ButtonGroup backgroundGroup = new ButtonGroup(new Point(0, particleGroup.Bottom() + Renderer.ButtonHeight), backgroundChoice, selectedValue, Renderer.MidLeftSlot);
        backgroundGroup.CenterIn(_viewportRect);
        _controls.Add(ButtonType.BackgroundStop, backgroundGroup);

        // An unmatched colour mode likewise keeps the background group's index.
        switch (SettingsFile.ColorEffect) {
            case ColorMode.StaticColor:
                selectedValue = 0;
                break;
            case ColorMode.ColorShift:
                selectedValue = 1;
                break;
        }

        List<ButtonType> colorChoice = new List<ButtonType>();
        colorChoice.Add(ButtonType.ColorShiftOff);
        colorChoice.Add(ButtonType.ColorShiftOn);
        ButtonGroup colorGroup = new ButtonGroup(new Point(0, backgroundGroup.Bottom() + Renderer.ButtonHeight), colorChoice, selectedValue, Renderer.MidLeftSlot);
        colorGroup.CenterIn(_viewportRect);
        // ColorShiftOn is the lookup key for the whole colour group.
        _controls.Add(ButtonType.ColorShiftOn, colorGroup);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, colorGroup.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.GameOption;
    }

    /// <summary>
    /// Sensitivity slider plus three two-way groups (button flip, X invert, Y invert), all
    /// preselected from SettingsFile.
    /// </summary>
    public void ShowMouseSettings() {
        ClearButtons();

        VolumeSlider sensitivitySlider = new VolumeSlider(ButtonType.Sensitivity, new Point(_viewportRect.Width / 2 - 100, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), SettingsFile.MouseSensitivity, Renderer.MidLeftSlot);
        sensitivitySlider.CenterIn(_viewportRect);

        List<ButtonType> flipChoice = new List<ButtonType>();
        flipChoice.Add(ButtonType.NormalButtons);
        flipChoice.Add(ButtonType.FlipButtons);
        // Index 1 means the flipped or inverted option in each pair, matching the MouseOption Save
        // handler's case 1 → true.
        int selected = 0;
        if (SettingsFile.FlipMouseButtons) { selected = 1; }
        else { selected = 0; }

        ButtonGroup flipGroup = new ButtonGroup(new Point(0, sensitivitySlider.Bottom() + Renderer.ButtonHeight), flipChoice, selected, Renderer.MidLeftSlot);
        flipGroup.CenterIn(_viewportRect);

        List<ButtonType> invertXChoice = new List<ButtonType>();
        invertXChoice.Add(ButtonType.NormalX);
        invertXChoice.Add(ButtonType.InvertX);
        selected = 0;
        if (SettingsFile.InvertX) { selected = 1; }
        else { selected = 0; }

        ButtonGroup invertXGroup = new ButtonGroup(new Point(0, flipGroup.Bottom() + Renderer.ButtonHeight), invertXChoice, selected, Renderer.MidLeftSlot);
        invertXGroup.CenterIn(_viewportRect);

        List<ButtonType> invertYChoice = new List<ButtonType>();
        invertYChoice.Add(ButtonType.NormalY);
        invertYChoice.Add(ButtonType.InvertY);
        selected = 0;
        if (SettingsFile.InvertY) { selected = 1; }
        else { selected = 0; }

        ButtonGroup invertYGroup = new ButtonGroup(new Point(0, invertXGroup.Bottom() + Renderer.ButtonHeight), invertYChoice, selected, Renderer.MidLeftSlot);
        invertYGroup.CenterIn(_viewportRect);

        // Each of the control keys below is read back by the MouseOption Save handler.
        _controls.Add(ButtonType.Sensitivity, sensitivitySlider);
        _controls.Add(ButtonType.FlipButtons, flipGroup);
        _controls.Add(ButtonType.InvertX, invertXGroup);
        _controls.Add(ButtonType.InvertY, invertYGroup);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, invertYGroup.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.MouseOption;
    }

    /// <summary>
    /// Sensitivity slider and a Bindings button leading to the key-bindings screen; Save stores
    /// only the slider.
    /// </summary>
    public void ShowKeyboardSettings() {
        ClearButtons();

        VolumeSlider sensitivitySlider = new VolumeSlider(ButtonType.Sensitivity, new Point(_viewportRect.Width / 2 - 100, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), SettingsFile.KeyboardSensitivity, Renderer.MidLeftSlot);
        sensitivitySlider.CenterIn(_viewportRect);

        // Bindings is placed at X 0 and centred afterwards; its Y feeds Save's position.
        _labeledButtons.Add(ButtonType.Bindings, new HoverButton(ButtonType.Bindings, new Point(0, sensitivitySlider.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _controls.Add(ButtonType.Sensitivity, sensitivitySlider);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Bindings].Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Bindings].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.KeyboardOption;
    }

    /// <summary>
    /// Sensitivity slider and a stick-flip pair. Index 1 means flipped, as in the ControllerOption
    /// Save handler.
    /// </summary>
    public void ShowControllerSettings() {
        ClearButtons();

        VolumeSlider sensitivitySlider = new VolumeSlider(ButtonType.Sensitivity, new Point(_viewportRect.Width / 2 - 100, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), SettingsFile.PadSensitivity, Renderer.MidLeftSlot);
        sensitivitySlider.CenterIn(_viewportRect);

        List<ButtonType> flipChoice = new List<ButtonType>();
        flipChoice.Add(ButtonType.NormalSticks);
        flipChoice.Add(ButtonType.FlipSticks);
        int selected = 0;
        if (SettingsFile.FlipSticks) { selected = 1; }
        else { selected = 0; }

        ButtonGroup flipGroup = new ButtonGroup(new Point(0, sensitivitySlider.Bottom() + Renderer.ButtonHeight), flipChoice, selected, Renderer.MidLeftSlot);
        flipGroup.CenterIn(_viewportRect);

        _controls.Add(ButtonType.Sensitivity, sensitivitySlider);
        _controls.Add(ButtonType.FlipSticks, flipGroup);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, flipGroup.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.ControllerOption;
    }

    /// <summary>
    /// Sub-menu for mouse, keyboard and controller settings. Every button is centred after
    /// stacking, so the initial X values matter only until CenterIn.
    /// </summary>
    public void ShowControlSettings() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Mouse, new HoverButton(ButtonType.Mouse, new Point(0, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Keyboard, new HoverButton(ButtonType.Keyboard, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Mouse].Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Controller, new HoverButton(ButtonType.Controller, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Keyboard].Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Controller].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Mouse].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Keyboard].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Controller].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.Control;
    }

    /// <summary>
    /// Two columns of action buttons with a key label beside each. Clicking an action opens key
    /// capture for it through HandleButton.
    /// </summary>
    public void ShowKeyBindings() {
        ClearButtons();

        // Splits the viewport into fifths. Example: width 1000 puts left names at 200, left keys
        // at 400, right names at 600 and right keys at 800.
        int columnWidth = Renderer.Device.Viewport.Width / 5;
        int leftNameX = columnWidth;
        int leftKeyX = columnWidth + leftNameX;
        int rightNameX = columnWidth + leftKeyX;
        int rightKeyX = columnWidth + rightNameX;

        // Each row's Y comes from the name button above it, and the key label takes the same Y, so
        // name and key stay on one line.
        HoverButton moveLeftButton = new HoverButton(ButtonType.MoveLeft, new Point(leftNameX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.IconSlot);
        LabelButton moveLeftKey = new LabelButton(GameAction.MoveLeft, new Point(leftKeyX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.IconSlot);
        HoverButton moveRightButton = new HoverButton(ButtonType.MoveRight, new Point(leftNameX, moveLeftButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton moveRightKey = new LabelButton(GameAction.MoveRight, new Point(leftKeyX, moveLeftButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        HoverButton moveUpButton = new HoverButton(ButtonType.MoveUp, new Point(leftNameX, moveRightButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton moveUpKey = new LabelButton(GameAction.MoveUp, new Point(leftKeyX, moveRightButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        HoverButton moveDownButton = new HoverButton(ButtonType.MoveDown, new Point(leftNameX, moveUpButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton moveDownKey = new LabelButton(GameAction.MoveDown, new Point(leftKeyX, moveUpButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        HoverButton fireButton = new HoverButton(ButtonType.Fire, new Point(leftNameX, moveDownButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton fireKey = new LabelButton(GameAction.Fire, new Point(leftKeyX, moveDownButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);

        // The right column restarts at the top bar, beside the left column's first row.
        HoverButton moveForwardButton = new HoverButton(ButtonType.MoveForward, new Point(rightNameX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.IconSlot);
        LabelButton moveForwardKey = new LabelButton(GameAction.MoveForward, new Point(rightKeyX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.IconSlot);
        HoverButton moveBackwardButton = new HoverButton(ButtonType.MoveBackward, new Point(rightNameX, moveForwardButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton moveBackwardKey = new LabelButton(GameAction.MoveBackward, new Point(rightKeyX, moveForwardButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        HoverButton pushButton = new HoverButton(ButtonType.Push, new Point(rightNameX, moveBackwardButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton pushKey = new LabelButton(GameAction.Push, new Point(rightKeyX, moveBackwardButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        HoverButton popButton = new HoverButton(ButtonType.Pop, new Point(rightNameX, pushButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton popKey = new LabelButton(GameAction.Pop, new Point(rightKeyX, pushButton.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);

        // Save and Back go under the right column, not centred, since the right column has one row
        // fewer.
        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(rightNameX, popButton.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(rightNameX, _labeledButtons[ButtonType.Save].Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        // Name buttons go into _labeledButtons so their clicks reach HandleButton's CustomKeys
        // branch.
        _labeledButtons.Add(ButtonType.MoveLeft, moveLeftButton);
        _labeledButtons.Add(ButtonType.MoveRight, moveRightButton);
        _labeledButtons.Add(ButtonType.MoveUp, moveUpButton);
        _labeledButtons.Add(ButtonType.MoveDown, moveDownButton);
        _labeledButtons.Add(ButtonType.MoveForward, moveForwardButton);
        _labeledButtons.Add(ButtonType.MoveBackward, moveBackwardButton);
        _labeledButtons.Add(ButtonType.Fire, fireButton);
        _labeledButtons.Add(ButtonType.Push, pushButton);
        _labeledButtons.Add(ButtonType.Pop, popButton);

        // Key labels share the ButtonType keys of their name buttons. That is allowed because the
        // two dictionaries are separate; the labels are updated and drawn but not sent to
        // HandleButton.
        _controls.Add(ButtonType.MoveLeft, moveLeftKey);
        _controls.Add(ButtonType.MoveRight, moveRightKey);
        _controls.Add(ButtonType.MoveUp, moveUpKey);
        _controls.Add(ButtonType.MoveDown, moveDownKey);
        _controls.Add(ButtonType.MoveForward, moveForwardKey);
        _controls.Add(ButtonType.MoveBackward, moveBackwardKey);
        _controls.Add(ButtonType.Fire, fireKey);
        _controls.Add(ButtonType.Push, pushKey);
        _controls.Add(ButtonType.Pop, popKey);

        currentScreen = MenuScreen.CustomKeys;
    }

    /// <summary>
    /// Enters the key-capture screen for one action. While the screen is BindKey, Update gives that
    /// action the first pressed key; Back leaves without binding.
    /// </summary>
    public void BeginBinding(GameAction action) {
        ClearButtons();

        _actionToBind = action;
        LabelButton bindKeyLabel = new LabelButton(ButtonType.BindKey, new Point(0, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot);
        bindKeyLabel.CenterIn(_viewportRect);

        // Back sits three button-heights below the prompt label.
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(0, bindKeyLabel.Bottom() + Renderer.ButtonHeight * 3), Renderer.MidLeftSlot));
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);
        _controls.Add(ButtonType.BindKey, bindKeyLabel);

        currentScreen = MenuScreen.BindKey;
    }

    /// <summary>
    /// Opens the in-game pause menu and sets inGame, so Options later returns here on Back.
    /// </summary>
    public void ShowPauseMenu() {
        // When the stashed session is a tutorial, the title reset replaces the pause menu and
        // nothing is cleared or built here.
        if (SessionManager.IsStashed && SessionManager.StashedCamera.State == GameMode.Tutorial) {
            SceneManager.ResetToTitle();
            return;
        }

        ClearButtons();
        inGame = true;

        _labeledButtons.Add(ButtonType.Resume, new HoverButton(ButtonType.Resume, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Options, new HoverButton(ButtonType.Options, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Resume].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.TopMenu, new HoverButton(ButtonType.TopMenu, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Options].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Exit, new HoverButton(ButtonType.Exit, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.TopMenu].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.InGameMenu;
    }

    /// <summary>
    /// Builds a paged item selector centred horizontally below the second bar, with Back under it.
    /// Update handles its paging and item clicks.
    /// </summary>
    public void ShowArcadeSelector(int page) {
        ClearButtons();

        // Width is slot width × 60 + 40. Example: slot width 3 gives 220; on an 800 viewport the
        // selector starts at 400 - 110 = 290.
        int selectorWidth = LocaleLoader.TextureCache[Renderer.MidLeftSlot].Width * 15 * 4 + 40;
        int selectorX = Renderer.Device.Viewport.Width / 2 - selectorWidth / 2;
        int selectorY = _botBar.Position.Y + _botBar.GetHeight() + Renderer.ButtonHeight;
        _arcadeSelector = new PagedItemMenu(new Point(selectorX, selectorY));

        // Back aligns with the selector's left edge, 10 pixels below its bottom, and is not
        // centred.
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(selectorX, _arcadeSelector.GetBottom() + 10), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.ArcadeMode;
    }

    /// <summary>
    /// Every rebuild must start here. Dictionary.Add throws on a duplicate key, and Back, Save and
    /// others are added on many screens.
    /// </summary>
    public void ClearButtons() {
        _controls.Clear();
        _labeledButtons.Clear();
        _textLabels.Clear();
    }

    /// <summary>
    /// Two-level dispatch: first on currentScreen, then on the clicked button. Buttons not listed
    /// for a screen do nothing. Save branches cast controls by the keys their Show method used and
    /// map group indexes in the same order the options were listed.
    /// </summary>
    public void HandleButton(ButtonType button) {
        switch (currentScreen) {
            // Pause menu actions. Resume restores the stashed session before popping the pause
            // menu.
            case MenuScreen.InGameMenu:
                switch (button) {
                    case ButtonType.Resume:
                        SessionManager.RestoreSession();
                        SceneManager.PopPauseMenu();
                        break;
                    case ButtonType.TopMenu:
                        SceneManager.ResetToTitle();
                        break;
                    case ButtonType.Options:
                        ShowOptions();
                        break;
                    case ButtonType.Exit:
                        SceneManager.RequestExit();
                        break;
                }
                break;
            // Main menu. Credits goes to SceneManager.ShowCredits, not to this class's
            // ShowCredits.
            case MenuScreen.MainMenu:
                switch (button) {
                    case ButtonType.Play:
                        ShowPlayMenu();
                        break;
                    case ButtonType.Stats:
                        ShowStatsMenu();
                        break;
                    case ButtonType.Options:
                        ShowOptions();
                        break;
                    case ButtonType.Credits:
                        SceneManager.ShowCredits();
                        break;
                    case ButtonType.Exit:
                        SceneManager.RequestExit();
                        break;
                }
                break;
            case MenuScreen.Credits:
                if (button == ButtonType.Back) {
                    ShowMainMenu();
                }
                break;
            case MenuScreen.GameSelection:
                switch (button) {
                    case ButtonType.Survival:
                        ShowSurvivalMenu();
                        break;
                    case ButtonType.Casual:
                        ShowCasualMenu();
                        break;
                    // The arcade catalog is reset before the selector opens on page 0.
                    case ButtonType.Arcade:
                        SessionManager.ResetCatalog();
                        ShowArcadeSelector(0);
                        break;
                    case ButtonType.Tutorial:
                        SceneManager.StartLevel(GameMode2.Tutorial);
                        break;
                    case ButtonType.Back:
                        ShowMainMenu();
                        break;
                }
                break;
            case MenuScreen.StatSelection:
                switch (button) {
                    case ButtonType.Scores:
                        ShowScores();
                        break;
                    case ButtonType.Back:
                        ShowMainMenu();
                        break;
                }
                break;
            case MenuScreen.HiScores:
                if (button == ButtonType.Back) {
                    ShowMainMenu();
                }
                break;
            case MenuScreen.Milestones:
                if (button == ButtonType.Back) {
                    ShowMainMenu();
                }
                break;
            // Back from the arcade selector returns to the play menu, not the main menu.
            case MenuScreen.ArcadeMode:
                if (button == ButtonType.Back) {
                    ShowPlayMenu();
                }
                break;
            // Leveled and Random start a level directly; Static opens the survival difficulty
            // menu.
            case MenuScreen.ChallengeMode_SelectLevel:
                switch (button) {
                    case ButtonType.Leveled:
                        SceneManager.StartLevel(GameMode2.Leveled);
                        break;
                    case ButtonType.Static:
                        ShowSurvivalMenu();
                        break;
                    case ButtonType.Random:
                        SceneManager.StartLevel(GameMode2.Random);
                        break;
                    case ButtonType.Back:
                        ShowPlayMenu();
                        break;
                }
                break;
            case MenuScreen.Options:
                switch (button) {
                    case ButtonType.Back:
                        // inGame decides whether Options returns to the pause menu or to the main
                        // menu.
                        if (inGame) {
                            ShowPauseMenu();
                        }
                        else {
                            ShowMainMenu();
                        }
                        break;
                    case ButtonType.Control:
                        ShowControlSettings();
                        break;
                    case ButtonType.Graphics:
                        ShowGraphicsOptions();
                        break;
                    case ButtonType.Audio:
                        ShowAudioOptions();
                        break;
                    case ButtonType.Language:
                        ShowLanguageOptions();
                        break;
                }
                break;
            // Save reads the selected language name from the menu stored under the Language key
            // and persists it before reopening Options.
            case MenuScreen.Language:
                switch (button) {
                    case ButtonType.Save:
                        SelectionMenu languageMenu = (SelectionMenu)_controls[ButtonType.Language];
                        SettingsFile.LanguageCode = languageMenu.GetSelectedName();
                        SettingsFile.Save();
                        ShowOptions();
                        break;
                    case ButtonType.Back:
                        ShowOptions();
                        break;
                }
                break;
            // MouseOption Save: slider fraction becomes sensitivity; each group's index 0/1
            // becomes false/true. An index outside 0–1 leaves that setting unchanged.
            case MenuScreen.MouseOption:
                switch (button) {
                    case ButtonType.Save:
                        VolumeSlider slider = (VolumeSlider)_controls[ButtonType.Sensitivity];
                        SettingsFile.MouseSensitivity = slider.GetFraction();
                        ButtonGroup choice = (ButtonGroup)_controls[ButtonType.FlipButtons];
                        int flipValue = choice.SelectedIndex;
                        switch (flipValue) {
                            case 0:
                                SettingsFile.FlipMouseButtons = false;
                                break;
                            case 1:
                                SettingsFile.FlipMouseButtons = true;
                                break;
                        }
                        choice = (ButtonGroup)_controls[ButtonType.InvertX];
                        int invertXValue = choice.SelectedIndex;
                        switch (invertXValue) {
                            case 0:
                                SettingsFile.InvertX = false;
                                break;
                            case 1:
                                SettingsFile.InvertX = true;
                                break;
                        }
                        choice = (ButtonGroup)_controls[ButtonType.InvertY];
                        int invertYValue = choice.SelectedIndex;
                        switch (invertYValue) {
                            case 0:
                                SettingsFile.InvertY = false;
                                break;
                            case 1:
                                SettingsFile.InvertY = true;
                                break;
                        }
                        // Saves to disk, then has the camera reapply input settings so the new
                        // values take effect before returning to the control menu.
                        SettingsFile.Save();
                        Renderer.Camera.ApplyInputSettings();
                        ShowControlSettings();
                        break;
                    case ButtonType.Back:
                        ShowControlSettings();
                        break;
                }
                break;
            // Same pattern as the mouse screen with one slider and one stick-flip group.
            case MenuScreen.ControllerOption:
                switch (button) {
                    case ButtonType.Save:
                        VolumeSlider slider = (VolumeSlider)_controls[ButtonType.Sensitivity];
                        SettingsFile.PadSensitivity = slider.GetFraction();
                        ButtonGroup choice = (ButtonGroup)_controls[ButtonType.FlipSticks];
                        int flipValue = choice.SelectedIndex;
                        switch (flipValue) {
                            case 0:
                                SettingsFile.FlipSticks = false;
                                break;
                            case 1:
                                SettingsFile.FlipSticks = true;
                                break;
                        }
                        SettingsFile.Save();
                        Renderer.Camera.ApplyInputSettings();
                        ShowControlSettings();
                        break;
                    case ButtonType.Back:
                        ShowControlSettings();
                        break;
                }
                break;
            // Keyboard screen. Save stores only the sensitivity slider; Bindings opens the binding
            // editor.
            case MenuScreen.KeyboardOption:
                switch (button) {
                    case ButtonType.Save:
                        VolumeSlider slider = (VolumeSlider)_controls[ButtonType.Sensitivity];
                        SettingsFile.KeyboardSensitivity = slider.GetFraction();
                        SettingsFile.Save();
                        Renderer.Camera.ApplyInputSettings();
                        ShowControlSettings();
                        break;
                    case ButtonType.Bindings:
                        ShowKeyBindings();
                        break;
                    case ButtonType.Back:
                        ShowControlSettings();
                        break;
                }
                break;
            case MenuScreen.Control:
                switch (button) {
                    case ButtonType.Back:
                        ShowOptions();
                        break;
                    case ButtonType.Keyboard:
                        ShowKeyboardSettings();
                        break;
                    case ButtonType.Mouse:
                        ShowMouseSettings();
                        break;
                    case ButtonType.Controller:
                        ShowControllerSettings();
                        break;
                }
                break;
            // Each action button opens key capture for the matching GameAction.
            case MenuScreen.CustomKeys:
                switch (button) {
                    case ButtonType.MoveForward:
                        BeginBinding(GameAction.MoveForward);
                        break;
                    case ButtonType.MoveBackward:
                        BeginBinding(GameAction.MoveBackward);
                        break;
                    case ButtonType.MoveLeft:
                        BeginBinding(GameAction.MoveLeft);
                        break;
                    case ButtonType.MoveRight:
                        BeginBinding(GameAction.MoveRight);
                        break;
                    case ButtonType.MoveUp:
                        BeginBinding(GameAction.MoveUp);
                        break;
                    case ButtonType.MoveDown:
                        BeginBinding(GameAction.MoveDown);
                        break;
                    case ButtonType.Fire:
                        BeginBinding(GameAction.Fire);
                        break;
                    case ButtonType.Push:
                        BeginBinding(GameAction.Push);
                        break;
                    case ButtonType.Pop:
                        BeginBinding(GameAction.Pop);
                        break;
                    // Save writes the bindings; Back calls LoadBindings, so keys set with
                    // SetKeyBinding on this visit are replaced by what LoadBindings reads.
                    case ButtonType.Save:
                        InputBindings.SaveBindings();
                        ShowControlSettings();
                        break;
                    case ButtonType.Back:
                        InputBindings.LoadBindings();
                        ShowKeyboardSettings();
                        break;
                }
                break;
            // Leaving key capture with Back returns to the bindings list without calling
            // SetKeyBinding.
            case MenuScreen.BindKey:
                if (button == ButtonType.Back) {
                    ShowKeyBindings();
                }
                break;
            // Audio Save treats a fraction below 0.1 as off. Example: 0.05 stops the song and
            // stores 0; 0.1 stores 0.1 and calls PlaySong(true).
            case MenuScreen.Audio:
                switch (button) {
                    case ButtonType.Back:
                        ShowOptions();
                        break;
                    case ButtonType.Save:
                        VolumeSlider slider = (VolumeSlider)_controls[ButtonType.Music];
                        if (slider.GetFraction() < 0.1f) {
                            AudioPlayer.PlaySong(false);
                            AudioPlayer.StopSong();
                            SettingsFile.MusicVolume = 0.0f;
                        }
                        else {
                            SettingsFile.MusicVolume = slider.GetFraction();
                            AudioPlayer.PlaySong(true);
                        }
                        // Sound uses the same 0.1 cut-off but makes no audio calls here.
                        slider = (VolumeSlider)_controls[ButtonType.Sound];
                        if (slider.GetFraction() < 0.1f) {
                            SettingsFile.SoundVolume = 0.0f;
                        }
                        else {
                            SettingsFile.SoundVolume = slider.GetFraction();
                        }
                        SettingsFile.Save();
                        ShowOptions();
                        break;
                }
                break;
            // Effects screen. Both Back and Save return to the graphics options screen.
            case MenuScreen.GameOption:
                switch (button) {
                    case ButtonType.Back:
                        ShowGraphicsOptions();
                        break;
                    case ButtonType.Save:
                        // Index-to-enum mapping mirrors particleChoice order; an index with no
                        // case leaves the setting as it was.
                        ButtonGroup choice = (ButtonGroup)_controls[ButtonType.NormalParticles];
                        int particleIndex = choice.SelectedIndex;
                        switch (particleIndex) {
                            case 0:
                                SettingsFile.ParticleDensity = ParticleAmount.None;
                                break;
                            case 1:
                                SettingsFile.ParticleDensity = ParticleAmount.Some;
                                break;
                            case 2:
                                SettingsFile.ParticleDensity = ParticleAmount.Normal;
                                break;
                            case 3:
                                SettingsFile.ParticleDensity = ParticleAmount.Lots;
                                break;
                        }
                        choice = (ButtonGroup)_controls[ButtonType.BackgroundStop];
                        int backgroundIndex = choice.SelectedIndex;
                        switch (backgroundIndex) {
                            case 0:
                                SettingsFile.BackgroundSpeed = BackgroundSpeed.Stop;
                                break;
                            case 1:
                                SettingsFile.BackgroundSpeed = BackgroundSpeed.Slow;
                                break;
                            case 2:
                                SettingsFile.BackgroundSpeed = BackgroundSpeed.Fast;
                                break;
                        }
                        choice = (ButtonGroup)_controls[ButtonType.ColorShiftOn];
                        int colorIndex = choice.SelectedIndex;
                        switch (colorIndex) {
                            case 0:
                                SettingsFile.ColorEffect = ColorMode.StaticColor;
                                break;
                            case 1:
                                SettingsFile.ColorEffect = ColorMode.ColorShift;
                                break;
                        }
                        SettingsFile.Save();
                        ShowGraphicsOptions();
                        break;
                }
                break;
            // Graphics screen. Save persists all four groups and then shows the notice screen
            // instead of returning to Options.
            case MenuScreen.GraphicsOptions:
                switch (button) {
                    case ButtonType.GameEffects:
                        ShowEffectsOptions();
                        break;
                    case ButtonType.Back:
                        ShowOptions();
                        break;
                    case ButtonType.Save:
                        ButtonGroup choice = (ButtonGroup)_controls[ButtonType.Resolution];

                        // Resolution is read by selected ButtonType rather than by index, so
                        // reordering resolutionChoice would not change this mapping, only the
                        // preselection switch in ShowGraphicsOptions.
                        switch (choice.SelectedButton()) {
                            case ButtonType.R800X600:
                                SettingsFile.Resolution = ScreenResolution.R800X600;
                                break;
                            case ButtonType.R1024X768:
                                SettingsFile.Resolution = ScreenResolution.R1024X768;
                                break;
                            case ButtonType.R1280X720:
                                SettingsFile.Resolution = ScreenResolution.R1280X720;
                                break;
                            case ButtonType.R1280X768:
                                SettingsFile.Resolution = ScreenResolution.R1280X768;
                                break;
                            case ButtonType.R1280X800:
                                SettingsFile.Resolution = ScreenResolution.R1280X800;
                                break;
                            case ButtonType.R1280X960:
                                SettingsFile.Resolution = ScreenResolution.R1280X960;
                                break;
                            case ButtonType.R1280X1024:
                                SettingsFile.Resolution = ScreenResolution.R1280X1024;
                                break;
                            case ButtonType.R1360X768:
                                SettingsFile.Resolution = ScreenResolution.R1360X768;
                                break;
                            case ButtonType.R1366X768:
                                SettingsFile.Resolution = ScreenResolution.R1366X768;
                                break;
                            case ButtonType.R1440X900:
                                SettingsFile.Resolution = ScreenResolution.R1440X900;
                                break;
                            case ButtonType.R1600X900:
                                SettingsFile.Resolution = ScreenResolution.R1600X900;
                                break;
                            case ButtonType.R1600X1200:
                                SettingsFile.Resolution = ScreenResolution.R1600X1200;
                                break;
                            case ButtonType.R1680X1050:
                                SettingsFile.Resolution = ScreenResolution.R1680X1050;
                                break;
                            case ButtonType.R1920X1080:
                                SettingsFile.Resolution = ScreenResolution.R1920X1080;
                                break;
                            case ButtonType.R1920X1200:
                                SettingsFile.Resolution = ScreenResolution.R1920X1200;
                                break;
                            case ButtonType.R2560X1440:
                                SettingsFile.Resolution = ScreenResolution.R2560X1440;
                                break;
                        }

                        choice = (ButtonGroup)_controls[ButtonType.GlowOn];

                        // Index 0 is GlowOn in glowChoice, so it enables glow.
                        switch (choice.SelectedIndex) {
                            case 0:
                                SettingsFile.SetGlowEnabled(true);
                                break;
                            case 1:
                                SettingsFile.SetGlowEnabled(false);
                                break;
                        }

                        choice = (ButtonGroup)_controls[ButtonType.Fullscreen];

                        // Index 0 is Fullscreen, so IsWindowed becomes false.
                        switch (choice.SelectedIndex) {
                            case 0:
                                SettingsFile.IsWindowed = false;
                                break;
                            case 1:
                                SettingsFile.IsWindowed = true;
                                break;
                        }

                        choice = (ButtonGroup)_controls[ButtonType.AAOff];

                        switch (choice.SelectedIndex) {
                            case 0:
                                SettingsFile.AntiAliasing = AntiAliasing.Off;
                                break;
                            case 1:
                                SettingsFile.AntiAliasing = AntiAliasing.AA2;
                                break;
                            case 2:
                                SettingsFile.AntiAliasing = AntiAliasing.AA4;
                                break;
                        }

                        // Settings are saved here; no display or render change is made in this
                        // class.
                        SettingsFile.Save();

                        ShowGraphicsNotice();
                        break;
                }
                break;
            case MenuScreen.GraphicsNotice:
                if (button == ButtonType.Back) {
                    ShowOptions();
                }
                break;
            // Survival difficulty. Back from here returns to the main menu rather than the play
            // menu.
            case MenuScreen.ChallengeMode_SelectSurvival:
                switch (button) {
                    case ButtonType.Noob:
                        SceneManager.StartLevel(GameMode2.SurvivalNoob);
                        break;
                    case ButtonType.Normal:
                        SceneManager.StartLevel(GameMode2.SurvivalNormal);
                        break;
                    case ButtonType.Hard:
                        SceneManager.StartLevel(GameMode2.SurvivalHard);
                        break;
                    case ButtonType.Leet:
                        SceneManager.StartLevel(GameMode2.SurvivalHardCore);
                        break;
                    case ButtonType.Back:
                        ShowMainMenu();
                        break;
                }
                break;
            // Casual difficulty, mapped to the casual game modes with the same button keys as
            // survival.
            case MenuScreen.ChallengeMode_SelectCasual:
                switch (button) {
                    case ButtonType.Noob:
                        SceneManager.StartLevel(GameMode2.CasualNoob);
                        break;
                    case ButtonType.Normal:
                        SceneManager.StartLevel(GameMode2.CasualNormal);
                        break;
                    case ButtonType.Hard:
                        SceneManager.StartLevel(GameMode2.CasualHard);
                        break;
                    case ButtonType.Leet:
                        SceneManager.StartLevel(GameMode2.CasualHardCore);
                        break;
                    case ButtonType.Back:
                        ShowMainMenu();
                        break;
                }
                break;
            // Help Back follows inGame, like Options.
            case MenuScreen.Help:
                if (button == ButtonType.Back) {
                    if (inGame) {
                        ShowPauseMenu();
                    }
                    else {
                        ShowMainMenu();
                    }
                }
                break;
            // Play starts the hardcore survival mode; Back returns to the survival menu.
            case MenuScreen.HardCoreConfirm:
                switch (button) {
                    case ButtonType.Play:
                        SceneManager.StartLevel(GameMode2.SurvivalHardCore);
                        break;
                    case ButtonType.Back:
                        ShowSurvivalMenu();
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Per-frame step. Screen-specific branches run first, then every widget is updated, and the
    /// single click found is dispatched last. HandleButton rebuilds the dictionaries, and changing
    /// a Dictionary while it is being enumerated would throw.
    /// </summary>
    public void Update(GameTime gameTime, InputState input) {
        // Bars and version label animate on every screen except None and the two intro screens.
        if (currentScreen != MenuScreen.None && currentScreen != MenuScreen.Intro && currentScreen != MenuScreen.IntroSlideIn) { _versionLabel.Update(); _topBar.Update(); _botBar.Update(); }
        // Credits text types over time; a fire press jumps to the end of the text.
        if (currentScreen == MenuScreen.Credits) {
            _creditsText.UpdateTyping(gameTime);
            if (input.IsFireRequested()) {
                _creditsText.SkipToEnd();
            }
        }
        if (currentScreen == MenuScreen.HiScores) {
            _scoreBrowser.ProcessInput(input);
        }
        if (currentScreen == MenuScreen.ArcadeMode) {
            _arcadeSelector.Update(gameTime, input);
            // A page change moves one page back or forward from the current one. An item click
            // starts an arcade level from its save and returns at once, so no menu buttons run
            // this frame.
            if (_arcadeSelector.HasClick()) {
                if (_arcadeSelector.PrevClicked) {
                    _arcadeSelector.ShowPage(_arcadeSelector.GetCurrentPage() - 1);
                }
                if (_arcadeSelector.NextClicked) {
                    _arcadeSelector.ShowPage(_arcadeSelector.GetCurrentPage() + 1);
                }
                if (_arcadeSelector.ItemClicked) {
                    SceneManager.StartLevelFromSave(GameMode2.Arcade, _arcadeSelector.ClickedItemId);
                    return;
                }
            }
        }
        // Only these two screens use the text line list.
        if (currentScreen == MenuScreen.Credits || currentScreen == MenuScreen.GraphicsNotice) {
            foreach (IUiElement textLine in _textLabels) {
                textLine.Update(input);
            }
        }
        // When several keys are down, the first one in the array is bound. ShowKeyBindings then
        // switches back to the list.
        if (currentScreen == MenuScreen.BindKey) {
            Keys[] keys = input.GetPressedKeys();
            if (keys.Length > 0) {
                InputBindings.SetKeyBinding(_actionToBind, keys[0]);
                ShowKeyBindings();
            }
        }
        // The intro-text branch comes before the logo branch. The press that drops the logo and
        // switches to IntroSlideIn is then not seen here again in the same frame, so it cannot
        // also skip the text.
        if (currentScreen == MenuScreen.IntroSlideIn) {
            _logo.Update();
            _introText.UpdateTyping(gameTime);

            // The first fire press completes the typing; a press after the text is complete opens
            // the main menu.
            if (input.IsFireRequested()) {
                if (_introText.IsComplete) {
                    ShowMainMenu();
                }
                else {
                    _introText.SkipToEnd();
                }
            }
        }
        // The first fire press drops the logo and moves to the intro text; _logoDropped blocks a
        // second drop.
        if (currentScreen == MenuScreen.Intro) {
            _logo.Update();
            if (input.IsFireRequested() && !_logoDropped) {
                _logo.Drop();
                _logoDropped = true;
                ShowIntroText();
            }
        }
        // Checked after the intro branches and followed by return, so the press that leaves None
        // only opens the logo screen.
        if (currentScreen == MenuScreen.None && input.IsFireRequested()) {
            ShowLogo();
            return;
        }

        // Null means no click. If several buttons report a click in one frame, the one enumerated
        // last wins.
        ButtonType clickedButton = ButtonType.Null;
        foreach (KeyValuePair<ButtonType, HoverButton> button in _labeledButtons) {
            button.Value.Update(input);
            if (button.Value.CheckClicked()) {
                clickedButton = button.Key;
            }
        }
        // Controls are updated for hover, drag and selection state but never produce a
        // HandleButton call.
        foreach (KeyValuePair<ButtonType, IUiElement> button in _controls) {
            button.Value.Update(input);
        }
        if (clickedButton != ButtonType.Null) {
            HandleButton(clickedButton);
        }
    }

    /// <summary>
    /// Draws the screen-specific content first, then the shared chrome and widgets. The intro
    /// screens return early, so no bars, version label or buttons appear there.
    /// </summary>
    public void Draw() {
        // Credits text is drawn through LayoutLines on the typewriter.
        if (currentScreen == MenuScreen.Credits) {
            _creditsText.LayoutLines();
        }
        if (currentScreen == MenuScreen.HiScores) {
            _scoreBrowser.Draw();
        }
        if (currentScreen == MenuScreen.ArcadeMode) {
            _arcadeSelector.Draw();
        }
        if (currentScreen == MenuScreen.Intro) {
            _logo.DrawShaded();
            return;
        }
        if (currentScreen == MenuScreen.IntroSlideIn) {
            _logo.DrawShaded();
            _introText.LayoutLines();
            return;
        }
        // Version label sits 10 pixels from the left and 20 above the bottom edge on every screen
        // except None.
        if (currentScreen != MenuScreen.None) {
            _versionLabel.DrawShaded(new Point(10, Renderer.Device.Viewport.Height - 20));
            // The score screen draws without the two bars.
            if (currentScreen != MenuScreen.HiScores) {
                _topBar.DrawShaded();
                _botBar.DrawShaded();
            }
            if (currentScreen == MenuScreen.Credits || currentScreen == MenuScreen.GraphicsNotice) {
                foreach (IUiElement textLine in _textLabels) {
                    textLine.Draw();
                }
            }
            // Buttons are drawn before controls, so controls appear on top where they overlap.
            foreach (KeyValuePair<ButtonType, HoverButton> button in _labeledButtons) {
                button.Value.Draw();
            }
            foreach (KeyValuePair<ButtonType, IUiElement> button in _controls) {
                button.Value.Draw();
            }
        }
    }

    public void ReserveFrame() {
    }
}
