/*
 * Works the title screen's MenuController on the shared game: settings and key bindings saved from
 * the menus must load back, locale texts and fonts must be complete and round-trip through the
 * language folder, and real X clicks must move between screens. Private fields are read by
 * reflection to find button bounds for those clicks. Tests that change saved settings put the
 * defaults back and save again, so later tests start from the same files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Voxterium.GameSettings;
using Voxterium.Input;
using Voxterium.UI.UIComponents;
using Xunit;

[Collection("Game")]
public class MenuTests
{
	private readonly GameFixture fixture;

	public MenuTests(GameFixture fixture)
	{
		this.fixture = fixture;
	}

	private static MenuController TitleMenu()
	{
		// Each call resets to a new title screen, so a test starts from the main menu.
		SceneManager.ResetToTitle();
		return ((TitleScreen)SceneManager.CurrentScene).menu;
	}

	[Fact]
	public void LanguageChosenInTheMenuIsSavedAndLoadedBack()
	{
		fixture.Run(() =>
		{
			SettingsFile.LanguageCode = "fr";
			SettingsFile.Save();
			MenuController menu = TitleMenu();
			menu.ShowLanguageOptions();
			// The "fr" on file is overwritten by the menu's own choice, which must load back as
			// "en".
			menu.HandleButton(ButtonType.Save);
			SettingsFile.LanguageCode = null;
			SettingsFile.Load();
			Assert.Equal("en", SettingsFile.LanguageCode);
		});
	}

	[Fact]
	public void ReboundKeyIsSavedAndLoadedBack()
	{
		fixture.Run(() =>
		{
			MenuController menu = TitleMenu();
			menu.ShowKeyBindings();
			menu.HandleButton(ButtonType.Fire);
			InputBindings.SetKeyBinding(GameAction.Fire, Keys.F);
			menu.HandleButton(ButtonType.Back);
			menu.HandleButton(ButtonType.Save);
			// The Space set in memory is not saved; reopening the binding screen and backing out
			// must bring back the saved F.
			InputBindings.SetKeyBinding(GameAction.Fire, Keys.Space);
			menu.ShowKeyBindings();
			menu.HandleButton(ButtonType.Back);
			Assert.Equal(Keys.F, InputBindings.GetKeyBinding(GameAction.Fire));
			InputBindings.SetKeyBinding(GameAction.Fire, Keys.Space);
			// Space is saved again so later tests see the default binding.
			InputBindings.SaveBindings();
		});
	}

	[Fact]
	public void EnglishTextsHoldEveryStaticTextAndButton()
	{
		fixture.Run(() =>
		{
			Assert.Equal("en", LocaleLoader.GetLocaleName());
			Assert.All(Enum.GetValues<StaticText>(), t => Assert.True(LocaleLoader.GetStaticTexts().ContainsKey(t), t.ToString()));
			Assert.All(Enum.GetValues<ButtonType>(), b => Assert.True(LocaleLoader.GetButtonLabels().ContainsKey(b), b.ToString()));
		});
	}

	[Fact]
	public void TextLinesMeasureAsTheyAreDrawn()
	{
		fixture.Run(() =>
		{
			int spacing = BitmapFont.GetSpacing(Renderer.CenterSlot);
			// Width counts one spacing between two glyphs and none after the last; an empty line
			// is zero wide but as tall as a space.
			Assert.Equal(LocaleLoader.GetGlyphSprite('A').GetWidth() + spacing + LocaleLoader.GetGlyphSprite('B').GetWidth(), new TextLine("AB").MeasureWidth());
			Assert.Equal(0, new TextLine(string.Empty).MeasureWidth());
			Assert.Equal(LocaleLoader.GetGlyphSprite(' ').GetHeight(), new TextLine(string.Empty).GetHeight());
		});
	}

	[Fact]
	public void FontAndTextsSavedToTheLanguageFolderLoadBack()
	{
		fixture.Run(() =>
		{
			LocaleLoader.ActiveLocale.Glyphs.Save();
			// The bundled image is copied next to the saved glyph data so the font can be loaded
			// from the language folder alone.
			File.Copy(ContentLoader.BundledFolder + "en/Text/en.png", ContentLoader.LanguageFolder + "en.png", true);
			BitmapFont font = new BitmapFont("en", ContentLoader.LanguageFolder);
			// The saved layout must list B at row 1, column 1.
			Assert.Contains("row=\"1\" column=\"1\">B<", File.ReadAllText(ContentLoader.LanguageFolder + "en.xml"));
			font.Dispose();
			LocaleStrings strings = LocaleLoader.ActiveLocale.Strings;
			strings.SaveLocale();
			LocaleStrings loaded = new LocaleStrings("en", ContentLoader.LanguageFolder);
			Assert.Equal(strings.AchievementNames, loaded.AchievementNames);
			Assert.Equal(strings.AchievementDescriptions, loaded.AchievementDescriptions);
		});
	}

	[Fact]
	public void LanguageListIsFoundOnAFreshHomeFolder()
	{
		fixture.Run(() =>
		{
			Assert.StartsWith(TestHome.Folder, ContentLoader.LanguageFolder);
			Assert.True(File.Exists(ContentLoader.LanguageFolder + "en.lang"));
			// Only a fresh temporary home is used, so this shows the bundled entry is found with
			// no earlier saves.
			Assert.True(LocaleLoader.LocaleEntries["en"].IsBundled);
		});
	}

	[Fact]
	public void CreditsRollOpensFromTheMainMenuAndBackReturnsToIt()
	{
		fixture.Run(() =>
		{
			TitleMenu().HandleButton(ButtonType.Credits);
			MainMenuScreen credits = Assert.IsType<MainMenuScreen>(SceneManager.CurrentScene);
			// The back button is a private field, read only to find where to click.
			HoverButton back = (HoverButton)typeof(MainMenuScreen).GetField("m_back", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(credits);
			fixture.Click(back.Bounds.Center);
			Assert.Equal(MenuScreen.MainMenu, Assert.IsType<TitleScreen>(SceneManager.CurrentScene).menu.currentScreen);
		});
	}

	[Fact]
	public void ScoresOpenAfterAClickOnMilestones()
	{
		fixture.Run(() =>
		{
			MenuController menu = TitleMenu();
			menu.ShowStatsMenu();
			Dictionary<ButtonType, HoverButton> buttons = (Dictionary<ButtonType, HoverButton>)typeof(MenuController).GetField("_labeledButtons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
			HoverButton scores = buttons[ButtonType.Scores];
			// Milestones is clicked first; the test then expects a click on Scores to open the
			// high-score screen.
			fixture.Click(buttons[ButtonType.Milestone].Bounds.Center);
			fixture.Click(scores.Bounds.Center);
			Assert.Equal(MenuScreen.HiScores, menu.currentScreen);
		});
	}

	[Fact]
	public void ExitInTheMainMenuEndsTheGame()
	{
		fixture.Run(() =>
		{
			TitleMenu().HandleButton(ButtonType.Exit);
			Assert.True(fixture.Game.ExitRequested);
			// The flag is cleared so the shared game goes on running for the tests after this one.
			fixture.Game.ExitRequested = false;
		});
	}

	[Fact]
	public void GraphicsChoiceIsSavedAndLoadedBack()
	{
		fixture.Run(() =>
		{
			Assert.Equal(!SettingsFile.IsWindowed, Renderer.GraphicsManager.IsFullScreen);
			SettingsFile.AntiAliasing = AntiAliasing.Off;
			SettingsFile.IsWindowed = false;
			MenuController menu = TitleMenu();
			menu.ShowGraphicsOptions();
			Dictionary<ButtonType, IUiElement> toggled = (Dictionary<ButtonType, IUiElement>)typeof(MenuController).GetField("_controls", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
			// Clicks land 2 px inside each group's top-right corner; the checks below expect that
			// to select AA2 and Windowed.
			fixture.Click(new Point(toggled[ButtonType.AAOff].Right() - 2, toggled[ButtonType.AAOff].Top() + 2));
			fixture.Click(new Point(toggled[ButtonType.Fullscreen].Right() - 2, toggled[ButtonType.Fullscreen].Top() + 2));
			Assert.Equal(ButtonType.Windowed, ((ButtonGroup)toggled[ButtonType.Fullscreen]).SelectedButton());
			menu.HandleButton(ButtonType.Save);
			SettingsFile.AntiAliasing = AntiAliasing.Off;
			// AntiAliasing is set back to Off in memory before Load, so AA2 must come from the
			// file.
			SettingsFile.Load();
			Assert.Equal(AntiAliasing.AA2, SettingsFile.AntiAliasing);
			Assert.True(SettingsFile.IsWindowed);
			SettingsFile.AntiAliasing = AntiAliasing.Off;
			SettingsFile.IsWindowed = false;
			// The defaults are saved again for the other tests.
			SettingsFile.Save();
		});
	}
}
