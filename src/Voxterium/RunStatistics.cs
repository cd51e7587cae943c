/*
 * Tracks one run's counters and turns them into score and display strings. The counters are cells
 * destroyed, shots fired and hit, elapsed time and cells per second. Update advances the timers
 * only while IsTiming, then recomputes the destruction rate and the bonus multiplier from it.
 * RecordDestroyed, AddFullBonus and AddHalfBonus scale their points by the multiplier from the
 * latest Update. CalculateScore adds end-of-level bonuses from the session timer's
 * RemainingFraction and the difficulty rating. GetStatisticsLines reports the bonus fields
 * CalculateScore last stored.
 */
using System;
using Microsoft.Xna.Framework;
using System.Collections.Generic;


public sealed class RunStatistics {
	public int CurrentBytes;
	public int CellsDestroyed;
	public int ShotsFired;
	public int ShotsHit;
	public int CellsThisSecond;
	public int LastSecondCells;
	public TimeSpan TotalTime;
	public TimeSpan SecondTimer;
	public int ByteRateSum;
	public int SecondCount;
	public ControlSettings Settings;
	public int TotalScore;
	int levelBaseBonus;
	int timeBonus;
	int bonusMultiplier;
	float bytesPerSecond;
	float difficultyFactor;
	int levelBonus;
	int difficultyBonus;
	public bool IsTiming;
	ScoreCategory category;
	public RunStatistics(ControlSettings settings, ScoreCategory scoreCategory) {
		category = scoreCategory;
		Settings = settings;
		// ResetStats leaves TotalScore as it is. ResetRun clears TotalScore but leaves
		// CurrentBytes, bytesPerSecond and bonusMultiplier.
		ResetStats();
		IsTiming = false;
	}
	public void ResetStats() {
		bytesPerSecond = 0;
		bonusMultiplier = 0;
		CurrentBytes = 0;
		ByteRateSum = 0;
		SecondCount = 0;
		CellsDestroyed = 0;
		ShotsFired = 0;
		CellsThisSecond = 0;
		LastSecondCells = 0;
		TotalTime = TimeSpan.Zero;
		SecondTimer = TimeSpan.Zero;
		ShotsHit = 0;
		ByteRateSum = 0;
		IsTiming = false;
	}
	public void ResetRun() {
		ByteRateSum = 0;
		SecondCount = 0;
		CellsDestroyed = 0;
		ShotsFired = 0;
		CellsThisSecond = 0;
		LastSecondCells = 0;
		TotalTime = TimeSpan.Zero;
		SecondTimer = TimeSpan.Zero;
		ShotsHit = 0;
		ByteRateSum = 0;
		TotalScore = 0;
		IsTiming = false;
	}
	public void Update(GameTime gameTime) {
		if (IsTiming) {
			TotalTime += gameTime.ElapsedGameTime;
			SecondTimer += gameTime.ElapsedGameTime;
			// Fires only once strictly over one second. Subtracting carries the remainder, so 1.03
			// s leaves 0.03 s.
			if (SecondTimer > TimeSpan.FromSeconds(1.0)) {
				SecondTimer -= TimeSpan.FromSeconds(1.0);
				LastSecondCells = CellsThisSecond;
				// ByteRateSum accumulates each completed second's cell count, and SecondCount
				// counts those seconds.
				ByteRateSum += LastSecondCells;
				SecondCount++;
				CellsThisSecond = 0;
			}
		}
		// At zero elapsed time the rate is forced to 0 and the multiplier to 1, which avoids
		// dividing by zero.
		if (TotalTime.TotalSeconds == 0) {
			bytesPerSecond = 0;
			bonusMultiplier = 1;
			return;
		}
		// Example: 250 cells in 10 s → 25 per second → multiplier 25/10 = 2. Rates under 10 give
		// 0, which is clamped to 1.
		bytesPerSecond = (((float) CellsDestroyed) / ((float) TotalTime.TotalSeconds));
		bonusMultiplier = ((int) bytesPerSecond) / 10;
		if (bonusMultiplier == 0) {
			bonusMultiplier = 1;
		}
	}
	public void AddFullBonus() {
		TotalScore += 1000 * bonusMultiplier;
	}
	public void AddHalfBonus() {
		TotalScore += 500 * bonusMultiplier;
	}
	/// <summary>
	/// Points by type: Bonus 100, Reproducing 5, Static and Armored 1, Weapon 1000. Any other type
	/// scores 0 but still counts as destroyed.
	/// </summary>
	public void RecordDestroyed(BlockType type) {
		int points = 0;
		if (type == BlockType.Bonus) {
			points = 100;
		}
		else if (type == BlockType.Reproducing) {
			points = 5;
		}
		else if (type == BlockType.Static) {
			points = 1;
		}
		else if (type == BlockType.Armored) {
			points = 1;
		}
		else if (type == BlockType.Weapon) {
			points = 1000;
		}
		TotalScore += points * bonusMultiplier;
		CellsThisSecond++;
		CellsDestroyed++;
	}
	public void RegisterHit() {
		ShotsHit++;
	}
	public void RegisterShot() {
		ShotsFired++;
	}
	public List<string> GetStatusLines() {
		string rating =
		 (Settings.GetRating() * 100.0f)
		.ToString("0.00") + "%";
		List<string> lines = new List<string>();
		lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.ThreatSize]
		 + CurrentBytes.ToString() + LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.Bytes]);
		lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.ThreatRating]
		 + rating
		);
		return lines;
	}
	public string GetBytesText() {
		return CurrentBytes.ToString() + LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.Bytes];
	}
	public void CalculateScore() {
		levelBaseBonus = CellsDestroyed * 10;
		// Example: RemainingFraction 0.4 → timeBonus 40000.
		timeBonus = (int) (SessionManager.Current.Timer.RemainingFraction * 100000.0f);
		difficultyFactor = 1.0f + Settings.GetRating();
		levelBonus = levelBaseBonus + timeBonus;
		// Example: 200 cells → base 2000; plus timeBonus 40000 → 42000. A rating of 0.5 gives
		// factor 1.5, so difficultyBonus is 63000, and 105000 is added to TotalScore. The level
		// bonus therefore works out to (base + time) × (2 + rating).
		difficultyBonus = (int) (((float) levelBonus) * difficultyFactor);
		levelBonus += difficultyBonus;
		TotalScore += levelBonus;
	}
	public string GetBytesPerSecondText() {
		if (TotalTime.TotalSeconds == 0) {
			return "0.00" + LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.BPS];
		}
		// PadLeft(6) keeps rates up to 999.99 right-aligned.
		return bytesPerSecond.ToString("0.00").PadLeft(6)
		 + LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.BPS];
	}
	public string GetBonusText() {
		return LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.Bonus] + "x"
		 + bonusMultiplier.ToString().PadLeft(2);
	}
	public List<string> GetStatisticsLines() {
		float cellsPerSecond = 0.0f;
		float hitRate = 0.0f;
		float killEfficiency = 0.0f;
		cellsPerSecond = ((float) CellsDestroyed) / ((float) TotalTime.TotalSeconds);
		if (this.ShotsFired != 0) {
			// Example: 40 hits from 50 shots → 80.00%. Efficiency is cells per shot as a
			// percentage, so it is not capped at 100.
			hitRate = (((float) ShotsHit) / ((float) ShotsFired) * 100.0f);
			killEfficiency = (((float) CellsDestroyed) / ((float) ShotsFired) * 100.0f);
		}
		string cellsText = CellsDestroyed.ToString();
		// Seconds are zero-padded, so 2 minutes 5 seconds shows "2:05".
		string timeText = TotalTime.Minutes + ":" + TotalTime.Seconds.ToString("00");
		string firedText = ShotsFired.ToString();
		string hitText = ShotsHit.ToString();
		string rateText = cellsPerSecond.ToString("0.00");
		string hitRateText = hitRate.ToString("0.00") + "%";
		string efficiencyText = killEfficiency.ToString("0.00") + "%";
		string ratingText = (Settings.GetRating() * 100.0f).ToString("0.00") + "%";
		List<string> lines = new List<string>();
		lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.CellsDestroyed] + cellsText.PadRight(10));
		lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.TotalTime] + timeText.PadRight(10));
		lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.ShotsFired] + firedText.PadRight(10));
		lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.ShotsHit] + hitText.PadRight(10));
		lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.BytesPerSecond] + rateText.PadRight(10));
		lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.HitAvg] + hitRateText.PadRight(10));
		lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.KillEffeciency] + efficiencyText.PadRight(10));
		lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.DifficultyRating] + ratingText.PadRight(10));
		lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.Blank]);
		// HiScores runs get the bonus breakdown and total score; other categories repeat the time
		// line instead.
		if (category == ScoreCategory.HiScores) {
			lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.LevelBaseBonus] + levelBaseBonus.ToString());
			lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.TimeBonus] + timeBonus.ToString());
			lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.DifficultyBonus] + difficultyBonus.ToString());
			lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.TotalLevelBonus] + levelBonus.ToString());
			lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.Blank]);
			lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.TotalScore] + TotalScore.ToString());
		}
		else {
			lines.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.TotalTime] + timeText.PadRight(10));
		}
		return lines;
	}
}
