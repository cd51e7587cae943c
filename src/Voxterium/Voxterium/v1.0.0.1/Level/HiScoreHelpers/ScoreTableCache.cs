using System;
using System.Collections.Generic;

/// <summary>
/// Caches the score tables of the levels and modes
/// </summary>
public static class ScoreTableCache
{
    public static Dictionary<string, ScoreTable> ScoreTables = new Dictionary<string, ScoreTable>();

    public static void ClearCache()
    {
        ScoreTables.Clear();
    }

    /// <summary>
    /// Selects the HiScores from a level
    /// </summary>
    /// <param name="campaignLevel">The level.</param>
    /// <returns>The score table.</returns>
    public static ScoreTable GetTableForLevel(PlayerProfile campaignLevel)
    {
        string key = campaignLevel.Mode.ToString();

        if (campaignLevel.Mode == GameMode2.Arcade)
        {
            key = campaignLevel.Id.ToString();
        }

        // if it already is loaded no reason to reload it
        if (ScoreTables.ContainsKey(key))
        {
            return ScoreTables[key];
        }

        // Create the high score object
        ScoreTable newScore = new ScoreTable(campaignLevel);
        ScoreTables.Add(key, newScore);
        return newScore;
    }

    /// <summary>
    /// Selects the HiScores of a mode
    /// </summary>
    /// <param name="type">The mode.</param>
    /// <param name="guid">The level id for arcade levels.</param>
    /// <returns>The score table.</returns>
    public static ScoreTable GetTableForMode(GameMode2 type, Guid guid)
    {
        string key = type.ToString();

        // Style of High Scores
        ScoreCategory statType = ScoreCategory.HiScores;

        if (type == GameMode2.Arcade)
        {
            key = guid.ToString();
        }

        if (type == GameMode2.CasualHard ||
            type == GameMode2.CasualHardCore ||
            type == GameMode2.CasualNormal ||
            type == GameMode2.CasualNoob)
        {
            statType = ScoreCategory.Time;
        }

        // if it already is loaded no reason to reload it
        if (ScoreTables.ContainsKey(key))
        {
            return ScoreTables[key];
        }

        // Create the high score object
        ScoreTable newScore = new ScoreTable(key, statType);
        ScoreTables.Add(key, newScore);
        return newScore;
    }

    public static void Initialize()
    {
    }
}
