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

public sealed class MenuController {
    private Dictionary<ButtonType, HoverButton> _labeledButtons;
    private Dictionary<ButtonType, IUiElement> _toggledButtons;
    private List<IUiElement> _textButtons;
    public MenuScreen currentScreen;
    private PlacedGrid _topBar;
    private PlacedGrid _botBar;
    private PlacedGrid _bgTopBarUI;
    private bool _nonStartMenu;
    private SpriteText _versionLabel;
    public bool inGame;
    private Rectangle _viewportRect;
    private Typewriter _introText;
    private Typewriter _newsUpdateTextUI;
    private GameAction _buttonBinding;
    private PagedItemMenu _arcadeSelector;
    private GameModeMenu _ui_Credits;

    public MenuController(bool inGameMenu) {
        _versionLabel = new SpriteText(GameText.Labels[LabelText.VersionNumberString] + GameConstants.VersionNumber, LayoutUnit.Default);

        _toggledButtons = new Dictionary<ButtonType, IUiElement>();
        _labeledButtons = new Dictionary<ButtonType, HoverButton>();
        _textButtons = new List<IUiElement>();
        _viewportRect = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);

        currentScreen = MenuScreen.MainMenu;
        _topBar = new PlacedGrid(new Point(_viewportRect.Width / 2 - LocaleLoader.TextureCache[Renderer.TopLeftSlot].Width * Renderer.TopBarTexture.Width / 2, Renderer.PanelWidth), Renderer.TopBarTexture, Renderer.TopLeftSlot);
        _botBar = new PlacedGrid(new Point(_topBar.Position.X + _topBar.GetWidth() - Renderer.TitleTexture.Width * LocaleLoader.TextureCache[Renderer.TopRightSlot].Width, _topBar.Position.Y + _topBar.GetHeight() + Renderer.PanelPadding), Renderer.TitleTexture, Renderer.TopRightSlot);
        _bgTopBarUI = new PlacedGrid(new Point(_viewportRect.Width / 2 - LocaleLoader.TextureCache[Renderer.MidRightSlot].Width * Renderer.LogoTexture.Width / 2, _viewportRect.Height / 2 - LocaleLoader.TextureCache[Renderer.MidRightSlot].Height * Renderer.LogoTexture.Height / 2), Renderer.LogoTexture, Renderer.MidRightSlot);
        inGame = false;

        int modWidth = LocaleLoader.TextureCache[Renderer.CenterSlot].Width * 5 * 10;
        modWidth = _viewportRect.Width - modWidth;
        int modHeight = LocaleLoader.TextureCache[Renderer.CenterSlot].Height * 6 * 10;
        int modPosX = _viewportRect.Width / 2 - modWidth / 2;
        int modPosY = _viewportRect.Height / 2 - modHeight;
        Rectangle newsRect = new Rectangle(modPosX, modPosY, modWidth, modHeight);

        _introText = new Typewriter(LocaleLoader.GetStaticTexts()[StaticText.IntroString], newsRect);

        if (inGameMenu) {
            ShowLogo();
            return;
        }
        ShowMainMenu();
    }

    public void Resize() {
        _viewportRect = new Rectangle(0, 0, Renderer.Device.Viewport.Width, Renderer.Device.Viewport.Height);
        ShowOptions();
    }

    public void ShowLogoFadeIn() {
        ClearButtons();
        currentScreen = MenuScreen.Intro;
    }

    public void ShowLogoFadeOut() {
        ClearButtons();
        currentScreen = MenuScreen.IntroSlideIn;
    }

    public void ShowLogo() {
        ClearButtons();
        currentScreen = MenuScreen.Intro;
    }

    public void ShowMainMenu() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Play, new HoverButton(ButtonType.Play, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Stats, new HoverButton(ButtonType.Stats, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Play].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Options, new HoverButton(ButtonType.Options, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Stats].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Credits, new HoverButton(ButtonType.Credits, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Options].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Exit, new HoverButton(ButtonType.Exit, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Credits].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.MainMenu;
    }

    public void ShowStatsMenu() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Scores, new HoverButton(ButtonType.Scores, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Milestone, new HoverButton(ButtonType.Milestone, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Scores].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Milestone].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.StatSelection;
    }

    public void ShowScores() {
        ClearButtons();
        ScoreTableCache.ClearCache();
        _ui_Credits = new GameModeMenu(new Point(0, _topBar.Position.Y));

        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _ui_Credits.GetListBottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.HiScores;
    }

    public void ShowCredits() {
        ClearButtons();

        Point textPosition = new Point(_topBar.Position.X, _botBar.Position.Y + _botBar.GetHeight() + Renderer.ButtonHeight);
        Rectangle textRectangle = new Rectangle(textPosition.X, textPosition.Y, _topBar.GetWidth(), LocaleLoader.TextureCache[Renderer.MidLeftSlot].Height * 6 * 6);
        _newsUpdateTextUI = new Typewriter(LocaleLoader.GetStaticTexts()[StaticText.CreditsString], textRectangle);

        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, textRectangle.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.Credits;
    }

    public void ShowGraphicsMenu() {
        ClearButtons();

        _textButtons.Add(new TextLabel(LocaleLoader.GetStaticTexts()[StaticText.ChangeGraphics1], new Point(0, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.TopRightSlot));
        _textButtons.Add(new TextLabel(LocaleLoader.GetStaticTexts()[StaticText.ChangeGraphics2], new Point(0, _textButtons[0].Bottom() + Renderer.ButtonHeight), Renderer.TopRightSlot));
        _textButtons.Add(new TextLabel(LocaleLoader.GetStaticTexts()[StaticText.ChangeGraphics3], new Point(0, _textButtons[1].Bottom() + Renderer.ButtonHeight), Renderer.TopRightSlot));
        foreach (IUiElement textLine in _textButtons) {
            textLine.CenterIn(_viewportRect);
        }

        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _textButtons[2].Bottom() + Renderer.ButtonHeight * 3), Renderer.MidLeftSlot));
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.GraphicsNotice;
    }

    public void ShowPlayMenu() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Arcade, new HoverButton(ButtonType.Arcade, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Survival, new HoverButton(ButtonType.Survival, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Arcade].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Casual, new HoverButton(ButtonType.Casual, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Survival].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Casual].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.GameSelection;
    }

    public void ShowLevelSelect() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Static, new HoverButton(ButtonType.Static, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Random, new HoverButton(ButtonType.Random, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Static].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Leveled, new HoverButton(ButtonType.Leveled, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Random].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Leveled].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.ChallengeMode_SelectLevel;
    }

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

    public void ShowOptions() {
        ClearButtons();

        _labeledButtons.Add(ButtonType.Control, new HoverButton(ButtonType.Control, new Point(Renderer.HudCenterX, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Graphics, new HoverButton(ButtonType.Graphics, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Control].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Audio, new HoverButton(ButtonType.Audio, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Graphics].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Language, new HoverButton(ButtonType.Language, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Audio].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Language].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.Options;
    }

    public void ShowAudioOptions() {
        ClearButtons();

        VolumeSlider UI_Music = new VolumeSlider(ButtonType.Music, new Point(_viewportRect.Width / 2 - 100, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), SettingsFile.MusicVolume, Renderer.MidLeftSlot);
        VolumeSlider UI_Sound = new VolumeSlider(ButtonType.Sound, new Point(_viewportRect.Width / 2 - 100, UI_Music.Bottom() + Renderer.ButtonHeight), SettingsFile.SoundVolume, Renderer.MidLeftSlot);

        UI_Music.CenterIn(_viewportRect);
        UI_Sound.CenterIn(_viewportRect);

        _toggledButtons.Add(ButtonType.Music, UI_Music);
        _toggledButtons.Add(ButtonType.Sound, UI_Sound);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, UI_Sound.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.Audio;
    }

    public void ShowLanguageOptions() {
        ClearButtons();

        Dictionary<string, PixelGrid> languages = new Dictionary<string, PixelGrid>();

        foreach (KeyValuePair<string, MenuEntry> settingValue in LocaleLoader.LocaleEntries) {
            languages.Add(settingValue.Key, settingValue.Value.Widget);
        }

        SelectionMenu _UI_Language = new SelectionMenu(new Point(0, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), languages, 0, Renderer.MidLeftSlot);
        _UI_Language.CenterIn(_viewportRect);
        _UI_Language.SelectOption(SettingsFile.LanguageCode);

        _toggledButtons.Add(ButtonType.Language, _UI_Language);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, _UI_Language.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.Language;
    }

    public void ShowGraphicsOptions() {
        ClearButtons();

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

        ButtonGroup UI_Resolution = new ButtonGroup(new Point(0, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), resolutionChoice, selectedValue, Renderer.MidLeftSlot);

        if (SettingsFile.IsWindowed) { selectedValue = 1; }
        else { selectedValue = 0; }

        List<ButtonType> fullscreenChoice = new List<ButtonType>();
        fullscreenChoice.Add(ButtonType.Fullscreen);
        fullscreenChoice.Add(ButtonType.Windowed);
        ButtonGroup UI_Fullscreen = new ButtonGroup(new Point(0, UI_Resolution.Bottom() + Renderer.ButtonHeight), fullscreenChoice, selectedValue, Renderer.MidLeftSlot);

        if (SettingsFile.GetMusicEnabled()) { selectedValue = 0; }
        else { selectedValue = 1; }

        List<ButtonType> glowChoice = new List<ButtonType>();
        glowChoice.Add(ButtonType.GlowOn);
        glowChoice.Add(ButtonType.GlowOff);
        ButtonGroup UI_Glow = new ButtonGroup(new Point(0, UI_Fullscreen.Bottom() + Renderer.ButtonHeight), glowChoice, selectedValue, Renderer.MidLeftSlot);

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
        ButtonGroup UI_AntiAliasing = new ButtonGroup(new Point(0, UI_Glow.Bottom() + Renderer.ButtonHeight), antiAliasingChoice, selectedValue, Renderer.MidLeftSlot);

        UI_Resolution.CenterIn(_viewportRect);
        UI_Glow.CenterIn(_viewportRect);
        UI_Fullscreen.CenterIn(_viewportRect);
        UI_AntiAliasing.CenterIn(_viewportRect);

        _toggledButtons.Add(ButtonType.Resolution, UI_Resolution);
        _toggledButtons.Add(ButtonType.Fullscreen, UI_Fullscreen);
        _toggledButtons.Add(ButtonType.GlowOn, UI_Glow);
        _toggledButtons.Add(ButtonType.AAOff, UI_AntiAliasing);

        _labeledButtons.Add(ButtonType.GameEffects, new HoverButton(ButtonType.GameEffects, new Point(Renderer.HudCenterX, UI_AntiAliasing.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.GameEffects].Bounds.Bottom + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        int labelerWidth = _labeledButtons[ButtonType.Save].Width() + Renderer.ButtonHeight + _labeledButtons[ButtonType.Back].Width();
        int labelerStart = _viewportRect.Width / 2 - labelerWidth / 2;

        _labeledButtons[ButtonType.GameEffects].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Save].Position = new Point(labelerStart, _labeledButtons[ButtonType.Save].Position.Y);
        _labeledButtons[ButtonType.Back].Position = new Point(_labeledButtons[ButtonType.Save].Right() + Renderer.ButtonHeight, _labeledButtons[ButtonType.Save].Position.Y);
        _labeledButtons[ButtonType.Save].UpdateBounds();
        _labeledButtons[ButtonType.Back].UpdateBounds();

        currentScreen = MenuScreen.GraphicsOptions;
    }

    public void ShowEffectsOptions() {
        ClearButtons();

        int selectedValue = 0;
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
        ButtonGroup UI_Particles = new ButtonGroup(new Point(0, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), particleChoice, selectedValue, Renderer.MidLeftSlot);
        UI_Particles.CenterIn(_viewportRect);
        _toggledButtons.Add(ButtonType.NormalParticles, UI_Particles);

        switch (SettingsFile.TransitionSpeed) {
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
        ButtonGroup UI_Background = new ButtonGroup(new Point(0, UI_Particles.Bottom() + Renderer.ButtonHeight), backgroundChoice, selectedValue, Renderer.MidLeftSlot);
        UI_Background.CenterIn(_viewportRect);
        _toggledButtons.Add(ButtonType.BackgroundStop, UI_Background);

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
        ButtonGroup UI_ColorShift = new ButtonGroup(new Point(0, UI_Background.Bottom() + Renderer.ButtonHeight), colorChoice, selectedValue, Renderer.MidLeftSlot);
        UI_ColorShift.CenterIn(_viewportRect);
        _toggledButtons.Add(ButtonType.ColorShiftOn, UI_ColorShift);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, UI_ColorShift.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.GameOption;
    }

    public void ShowMouseSettings() {
        ClearButtons();

        VolumeSlider UI_Sensitivity = new VolumeSlider(ButtonType.Sensitivity, new Point(_viewportRect.Width / 2 - 100, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), SettingsFile.AmbientVolume, Renderer.MidLeftSlot);
        UI_Sensitivity.CenterIn(_viewportRect);

        List<ButtonType> shootChoice = new List<ButtonType>();
        shootChoice.Add(ButtonType.NormalButtons);
        shootChoice.Add(ButtonType.FlipButtons);
        int shootValue = 0;
        if (SettingsFile.ShowSubtitles) { shootValue = 1; }
        else { shootValue = 0; }

        ButtonGroup UI_Shoot = new ButtonGroup(new Point(0, UI_Sensitivity.Bottom() + Renderer.ButtonHeight), shootChoice, shootValue, Renderer.MidLeftSlot);
        UI_Shoot.CenterIn(_viewportRect);

        List<ButtonType> invertXChoice = new List<ButtonType>();
        invertXChoice.Add(ButtonType.NormalX);
        invertXChoice.Add(ButtonType.InvertX);
        shootValue = 0;
        if (SettingsFile.ShowFps) { shootValue = 1; }
        else { shootValue = 0; }

        ButtonGroup UI_Invert_X = new ButtonGroup(new Point(0, UI_Shoot.Bottom() + Renderer.ButtonHeight), invertXChoice, shootValue, Renderer.MidLeftSlot);
        UI_Invert_X.CenterIn(_viewportRect);

        List<ButtonType> invertYChoice = new List<ButtonType>();
        invertYChoice.Add(ButtonType.NormalY);
        invertYChoice.Add(ButtonType.InvertY);
        shootValue = 0;
        if (SettingsFile.AutoSave) { shootValue = 1; }
        else { shootValue = 0; }

        ButtonGroup UI_Invert_Y = new ButtonGroup(new Point(0, UI_Invert_X.Bottom() + Renderer.ButtonHeight), invertYChoice, shootValue, Renderer.MidLeftSlot);
        UI_Invert_Y.CenterIn(_viewportRect);

        _toggledButtons.Add(ButtonType.Sensitivity, UI_Sensitivity);
        _toggledButtons.Add(ButtonType.FlipButtons, UI_Shoot);
        _toggledButtons.Add(ButtonType.InvertX, UI_Invert_X);
        _toggledButtons.Add(ButtonType.InvertY, UI_Invert_Y);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, UI_Invert_Y.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.MouseOption;
    }

    public void ShowKeyboardSettings() {
        ClearButtons();

        VolumeSlider UI_Sensitivity = new VolumeSlider(ButtonType.Sensitivity, new Point(_viewportRect.Width / 2 - 100, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), SettingsFile.VoiceVolume, Renderer.MidLeftSlot);
        UI_Sensitivity.CenterIn(_viewportRect);

        _labeledButtons.Add(ButtonType.Bindings, new HoverButton(ButtonType.Bindings, new Point(0, UI_Sensitivity.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _toggledButtons.Add(ButtonType.Sensitivity, UI_Sensitivity);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Bindings].Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Bindings].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.KeyboardOption;
    }

    public void ShowControllerSettings() {
        ClearButtons();

        VolumeSlider UI_Sensitivity = new VolumeSlider(ButtonType.Sensitivity, new Point(_viewportRect.Width / 2 - 100, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), SettingsFile.UiVolume, Renderer.MidLeftSlot);
        UI_Sensitivity.CenterIn(_viewportRect);

        List<ButtonType> shootChoice = new List<ButtonType>();
        shootChoice.Add(ButtonType.NormalSticks);
        shootChoice.Add(ButtonType.FlipSticks);
        int shootValue = 0;
        if (SettingsFile.ShowTooltips) { shootValue = 1; }
        else { shootValue = 0; }

        ButtonGroup UI_Shoot = new ButtonGroup(new Point(0, UI_Sensitivity.Bottom() + Renderer.ButtonHeight), shootChoice, shootValue, Renderer.MidLeftSlot);
        UI_Shoot.CenterIn(_viewportRect);

        _toggledButtons.Add(ButtonType.Sensitivity, UI_Sensitivity);
        _toggledButtons.Add(ButtonType.FlipSticks, UI_Shoot);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(Renderer.HudCenterX, UI_Shoot.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(Renderer.HudCenterX, _labeledButtons[ButtonType.Save].Bounds.Bottom + Renderer.ButtonHeight / 2), Renderer.MidLeftSlot));

        _labeledButtons[ButtonType.Save].CenterIn(_viewportRect);
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);

        currentScreen = MenuScreen.ControllerOption;
    }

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

    public void ShowKeyBindings() {
        ClearButtons();

        int halfWidth = Renderer.Device.Viewport.Width / 5;
        int bind_ButtonPosition = halfWidth;
        int bind_ButtonTextPosition = halfWidth + bind_ButtonPosition;
        int bind_RadioPosition = halfWidth + bind_ButtonTextPosition;
        int bind_RadioTextPosition = halfWidth + bind_RadioPosition;

        HoverButton BTN_MoveLeft = new HoverButton(ButtonType.MoveLeft, new Point(bind_ButtonPosition, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.IconSlot);
        LabelButton KEY_MoveLeft = new LabelButton(GameAction.MoveLeft, new Point(bind_ButtonTextPosition, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.IconSlot);
        HoverButton BTN_MoveRight = new HoverButton(ButtonType.MoveRight, new Point(bind_ButtonPosition, BTN_MoveLeft.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton KEY_MoveRight = new LabelButton(GameAction.MoveRight, new Point(bind_ButtonTextPosition, BTN_MoveLeft.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        HoverButton BTN_MoveUp = new HoverButton(ButtonType.MoveUp, new Point(bind_ButtonPosition, BTN_MoveRight.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton KEY_MoveUp = new LabelButton(GameAction.MoveUp, new Point(bind_ButtonTextPosition, BTN_MoveRight.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        HoverButton BTN_MoveDown = new HoverButton(ButtonType.MoveDown, new Point(bind_ButtonPosition, BTN_MoveUp.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton KEY_MoveDown = new LabelButton(GameAction.MoveDown, new Point(bind_ButtonTextPosition, BTN_MoveUp.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        HoverButton BTN_Fire = new HoverButton(ButtonType.Fire, new Point(bind_ButtonPosition, BTN_MoveDown.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton KEY_Fire = new LabelButton(GameAction.Fire, new Point(bind_ButtonTextPosition, BTN_MoveDown.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);

        HoverButton BTN_MoveForward = new HoverButton(ButtonType.MoveForward, new Point(bind_RadioPosition, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.IconSlot);
        LabelButton KEY_MoveForward = new LabelButton(GameAction.MoveForward, new Point(bind_RadioTextPosition, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.IconSlot);
        HoverButton BTN_MoveBackward = new HoverButton(ButtonType.MoveBackward, new Point(bind_RadioPosition, BTN_MoveForward.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton KEY_MoveBackward = new LabelButton(GameAction.MoveBackward, new Point(bind_RadioTextPosition, BTN_MoveForward.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        HoverButton BTN_Push = new HoverButton(ButtonType.Push, new Point(bind_RadioPosition, BTN_MoveBackward.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton KEY_Push = new LabelButton(GameAction.Push, new Point(bind_RadioTextPosition, BTN_MoveBackward.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        HoverButton BTN_Pop = new HoverButton(ButtonType.Pop, new Point(bind_RadioPosition, BTN_Push.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);
        LabelButton KEY_Pop = new LabelButton(GameAction.Pop, new Point(bind_RadioTextPosition, BTN_Push.Bottom() + Renderer.ButtonHeight), Renderer.IconSlot);

        _labeledButtons.Add(ButtonType.Save, new HoverButton(ButtonType.Save, new Point(bind_RadioPosition, BTN_Pop.Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));
        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(bind_RadioPosition, _labeledButtons[ButtonType.Save].Bottom() + Renderer.ButtonHeight), Renderer.MidLeftSlot));

        _labeledButtons.Add(ButtonType.MoveLeft, BTN_MoveLeft);
        _labeledButtons.Add(ButtonType.MoveRight, BTN_MoveRight);
        _labeledButtons.Add(ButtonType.MoveUp, BTN_MoveUp);
        _labeledButtons.Add(ButtonType.MoveDown, BTN_MoveDown);
        _labeledButtons.Add(ButtonType.MoveForward, BTN_MoveForward);
        _labeledButtons.Add(ButtonType.MoveBackward, BTN_MoveBackward);
        _labeledButtons.Add(ButtonType.Fire, BTN_Fire);
        _labeledButtons.Add(ButtonType.Push, BTN_Push);
        _labeledButtons.Add(ButtonType.Pop, BTN_Pop);

        _toggledButtons.Add(ButtonType.MoveLeft, KEY_MoveLeft);
        _toggledButtons.Add(ButtonType.MoveRight, KEY_MoveRight);
        _toggledButtons.Add(ButtonType.MoveUp, KEY_MoveUp);
        _toggledButtons.Add(ButtonType.MoveDown, KEY_MoveDown);
        _toggledButtons.Add(ButtonType.MoveForward, KEY_MoveForward);
        _toggledButtons.Add(ButtonType.MoveBackward, KEY_MoveBackward);
        _toggledButtons.Add(ButtonType.Fire, KEY_Fire);
        _toggledButtons.Add(ButtonType.Push, KEY_Push);
        _toggledButtons.Add(ButtonType.Pop, KEY_Pop);

        currentScreen = MenuScreen.CustomKeys;
    }

    public void BeginBinding(GameAction buttonBind) {
        ClearButtons();

        _buttonBinding = buttonBind;
        LabelButton KEY_Binder = new LabelButton(ButtonType.BindKey, new Point(0, _topBar.Position.Y + _topBar.GetHeight() + Renderer.ButtonWidth), Renderer.MidLeftSlot);
        KEY_Binder.CenterIn(_viewportRect);

        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(0, KEY_Binder.Bottom() + Renderer.ButtonHeight * 3), Renderer.MidLeftSlot));
        _labeledButtons[ButtonType.Back].CenterIn(_viewportRect);
        _toggledButtons.Add(ButtonType.BindKey, KEY_Binder);

        currentScreen = MenuScreen.BindKey;
    }

    public void ShowPauseMenu() {
        if (SessionManager.IsStashed && SessionManager.SavedStateMachine.State == GameMode.Tutorial) {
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

    public void ShowArcadeSelector(int page) {
        ClearButtons();

        int selectorWidth = LocaleLoader.TextureCache[Renderer.MidLeftSlot].Width * 15 * 4 + 40;
        int selectorX = Renderer.Device.Viewport.Width / 2 - selectorWidth / 2;
        int selectorY = _botBar.Position.Y + _botBar.GetHeight() + Renderer.ButtonHeight;
        _arcadeSelector = new PagedItemMenu(new Point(selectorX, selectorY));

        _labeledButtons.Add(ButtonType.Back, new HoverButton(ButtonType.Back, new Point(selectorX, _arcadeSelector.GetBottom() + 10), Renderer.MidLeftSlot));

        currentScreen = MenuScreen.ArcadeMode;
    }

    public void ClearButtons() {
        _toggledButtons.Clear();
        _labeledButtons.Clear();
        _textButtons.Clear();
    }

    public void HandleButton(ButtonType button) {
        switch (currentScreen) {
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
            case MenuScreen.ArcadeMode:
                if (button == ButtonType.Back) {
                    ShowPlayMenu();
                }
                break;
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
            case MenuScreen.Language:
                switch (button) {
                    case ButtonType.Save:
                        SelectionMenu UI_Language = (SelectionMenu)_toggledButtons[ButtonType.Language];
                        SettingsFile.LanguageCode = UI_Language.GetSelectedName();
                        SettingsFile.Save();
                        ShowOptions();
                        break;
                    case ButtonType.Back:
                        ShowOptions();
                        break;
                }
                break;
            case MenuScreen.MouseOption:
                switch (button) {
                    case ButtonType.Save:
                        VolumeSlider UI_Magnitude = (VolumeSlider)_toggledButtons[ButtonType.Sensitivity];
                        SettingsFile.AmbientVolume = UI_Magnitude.GetFraction();
                        ButtonGroup UI_Switch = (ButtonGroup)_toggledButtons[ButtonType.FlipButtons];
                        int shootValue = UI_Switch.SelectedIndex;
                        switch (shootValue) {
                            case 0:
                                SettingsFile.ShowSubtitles = false;
                                break;
                            case 1:
                                SettingsFile.ShowSubtitles = true;
                                break;
                        }
                        UI_Switch = (ButtonGroup)_toggledButtons[ButtonType.InvertX];
                        int invertXValue = UI_Switch.SelectedIndex;
                        switch (invertXValue) {
                            case 0:
                                SettingsFile.ShowFps = false;
                                break;
                            case 1:
                                SettingsFile.ShowFps = true;
                                break;
                        }
                        UI_Switch = (ButtonGroup)_toggledButtons[ButtonType.InvertY];
                        int invertYValue = UI_Switch.SelectedIndex;
                        switch (invertYValue) {
                            case 0:
                                SettingsFile.AutoSave = false;
                                break;
                            case 1:
                                SettingsFile.AutoSave = true;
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
            case MenuScreen.ControllerOption:
                switch (button) {
                    case ButtonType.Save:
                        VolumeSlider UI_Magnitude = (VolumeSlider)_toggledButtons[ButtonType.Sensitivity];
                        SettingsFile.UiVolume = UI_Magnitude.GetFraction();
                        ButtonGroup UI_Switch = (ButtonGroup)_toggledButtons[ButtonType.FlipSticks];
                        int shootValue = UI_Switch.SelectedIndex;
                        switch (shootValue) {
                            case 0:
                                SettingsFile.ShowTooltips = false;
                                break;
                            case 1:
                                SettingsFile.ShowTooltips = true;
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
            case MenuScreen.KeyboardOption:
                switch (button) {
                    case ButtonType.Save:
                        VolumeSlider UI_Magnitude = (VolumeSlider)_toggledButtons[ButtonType.Sensitivity];
                        SettingsFile.VoiceVolume = UI_Magnitude.GetFraction();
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
            case MenuScreen.BindKey:
                if (button == ButtonType.Back) {
                    ShowKeyBindings();
                }
                break;
            case MenuScreen.Audio:
                switch (button) {
                    case ButtonType.Back:
                        ShowOptions();
                        break;
                    case ButtonType.Save:
                        VolumeSlider UI_Magnitude = (VolumeSlider)_toggledButtons[ButtonType.Music];
                        if (UI_Magnitude.GetFraction() < 0.1f) {
                            AudioPlayer.PlaySong(false);
                            AudioPlayer.StopSong();
                            SettingsFile.MusicVolume = 0.0f;
                        }
                        else {
                            SettingsFile.MusicVolume = UI_Magnitude.GetFraction();
                            AudioPlayer.PlaySong(true);
                        }
                        UI_Magnitude = (VolumeSlider)_toggledButtons[ButtonType.Sound];
                        if (UI_Magnitude.GetFraction() < 0.1f) {
                            SettingsFile.SoundVolume = 0.0f;
                        }
                        else {
                            SettingsFile.SoundVolume = UI_Magnitude.GetFraction();
                        }
                        SettingsFile.Save();
                        ShowOptions();
                        break;
                }
                break;
            case MenuScreen.GameOption:
                switch (button) {
                    case ButtonType.Back:
                        ShowGraphicsOptions();
                        break;
                    case ButtonType.Save:
                        ButtonGroup UI_Radio = (ButtonGroup)_toggledButtons[ButtonType.NormalParticles];
                        int particleZero = UI_Radio.SelectedIndex;
                        switch (particleZero) {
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
                        UI_Radio = (ButtonGroup)_toggledButtons[ButtonType.BackgroundStop];
                        int starFieldStop = UI_Radio.SelectedIndex;
                        switch (starFieldStop) {
                            case 0:
                                SettingsFile.TransitionSpeed = BackgroundSpeed.Stop;
                                break;
                            case 1:
                                SettingsFile.TransitionSpeed = BackgroundSpeed.Slow;
                                break;
                            case 2:
                                SettingsFile.TransitionSpeed = BackgroundSpeed.Fast;
                                break;
                        }
                        UI_Radio = (ButtonGroup)_toggledButtons[ButtonType.ColorShiftOn];
                        int backGroundColor = UI_Radio.SelectedIndex;
                        switch (backGroundColor) {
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
            case MenuScreen.GraphicsOptions:
                switch (button) {
                    case ButtonType.GameEffects:
                        ShowEffectsOptions();
                        break;
                    case ButtonType.Back:
                        ShowOptions();
                        break;
                    case ButtonType.Save:
                        ButtonGroup UIHex = (ButtonGroup)_toggledButtons[ButtonType.Resolution];

                        switch (UIHex.SelectedButton()) {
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

                        UIHex = (ButtonGroup)_toggledButtons[ButtonType.GlowOn];

                        switch (UIHex.SelectedIndex) {
                            case 0:
                                SettingsFile.SetMusicEnabled(true);
                                break;
                            case 1:
                                SettingsFile.SetMusicEnabled(false);
                                break;
                        }

                        UIHex = (ButtonGroup)_toggledButtons[ButtonType.Fullscreen];

                        switch (UIHex.SelectedIndex) {
                            case 0:
                                SettingsFile.IsWindowed = false;
                                break;
                            case 1:
                                SettingsFile.IsWindowed = true;
                                break;
                        }

                        UIHex = (ButtonGroup)_toggledButtons[ButtonType.AAOff];

                        switch (UIHex.SelectedIndex) {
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

                        SettingsFile.Save();

                        ShowGraphicsMenu();
                        break;
                }
                break;
            case MenuScreen.GraphicsNotice:
                if (button == ButtonType.Back) {
                    ShowOptions();
                }
                break;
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

    public void Update(GameTime gameTime, InputState inputStates) {
        if (currentScreen != MenuScreen.None && currentScreen != MenuScreen.Intro && currentScreen != MenuScreen.IntroSlideIn) { _versionLabel.Update(); _topBar.Update(); _botBar.Update(); }
        if (currentScreen == MenuScreen.Credits) {
            _newsUpdateTextUI.UpdateTyping(gameTime);
            if (inputStates.IsFireRequested()) {
                _newsUpdateTextUI.SkipToEnd();
            }
        }
        if (currentScreen == MenuScreen.HiScores) {
            _ui_Credits.ProcessInput(inputStates);
        }
        if (currentScreen == MenuScreen.ArcadeMode) {
            _arcadeSelector.Update(gameTime, inputStates);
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
        if (currentScreen == MenuScreen.Credits || currentScreen == MenuScreen.GraphicsNotice) {
            foreach (IUiElement textLine in _textButtons) {
                textLine.Update(inputStates);
            }
        }
        if (currentScreen == MenuScreen.BindKey) {
            Keys[] _keyBuffer = inputStates.GetPressedKeys();
            if (_keyBuffer.Length > 0) {
                InputBindings.SetKeyBinding(_buttonBinding, _keyBuffer[0]);
                ShowKeyBindings();
            }
        }
        if (currentScreen == MenuScreen.IntroSlideIn) {
            _bgTopBarUI.Update();
            _introText.UpdateTyping(gameTime);

            if (inputStates.IsFireRequested()) {
                if (_introText.IsComplete) {
                    ShowMainMenu();
                }
                else {
                    _introText.SkipToEnd();
                }
            }
        }
        if (currentScreen == MenuScreen.Intro) {
            _bgTopBarUI.Update();
            if (inputStates.IsFireRequested() && !_nonStartMenu) {
                _bgTopBarUI.Drop();
                _nonStartMenu = true;
                ShowLogoFadeOut();
            }
        }
        if (currentScreen == MenuScreen.None && inputStates.IsFireRequested()) {
            ShowLogo();
            return;
        }

        ButtonType clickedButton = ButtonType.Null;
        foreach (KeyValuePair<ButtonType, HoverButton> button in _labeledButtons) {
            button.Value.Update(inputStates);
            if (button.Value.CheckClicked()) {
                clickedButton = button.Key;
            }
        }
        foreach (KeyValuePair<ButtonType, IUiElement> button in _toggledButtons) {
            button.Value.Update(inputStates);
        }
        if (clickedButton != ButtonType.Null) {
            HandleButton(clickedButton);
        }
    }

    public void Draw() {
        if (currentScreen == MenuScreen.Credits) {
            _newsUpdateTextUI.LayoutLines();
        }
        if (currentScreen == MenuScreen.HiScores) {
            _ui_Credits.PositionScoreLines();
        }
        if (currentScreen == MenuScreen.ArcadeMode) {
            _arcadeSelector.Draw();
        }
        if (currentScreen == MenuScreen.Intro) {
            _bgTopBarUI.DrawShaded();
            return;
        }
        if (currentScreen == MenuScreen.IntroSlideIn) {
            _bgTopBarUI.DrawShaded();
            _introText.LayoutLines();
            return;
        }
        if (currentScreen != MenuScreen.None) {
            _versionLabel.DrawShaded(new Point(10, Renderer.Device.Viewport.Height - 20));
            if (currentScreen != MenuScreen.HiScores) {
                _topBar.DrawShaded();
                _botBar.DrawShaded();
            }
            if (currentScreen == MenuScreen.Credits || currentScreen == MenuScreen.GraphicsNotice) {
                foreach (IUiElement textLine in _textButtons) {
                    textLine.Draw();
                }
            }
            foreach (KeyValuePair<ButtonType, HoverButton> button in _labeledButtons) {
                button.Value.Draw();
            }
            foreach (KeyValuePair<ButtonType, IUiElement> button in _toggledButtons) {
                button.Value.Draw();
            }
        }
    }

    public void ReserveFrame() {
    }
}
