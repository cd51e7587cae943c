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
		SceneManager.ResetToTitle();
		return ((MainMenuScreen2)SceneManager.CurrentScene).screen;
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
			InputBindings.SetKeyBinding(GameAction.Fire, Keys.Space);
			menu.ShowKeyBindings();
			menu.HandleButton(ButtonType.Back);
			Assert.Equal(Keys.F, InputBindings.GetKeyBinding(GameAction.Fire));
			InputBindings.SetKeyBinding(GameAction.Fire, Keys.Space);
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
	public void LanguageListIsFoundOnAFreshHomeFolder()
	{
		fixture.Run(() =>
		{
			Assert.StartsWith(TestHome.Folder, ContentLoader.LanguageFolder);
			Assert.True(File.Exists(ContentLoader.LanguageFolder + "en.lang"));
			Assert.True(LocaleLoader.LocaleEntries["en"].IsEnabled);
		});
	}

	[Fact]
	public void CreditsRollOpensFromTheMainMenuAndBackReturnsToIt()
	{
		fixture.Run(() =>
		{
			TitleMenu().HandleButton(ButtonType.Credits);
			MainMenuScreen credits = Assert.IsType<MainMenuScreen>(SceneManager.CurrentScene);
			HoverButton back = (HoverButton)typeof(MainMenuScreen).GetField("m_back", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(credits);
			fixture.Click(back.Bounds.Center);
			Assert.Equal(MenuScreen.MainMenu, Assert.IsType<MainMenuScreen2>(SceneManager.CurrentScene).screen.currentScreen);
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
			fixture.Game.ExitRequested = false;
		});
	}

	[Fact]
	public void GraphicsChoiceIsSavedAndLoadedBack()
	{
		fixture.Run(() =>
		{
			SettingsFile.AntiAliasing = AntiAliasing.Off;
			MenuController menu = TitleMenu();
			menu.ShowGraphicsOptions();
			IUiElement antiAliasing = ((Dictionary<ButtonType, IUiElement>)typeof(MenuController).GetField("_toggledButtons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu))[ButtonType.AAOff];
			fixture.Click(new Point(antiAliasing.Right() - 2, antiAliasing.Top() + 2));
			menu.HandleButton(ButtonType.Save);
			SettingsFile.AntiAliasing = AntiAliasing.Off;
			SettingsFile.Load();
			Assert.Equal(AntiAliasing.AA2, SettingsFile.AntiAliasing);
			SettingsFile.AntiAliasing = AntiAliasing.Off;
			SettingsFile.Save();
		});
	}
}
