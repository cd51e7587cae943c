/*
 * One high-score record holding a name, a numeric value and a category. It can be built as a
 * default placeholder, from explicit values, or from an XML node with name and score children.
 * WriteXml emits that same name/score shape under a HighScore element. CompareTo sorts HiScores
 * entries highest first and other categories lowest first.
 */
using System;
using System.Xml;

public sealed class HighScoreEntry : IComparable {
	public string Name;
	public int Value;
	public ScoreCategory Category;
	public HighScoreEntry(ScoreCategory category) {
		Category = category;
		Name = "AAA";
		// Other categories sort ascending, so their large default ranks after any smaller real
		// value.
		if (category == ScoreCategory.HiScores) {
			Value = 100;
		}
		else {
			Value = 300000;
		}
	}
	public HighScoreEntry(string name, int value, ScoreCategory category) {
		Category = category;
		Name = name;
		Value = value;
	}
	public HighScoreEntry(XmlNode node, ScoreCategory category) {
		Category = category;
		XmlNode child = node["name"];
		Name = child.InnerText;
		child = node["score"];
		// Throws if the name or score child is absent (null child) or if the score is not an
		// integer.
		Value = int.Parse(child.InnerText);
	}
	public int CompareTo(object obj) {
		if (obj == null) {
			return 1;
		}
		HighScoreEntry other = obj as HighScoreEntry;
		if (other != null) {
			// The direction follows this entry's category. For HiScores, values 900 and 500 sort
			// 900 first.
			if (Category == ScoreCategory.HiScores) {
				return other.Value.CompareTo(Value);
			}
			return Value.CompareTo(other.Value);
		}
		// A non-HighScoreEntry argument makes this entry sort before it.
		return -1;
	}
	/// <summary>
	/// Produces
	/// &lt;HighScore&gt;&lt;name&gt;…&lt;/name&gt;&lt;score&gt;…&lt;/score&gt;&lt;/HighScore&gt;
	/// and appends it to parent.
	/// </summary>
	public void WriteXml(XmlDocument document, XmlNode parent) {
		XmlElement entry = document.CreateElement("HighScore");
		XmlElement field = document.CreateElement("name");
		XmlText text = document.CreateTextNode(Name);
		entry.AppendChild(field);
		field.AppendChild(text);
		field = document.CreateElement("score");
		text = document.CreateTextNode(Value.ToString());
		entry.AppendChild(field);
		field.AppendChild(text);
		parent.AppendChild(entry);
	}
}
