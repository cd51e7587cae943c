/*
 * Runs three frames and checks the game shows the title screen with no error.log in the replays
 * folder.
 */
using System.IO;
using Xunit;

[Collection("Game")]
public class StartTests
{
	private readonly GameFixture game;

	public StartTests(GameFixture game)
	{
		this.game = game;
	}

	[Fact]
	public void GameStartsIntoTheTitleScreenWithoutAnErrorLog()
	{
		game.Frames(3);
		game.Run(() => Assert.IsType<TitleScreen>(SceneManager.CurrentScene));
		Assert.False(File.Exists(ContentLoader.ReplaysFolder + "error.log"));
	}
}
