using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Caches the score tables of the levels and modes
/// </summary>
public static class ScoreTableCache
{
    /// <summary>
    /// Keys are an Arcade level id string or a mode name, matching ScoreTable.Key.
    /// </summary>
    public static Dictionary<string, ScoreTable> ScoreTables = new Dictionary<string, ScoreTable>();

    public static void Load()
    {
        // Clearing first makes a reload replace tables rather than merge with them. With no file,
        // the cache stays empty.
        ScoreTables.Clear();
        if (File.Exists(ContentLoader.SaveFolder + "scores.xml"))
        {
            XmlDocument document = new XmlDocument();
            document.Load(ContentLoader.SaveFolder + "scores.xml");
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                ScoreTable table = new ScoreTable(node);
                // The indexer is used rather than Add, so a duplicate key in the file keeps the
                // last table instead of throwing.
                ScoreTables[table.Key] = table;
            }
        }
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
        ScoreTable table = new ScoreTable(campaignLevel);
        ScoreTables.Add(key, table);
        return table;
    }

    /// <summary>
    /// Selects the HiScores of a mode
    /// </summary>
    /// <param name="mode">The mode.</param>
    /// <param name="levelId">The level id for arcade levels.</param>
    /// <returns>The score table.</returns>
    public static ScoreTable GetTableForMode(GameMode2 mode, Guid levelId)
    {
        // The category only applies when a table is created here. A table already cached or loaded
        // keeps its own category.
        string key = mode.ToString();

        // Style of High Scores
        ScoreCategory category = ScoreCategory.HiScores;

        if (mode == GameMode2.Arcade)
        {
            key = levelId.ToString();
        }

        // Only the Casual modes rank by time; every other mode ranks by points.
        if (mode == GameMode2.CasualHard ||
            mode == GameMode2.CasualHardCore ||
            mode == GameMode2.CasualNormal ||
            mode == GameMode2.CasualNoob)
        {
            category = ScoreCategory.Time;
        }

        // if it already is loaded no reason to reload it
        if (ScoreTables.ContainsKey(key))
        {
            return ScoreTables[key];
        }

        // Create the high score object
        ScoreTable table = new ScoreTable(key, category);
        ScoreTables.Add(key, table);
        return table;
    }

    public static void Save()
    {
        XmlDocument document = new XmlDocument();
        XmlElement root = document.CreateElement("HighScores");
        document.AppendChild(root);
        foreach (ScoreTable table in ScoreTables.Values)
        {
            table.WriteXml(root, document);
        }
        // This rewrites the whole file from the cache, so tables that were never loaded are not
        // kept.
        document.Save(ContentLoader.SaveFolder + "scores.xml");
    }
}
