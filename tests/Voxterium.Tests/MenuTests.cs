using System;
using System.IO;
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
}
