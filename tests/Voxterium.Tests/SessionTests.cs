/*
 * Checks on the shared game that campaign progress, high-score tables and run statistics hold up
 * when a level is cleared, saved and reloaded, or retried.
 */
using System;
using System.Collections.Generic;
using Xunit;

[Collection("Game")]
public class SessionTests
{
	private readonly GameFixture fixture;

	public SessionTests(GameFixture fixture)
	{
		this.fixture = fixture;
	}

	[Fact]
	public void ClearingALevelUnlocksTheNextForANewCatalog()
	{
		fixture.Run(() =>
		{
			SessionManager.Begin(GameMode2.Arcade, Guid.Empty, false);
			Guid next = SessionManager.Current.GetLevel().ParentId;
			SessionManager.AdvanceProgression();
			// The campaign is loaded fresh from the repository, so the checks read what
			// progression saved.
			CampaignManager catalog = SessionManager.Repository.LoadCampaign();
			Assert.Contains(next, catalog.CompletedLevelIds);
			Assert.False(catalog.LevelsById[next].Visible);
			Assert.True(catalog.OrderedLevels[2].Visible);
		});
	}

	[Fact]
	public void QualifyingScoresAreInsertedInOrderSavedAndReadBack()
	{
		fixture.Run(() =>
		{
			ScoreTableCache.Load();
			ScoreTable table = ScoreTableCache.GetTableForMode(GameMode2.SurvivalHard, Guid.Empty);
			RunStatistics run = new RunStatistics(new ControlSettings(), ScoreCategory.HiScores);
			run.TotalScore = 150;
			// One run object is reused: BOB goes in at 150, and after it changes to 5000 the same
			// object must qualify and go in as ACE.
			table.Insert("BOB", run);
			run.TotalScore = 5000;
			Assert.True(table.Qualifies(run));
			table.Insert("ACE", run);
			ScoreTableCache.Save();
			ScoreTableCache.Load();
			List<string> lines = ScoreTableCache.GetTableForMode(GameMode2.SurvivalHard, Guid.Empty).FormatLines();
			Assert.Contains("ACE", lines[3]);
			Assert.Contains("5000", lines[3]);
			Assert.Contains("BOB", lines[4]);
		});
	}

	[Fact]
	public void RetryResetsTheRunStatistics()
	{
		fixture.Run(() =>
		{
			SessionManager.Begin(GameMode2.SurvivalNoob, Guid.Empty, false);
			RunStatistics stats = SessionManager.Current.GetStats();
			stats.RegisterShot();
			stats.RegisterHit();
			SessionManager.RetryLevel();
			// Retry must zero the statistics object the test already holds, not swap in a new one.
			Assert.Equal(0, stats.ShotsHit);
			Assert.Equal(0, stats.ShotsFired);
		});
	}
}
