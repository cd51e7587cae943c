/*
 * Drives whole levels through the camera's state sequence on the shared game: level start,
 * clearing, death, pausing and in-play keys. After each test, Dispose sends the game back to the
 * title screen so the next test starts from the same place.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Voxterium.Input;
using Voxterium.UI.UIComponents;
using Xunit;

[Collection("Game")]
public class LevelStateTests : IDisposable
{
	private readonly GameFixture fixture;

	public LevelStateTests(GameFixture fixture)
	{
		this.fixture = fixture;
	}

	public void Dispose()
	{
		fixture.Run(() => SceneManager.ResetToTitle());
	}

	// Runs the game's update in 0.1 s steps until the camera reaches the state, and returns the states passed.
	private List<GameMode> RunUntil(GameMode last)
	{
		List<GameMode> seen = new List<GameMode>();
		fixture.Run(() =>
		{
			// A state is recorded at the start of an iteration, and the tick after it still runs,
			// so the game ends one 0.1 s step past reaching last. The loop stops after 1000 ticks
			// (100 s of game time) even if last never shows up.
			for (int i = 0; i < 1000 && (seen.Count == 0 || seen[seen.Count - 1] != last); i++)
			{
				if (seen.Count == 0 || seen[seen.Count - 1] != Renderer.Camera.State)
				{
					seen.Add(Renderer.Camera.State);
				}
				SceneManager.Tick(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.1)));
			}
		});
		return seen;
	}

	[Fact]
	public void ALevelRunsFromItsTitleCardThroughTheResultsToTheNextLevel()
	{
		Guid first = Guid.Empty;
		fixture.Run(() =>
		{
			SceneManager.StartLevel(GameMode2.Arcade);
			// One render comes before the first check of the menu state.
			SceneManager.Render(new GameTime());
			first = SessionManager.Current.GetLevel().Id;
			Assert.Equal(AtmosphereState.Story, MenuManager.CurrentState);
		});
		Assert.Equal(new[] { GameMode.TitleCard, GameMode.ShipTransitionEntranceInitialize, GameMode.StartingSong, GameMode.ShipTransitionEntrance, GameMode.NormalGame },
			RunUntil(GameMode.NormalGame));
		fixture.Run(() =>
		{
			Assert.Equal(AtmosphereState.Running, MenuManager.CurrentState);
			Assert.True(SessionManager.Current.GetStats().IsTiming);
			// Emptying the byte count is what the next run expects to start the cleared sequence.
			SessionManager.Current.GetStats().CurrentBytes = 0;
		});
		Assert.Equal(new[] { GameMode.NormalGame, GameMode.LevelCleared, GameMode.ClearingScreen, GameMode.ShowingResults, GameMode.EnteringHighScore },
			RunUntil(GameMode.EnteringHighScore));
		fixture.Run(() =>
		{
			Assert.Contains(MenuManager.CurrentState, new[] { AtmosphereState.VictoryEntry, AtmosphereState.Victory });
			// Advancing must load a different level and start its entrance again, with the menu
			// set to loading.
			SessionManager.AdvanceProgression();
			Assert.NotEqual(first, SessionManager.Current.GetLevel().Id);
			Assert.Equal(GameMode.ShipTransitionEntranceInitialize, Renderer.Camera.State);
			Assert.Equal(AtmosphereState.Loading, MenuManager.CurrentState);
		});
	}

	[Fact]
	public void TheShipDiesAfterItsHealthIsGoneAndTheDefeatPanelFollows()
	{
		FieldInfo scoreTable = typeof(MenuManager).GetField("scoreTable", BindingFlags.NonPublic | BindingFlags.Static);
		fixture.Run(() =>
		{
			// The casual table is placed first so the last check can show that the defeat path
			// swapped in the survival table.
			scoreTable.SetValue(null, ScoreTableCache.GetTableForMode(GameMode2.CasualNoob, Guid.Empty));
			SceneManager.StartLevel(GameMode2.SurvivalNoob);
			// Before play begins, a hit of 1 returns true; in NormalGame a hit of 2 returns false
			// with no state change, and a further hit of 1 leads to DyingReload.
			Assert.True(Renderer.Camera.ApplyHit(1, Player.StartPosition));
		});
		RunUntil(GameMode.NormalGame);
		fixture.Run(() =>
		{
			Assert.False(Renderer.Camera.ApplyHit(2, Player.StartPosition));
			Assert.Equal(GameMode.NormalGame, Renderer.Camera.State);
			Renderer.Camera.ApplyHit(1, Player.StartPosition);
			Assert.Equal(GameMode.DyingReload, Renderer.Camera.State);
			// A one-tick mutation timer is started so the 40 ticks (4 s) cross it; the state must
			// never reach Coupling on the way to Defeat.
			SessionManager.Current.Timer = new MutationTimer(1);
			SessionManager.Current.StartTimer();
			for (int i = 0; i < 40; i++)
			{
				SceneManager.Tick(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.1)));
				Assert.NotEqual(GameMode.Coupling, Renderer.Camera.State);
			}
			Assert.Equal(AtmosphereState.Defeat, MenuManager.CurrentState);
			GameFixture.Press(InputBindings.GetKeyBinding(GameAction.Fire));
			Assert.Contains(MenuManager.CurrentState, new[] { AtmosphereState.GameOverEntry, AtmosphereState.GameOver });
			Assert.Same(ScoreTableCache.GetTableForMode(GameMode2.SurvivalNoob, Guid.Empty), scoreTable.GetValue(null));
		});
	}

	[Fact]
	public void EscapePausesThePlayAndResumeReturnsToTheSameSession()
	{
		fixture.Run(() =>
		{
			SceneManager.StartLevel(GameMode2.SurvivalNoob);
			GameScreen play = SceneManager.CurrentScene;
			GameSession session = SessionManager.Current;
			GameFixture.Press(InputBindings.GetKeyBinding(GameAction.Pause));
			MenuController pause = Assert.IsType<TitleScreen>(SceneManager.CurrentScene).menu;
			Assert.Equal(MenuScreen.InGameMenu, pause.currentScreen);
			// Assert.Same below compares references, so resuming must keep the very same scene and
			// session objects.
			pause.HandleButton(ButtonType.Resume);
			Assert.Same(play, SceneManager.CurrentScene);
			Assert.Same(session, SessionManager.Current);
		});
	}

	[Fact]
	public void InPlaySensitivityKeyRaisesItAndTheSaveKeyWritesIt()
	{
		fixture.Run(() =>
		{
			SceneManager.StartLevel(GameMode2.SurvivalNoob);
			SettingsFile.MouseSensitivity = 0.5f;
			GameFixture.Press(InputBindings.GetKeyBinding(GameAction.IncreaseSensitivity));
			Assert.Equal(0.51f, SettingsFile.MouseSensitivity, 0.001f);
			GameFixture.Press(InputBindings.GetKeyBinding(GameAction.SaveSettings));
			// Resetting the value in memory before Load shows that 0.51 came from the file.
			SettingsFile.MouseSensitivity = 0.5f;
			SettingsFile.Load();
			Assert.Equal(0.51f, SettingsFile.MouseSensitivity, 0.001f);
		});
	}
}
