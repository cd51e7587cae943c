/*
 * Keeps one ranked high-score list for either a game mode or a single arcade level, keyed by the
 * mode name or by the level id. A table is read from an XML node, or created as ten default
 * entries. FormatLines turns it into text lines. Qualifies checks a finished run against the last
 * entry, and Insert adds the run while keeping the length fixed. WriteXml writes the same Type,
 * Description and HighScore elements that the XML constructor reads.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Voxterium.GameSettings;

/// <summary>
/// Holds the scores of a level
/// </summary>
public sealed class ScoreTable
{
    private static class ScoreStrings
    {
        /// <summary>
        /// Element names and format pieces; TimeDigit and MilliSecondDigit are custom numeric
        /// formats that pad with zeros.
        /// </summary>
        public const string Type = "Type", Description = "Description", Score = "HighScore", Dot = ".", Quote = "\"", Colon = ":", TimeDigit = "00", MilliSecondDigit = "000";
    }

    private List<HighScoreEntry> scores;

    public string DisplayName;
    public string SourceKey;
    public string Key;
    public ScoreCategory Category;

    /// <summary>
    /// Loads the high scores
    /// </summary>
    /// <param name="node"></param>
    public ScoreTable(XmlNode node)
    {
        this.scores = new List<HighScoreEntry>();

        XmlNode field = node.SelectSingleNode(ScoreStrings.Type);

        // A missing or unknown Type value falls back to points scoring.
        if (!System.Enum.TryParse(field.InnerText, out this.Category))
        {
            this.Category = ScoreCategory.HiScores;
        }

        field = node.SelectSingleNode(ScoreStrings.Description);

        this.Key = field.InnerText;

        // Every HighScore child becomes one entry, so the list keeps the length stored in the
        // file.
        XmlNodeList siblings = node.SelectNodes(ScoreStrings.Score);

        foreach (XmlNode child in siblings)
        {
            scores.Add(new HighScoreEntry(child, this.Category));
        }
    }

    public ScoreTable(PlayerProfile item)
    {
        if (item.Mode == GameMode2.Arcade)
        {
            // Uses the same key rule as ScoreTableCache, so the table is found again under this
            // key.
            Key = item.Id.ToString();
        }
        else
        {
            Key = item.Mode.ToString();
        }
        Category = item.ScoreMode;

        scores = new List<HighScoreEntry>();
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
    }

    public ScoreTable(string description, ScoreCategory category)
    {
        Key = description;
        Category = category;

        scores = new List<HighScoreEntry>();
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
        scores.Add(new HighScoreEntry(Category));
    }

    public List<string> FormatLines()
    {
        List<string> rank = new List<string>();
        rank.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.HiScores]);
        rank.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.Seperator]);
        rank.Add(LocaleLoader.GetStaticTexts()[Voxterium.GameSettings.StaticText.Blank]);

        for (int i = 0; i < scores.Count; i++)
        {
            int index = i + 1;
            // Rank 3 becomes "  3." and then "   3." after padding to five characters; names are
            // padded to ten characters and followed by a dot.
            string indexString = index.ToString().PadLeft(3) + ScoreStrings.Dot;
            indexString = indexString.PadLeft(5);
            string name = scores[i].Name.PadLeft(10) + ScoreStrings.Dot;
            string score = string.Empty;

            if (Category == ScoreCategory.HiScores)
            {
                score = scores[i].Value.ToString().PadLeft(15);
            }
            else
            {
                // Time entries are milliseconds: 83456 is shown as a quote mark followed by
                // 01:23:456.
                System.TimeSpan ts = System.TimeSpan.FromMilliseconds(scores[i].Value);
                score = ScoreStrings.Quote + ts.Minutes.ToString().PadLeft(2, '0')
                                          + ScoreStrings.Colon + ts.Seconds.ToString(ScoreStrings.TimeDigit)
                                          + ScoreStrings.Colon + ts.Milliseconds.ToString(ScoreStrings.MilliSecondDigit);
            }

            rank.Add(indexString + name + score);
        }

        return rank;
    }

    public bool Qualifies(RunStatistics result)
    {
        if (Category == ScoreCategory.HiScores)
        {
            // Points need to beat the last entry strictly and times need to be strictly shorter,
            // so tying the last place does not qualify; this needs at least one entry.
            if (result.TotalScore > scores[scores.Count - 1].Value)
            {
                return true;
            }
        }
        else
        {
            if (result.TotalTime.TotalMilliseconds < scores[scores.Count - 1].Value)
            {
                return true;
            }
        }
        return false;
    }

    public void Insert(string name, RunStatistics result)
    {
        if (Category == ScoreCategory.HiScores)
        {
            scores.Add(new HighScoreEntry(name, result.TotalScore, Category));
        }
        else
        {
            scores.Add(new HighScoreEntry(name, (int)result.TotalTime.TotalMilliseconds, Category));
        }
        // Adding, sorting and then dropping the last entry keeps the count unchanged and expects
        // the weakest entry to sort last.
        scores.Sort();
        scores.RemoveAt(scores.Count - 1);
    }

    public void WriteXml(XmlNode node, XmlDocument document)
    {
        // The caller's node becomes the parent of one Table element per table.
        XmlElement table = document.CreateElement("Table");
        node.AppendChild(table);
        XmlElement field = document.CreateElement(ScoreStrings.Type);
        field.InnerText = this.Category.ToString();
        table.AppendChild(field);
        field = document.CreateElement(ScoreStrings.Description);
        field.InnerText = this.Key;
        table.AppendChild(field);
        foreach (HighScoreEntry entry in this.scores)
        {
            entry.WriteXml(document, table);
        }
    }
}
