using System;
using System.Collections.Generic;
using System.Xml;

using Voxterium.GameSettings;

/// <summary>
/// Holds the scores of a level
/// </summary>
public sealed class ScoreTable
{
    private static class StaticText
    {
        public const string Type = "Type", Description = "Description", Score = "HighScore", Dot = ".", Quote = "\"", Colon = ":", TimeDigit = "00", MilliSecondDigit = "000";
    }

    private List<HighScoreEntry> scores;

    public string DisplayName;
    public string SourceKey;
    public string Key;
    public ScoreCategory kind;

    /// <summary>
    /// Loads the high scores
    /// </summary>
    /// <param name="node"></param>
    public ScoreTable(XmlNode node)
    {
        this.scores = new List<HighScoreEntry>();

        XmlNode tempNode = node.SelectSingleNode(StaticText.Type);

        if (!System.Enum.TryParse(tempNode.InnerText, out this.kind))
        {
            this.kind = ScoreCategory.HiScores;
        }

        tempNode = node.SelectSingleNode(StaticText.Description);

        this.Key = tempNode.InnerText;

        XmlNodeList siblings = node.SelectNodes(StaticText.Score);

        foreach (XmlNode child in siblings)
        {
            scores.Add(new HighScoreEntry(child, this.kind));
        }
    }

    public ScoreTable(PlayerProfile item)
    {
        if (item.Mode == GameMode2.Arcade)
        {
            Key = item.Id.ToString();
        }
        else
        {
            Key = item.Mode.ToString();
        }
        kind = item.ScoreMode;

        scores = new List<HighScoreEntry>();
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
    }

    public ScoreTable(string description, ScoreCategory type)
    {
        Key = description;
        kind = type;

        scores = new List<HighScoreEntry>();
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
        scores.Add(new HighScoreEntry(kind));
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
            string indexString = index.ToString().PadLeft(3) + StaticText.Dot;
            indexString = indexString.PadLeft(5);
            string name = scores[i].Name.PadLeft(10) + StaticText.Dot;
            string score = string.Empty;

            if (kind == ScoreCategory.HiScores)
            {
                score = scores[i].Value.ToString().PadLeft(15);
            }
            else
            {
                System.TimeSpan ts = System.TimeSpan.FromMilliseconds(scores[i].Value);
                score = StaticText.Quote + ts.Minutes.ToString().PadLeft(2, '0')
                                          + StaticText.Colon + ts.Seconds.ToString(StaticText.TimeDigit)
                                          + StaticText.Colon + ts.Milliseconds.ToString(StaticText.MilliSecondDigit);
            }

            rank.Add(indexString + name + score);
        }

        return rank;
    }

    public bool Qualifies(RunStatistics result)
    {
        if (kind == ScoreCategory.HiScores)
        {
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
        if (kind == ScoreCategory.HiScores)
        {
            scores.Add(new HighScoreEntry(name, result.TotalScore, kind));
        }
        else
        {
            scores.Add(new HighScoreEntry(name, (int)result.TotalTime.TotalMilliseconds, kind));
        }
        scores.Sort();
        scores.RemoveAt(scores.Count - 1);
    }

    public void LoadXml(XmlNode node, XmlDocument document)
    {
        XmlElement table = document.CreateElement("Table");
        node.AppendChild(table);
        XmlElement field = document.CreateElement(StaticText.Type);
        field.InnerText = this.kind.ToString();
        table.AppendChild(field);
        field = document.CreateElement(StaticText.Description);
        field.InnerText = this.Key;
        table.AppendChild(field);
        foreach (HighScoreEntry entry in this.scores)
        {
            entry.WriteXml(document, table);
        }
    }
}
