/*
 * Checks that settings changed in memory are written by Save, read back by Load, and written again
 * as the same text.
 */
using System.IO;
using Xunit;

[Collection("Game")]
public class StringTableTests
{
	private readonly GameFixture fixture;

	public StringTableTests(GameFixture fixture)
	{
		this.fixture = fixture;
	}

	[Fact]
	public void SettingsSurviveSaveAndLoad()
	{
		fixture.Run(() =>
		{
			bool invertX = SettingsFile.InvertX;
			ScreenResolution resolution = SettingsFile.Resolution;
			SettingsFile.InvertX = !invertX;
			SettingsFile.Resolution = ScreenResolution.R800X600;
			SettingsFile.Save();
			// The file's name comes from the string table; its text is kept to compare with a
			// second save.
			string saved = File.ReadAllText(ContentLoader.SaveFolder + StringTable.Get(1909444720));
			SettingsFile.InvertX = invertX;
			SettingsFile.Resolution = resolution;
			SettingsFile.Load();
			Assert.Equal(!invertX, SettingsFile.InvertX);
			Assert.Equal(ScreenResolution.R800X600, SettingsFile.Resolution);
			SettingsFile.Save();
			// Saving the loaded values must give the same file text.
			Assert.Equal(saved, File.ReadAllText(ContentLoader.SaveFolder + StringTable.Get(1909444720)));
			SettingsFile.InvertX = invertX;
			SettingsFile.Resolution = resolution;
			// The original values are saved again for later tests.
			SettingsFile.Save();
		});
	}
}
