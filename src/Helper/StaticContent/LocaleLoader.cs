/*
 * Builds the list of selectable languages from an XML list in the user language folder, loads each
 * one's font image and picks the active locale from the saved language code. LocaleLoader's static
 * constructor does this once, then exposes the active LocaleBundle's strings and glyphs through
 * thin accessors. LocaleBundle picks the bundled or user folder for a language and loads its glyph
 * font and its LocaleStrings from that folder's Text subfolder. LocaleStrings reads five keyed
 * text sections from an XML file, or fills English defaults when the file is absent. It can also
 * write the texts back in the same layout or list the distinct characters they use.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Voxterium.Entity.FriendlyWeapons;
using Voxterium.UI.UIComponents;
using Voxterium.Gimicks;
using Voxterium.GameSettings;
using Microsoft.Xna.Framework.Graphics;
using System;

internal static class LocaleLoader
{
	public static Dictionary<LayoutUnit, Texture2D> TextureCache;
	public static Dictionary<string, MenuEntry> LocaleEntries;
	public static LocaleBundle ActiveLocale;

	static LocaleLoader()
	{
		TextureCache = new Dictionary<LayoutUnit, Texture2D>();
		LocaleEntries = new Dictionary<string, MenuEntry>();

		// The language list is an XML file named en.lang in the user language folder. Its root
		// holds language elements, each with name and render children. When the file is missing,
		// no entries are loaded.
		string languageListPath = ContentLoader.LanguageFolder + "en.lang";

		if (File.Exists(languageListPath))
		{
			StreamReader reader = new StreamReader(languageListPath);
			string xmlText = reader.ReadToEnd();
			reader.Close();

			XmlDocument xdoc = new XmlDocument();
			// With no resolver, external DTDs or entities referenced by the list are not fetched
			// while parsing.
			xdoc.XmlResolver = null;
			xdoc.LoadXml(xmlText);

			XmlNode root = xdoc.DocumentElement;
			XmlNodeList languageNodes = root.SelectNodes("language");

			foreach (XmlNode languageNode in languageNodes)
			{
				// The second argument is true only when render reads true in any letter case. A
				// language element without a name or render child throws NullReferenceException
				// here.
				MenuEntry lang = new MenuEntry(languageNode["name"].InnerText, languageNode["render"].InnerText.ToUpper() == "TRUE");

				// The font image sits at <folder><name>/Text/<name>_font.png, where the folder is
				// the bundled content folder or the user language folder depending on IsBundled.
				if (lang.IsBundled)
				{
					lang.Widget = new PixelGrid(
						ContentLoader.LoadTexture(ContentLoader.BundledFolder + lang.Label + "/Text/" + lang.Label + @"_font.png"), Renderer.MidLeftSlot, true
					);
				}
				else
				{
					lang.Widget = new PixelGrid(ContentLoader.LoadTexture(ContentLoader.LanguageFolder + lang.Label + "/Text/" + lang.Label + @"_font.png"), Renderer.MidLeftSlot, true);
				}

				// Add throws ArgumentException if two language elements share a name.
				LocaleEntries.Add(lang.Label, lang);
			}
		}

		// Uses the saved language code when it names a loaded entry, otherwise the entry keyed by
		// a StringTable lookup. If that key is absent too, including when the list file was
		// missing, the indexer throws KeyNotFoundException and the whole type fails to initialize.
		ActiveLocale = new LocaleBundle(LocaleEntries.ContainsKey(SettingsFile.LanguageCode) ? LocaleEntries[SettingsFile.LanguageCode] : LocaleEntries[StringTable.Get(1909445031)]);
	}

	/// <summary>
	/// These accessors return the active locale's own dictionaries and font objects, so any change
	/// a caller makes shows up for every other caller.
	/// </summary>
	public static string GetLocaleName() { return ActiveLocale.LocaleName; }
	public static Dictionary<AchievementType, string> GetAchievementNames() { return ActiveLocale.Strings.AchievementNames; }
	public static Dictionary<AchievementType, string> GetAchievementDescriptions() { return ActiveLocale.Strings.AchievementDescriptions; }
	public static Dictionary<ButtonType, string> GetButtonLabels() { return ActiveLocale.Strings.ButtonLabels; }
	public static Dictionary<PowerUpType, string> GetPowerUpLabels() { return ActiveLocale.Strings.PowerUpLabels; }
	public static Dictionary<StaticText, string> GetStaticTexts() { return ActiveLocale.Strings.StaticTexts; }

	public static PixelGrid GetGlyphSprite(char c) { return ActiveLocale.Glyphs.GetGlyphGrid(c); }
	public static Texture2D GetGlyphTexture(char c) { return ActiveLocale.Glyphs.GetGlyph(c); }
}

public sealed class LocaleBundle
{
	public string LocaleName;
	public PixelGrid PickerImage;
	public BitmapFont Glyphs;
	public LocaleStrings Strings;

	/// <summary>
	/// The two branches differ only in the root folder. Glyphs and strings are both read from
	/// &lt;root&gt;&lt;name&gt;/Text/, and the picker image is the widget LocaleLoader already
	/// built.
	/// </summary>
	public LocaleBundle(MenuEntry lang)
	{
		LocaleName = lang.Label;

		if (lang.IsBundled)
		{
			PickerImage = lang.Widget;

			Glyphs = new BitmapFont(LocaleName, ContentLoader.BundledFolder + LocaleName + "/Text/");
			Strings = new LocaleStrings(LocaleName, ContentLoader.BundledFolder + LocaleName + "/Text/");
		}
		else
		{
			PickerImage = lang.Widget;

			Glyphs = new BitmapFont(LocaleName, ContentLoader.LanguageFolder + LocaleName + "/Text/");
			Strings = new LocaleStrings(LocaleName, ContentLoader.LanguageFolder + LocaleName + "/Text/");
		}
	}
};

public sealed class LocaleStrings
{
	/// <summary>
	/// Kept so BuildCharacterSet and SaveLocale can name their output files after the locale.
	/// </summary>
	private string localeName;

	public Dictionary<StaticText, string> StaticTexts = new Dictionary<StaticText, string>();
	public Dictionary<ButtonType, string> ButtonLabels = new Dictionary<ButtonType, string>();
	public Dictionary<PowerUpType, string> PowerUpLabels = new Dictionary<PowerUpType, string>();
	public Dictionary<AchievementType, string> AchievementNames = new Dictionary<AchievementType, string>();
	public Dictionary<AchievementType, string> AchievementDescriptions = new Dictionary<AchievementType, string>();

	/// <summary>
	/// Reads &lt;folder&gt;&lt;name&gt;.txt as XML with sections statics, buttons, pickups,
	/// achievements and achievementHelp, each holding static elements with name and text children.
	/// A missing section, name or text element throws NullReferenceException. A name not in the
	/// matching enum throws from Enum.Parse, and a repeated name throws from Add, so each key may
	/// appear only once per section.
	/// </summary>
	public LocaleStrings(string name, string folder)
	{
		localeName = name;

		if (ContentLoader.FileExists(folder + localeName + ".txt"))
		{
			StreamReader reader = new StreamReader(folder + localeName + ".txt");
			String xmlText = reader.ReadToEnd();

			// Strips that three-character sequence, the UTF-8 byte-order mark read as single
			// characters, because LoadXml rejects text placed before the root element.
			xmlText = xmlText.Replace("\xef\xbb\xbf","");

			reader.Close();

			XmlDocument xdoc = new XmlDocument();
			xdoc.XmlResolver = null;
			xdoc.LoadXml(xmlText);

			XmlNode root = xdoc.DocumentElement;

			// Statics

			ButtonLabels.Clear();
			PowerUpLabels.Clear();
			StaticTexts.Clear();

			XmlNode sectionNode = root.SelectSingleNode("statics");
			// SelectNodes returns only the direct static children of the section, so nested
			// entries are ignored.
			XmlNodeList entryNodes = sectionNode.SelectNodes("static");

			foreach (XmlNode entryNode in entryNodes)
			{
				StaticText key = (StaticText)Enum.Parse(typeof(StaticText), entryNode["name"].InnerText);
				string entryText = entryNode["text"].InnerText;

				// Only static texts turn empty into a single space; the other sections store empty
				// strings as read.
				if (entryText == string.Empty)
				{
					entryText = " "; ;
				}

				StaticTexts.Add(key, entryText);
			}

			// Buttons

			sectionNode = root.SelectSingleNode("buttons");
			// Every section, not just statics, uses static as its entry element name, and
			// SaveLocale writes them the same way.
			entryNodes = sectionNode.SelectNodes("static");

			foreach (XmlNode entryNode in entryNodes)
			{
				ButtonType key = (ButtonType)Enum.Parse(typeof(ButtonType), entryNode["name"].InnerText);

				string entryText = entryNode["text"].InnerText;

				ButtonLabels.Add(key, entryText);
			}

			// Pickups

			sectionNode = root.SelectSingleNode("pickups");
			entryNodes = sectionNode.SelectNodes("static");

			foreach (XmlNode entryNode in entryNodes)
			{
				PowerUpType key = (PowerUpType)Enum.Parse(typeof(PowerUpType), entryNode["name"].InnerText);

				string entryText = entryNode["text"].InnerText;

				PowerUpLabels.Add(key, entryText);
			}

			// Achievements

			sectionNode = root.SelectSingleNode("achievements");
			entryNodes = sectionNode.SelectNodes("static");

			foreach (XmlNode entryNode in entryNodes)
			{
				AchievementType achievement = (AchievementType)Enum.Parse(typeof(AchievementType), entryNode["name"].InnerText);

				string entryText = entryNode["text"].InnerText;

				AchievementNames.Add(achievement, entryText);
			}

			// AchievementHelp

			sectionNode = root.SelectSingleNode("achievementHelp");
			entryNodes = sectionNode.SelectNodes("static");

			foreach (XmlNode entryNode in entryNodes)
			{
				AchievementType achievement = (AchievementType)Enum.Parse(typeof(AchievementType), entryNode["name"].InnerText);

				string entryText = entryNode["text"].InnerText;

				AchievementDescriptions.Add(achievement, entryText);
			}
		}
		else
		{
			// default

			StaticTexts.Add(StaticText.Congratulations, "CONGRATULATIONS!");
			StaticTexts.Add(StaticText.HighScoreEarned, "HIGHSCORE EARNED");
			StaticTexts.Add(StaticText.EnterName, "ENTER YOUR NAME:");
			StaticTexts.Add(StaticText.HiScores, "HI-SCORESE");
			StaticTexts.Add(StaticText.Seperator, "= = = = = = = = = = = = = = = ");
			StaticTexts.Add(StaticText.Blank, " ");
			StaticTexts.Add(StaticText.ThreatRating, "THREAT RATING: ");
			StaticTexts.Add(StaticText.ThreatSize, "THREAT SIZE: ");
			StaticTexts.Add(StaticText.Bytes, " BYTES");
			StaticTexts.Add(StaticText.CellsDestroyed, "CELLS DESTROYED: ");
			StaticTexts.Add(StaticText.TotalTime, "TOTAL TIME: ");
			StaticTexts.Add(StaticText.ShotsFired, "SHOTS FIRED: ");
			StaticTexts.Add(StaticText.ShotsHit, "SHOTS HIT: ");
			StaticTexts.Add(StaticText.BytesPerSecond, "BYTES PER SECOND: ");
			StaticTexts.Add(StaticText.HitAvg, "HIT AVERAGE: ");
			StaticTexts.Add(StaticText.KillEffeciency, "KILL EFFECIENCY: ");
			StaticTexts.Add(StaticText.DifficultyRating, "DIFFICULTY RATING: ");
			StaticTexts.Add(StaticText.LevelBaseBonus, "LEVEL BASE BONUS: ");
			StaticTexts.Add(StaticText.TimeBonus, "TIME BONUS: ");
			StaticTexts.Add(StaticText.BPSBonus, "BYTES PER SECOND BONUS: ");
			StaticTexts.Add(StaticText.DifficultyBonus, "DIFFICULTY BONUS: ");
			StaticTexts.Add(StaticText.TotalLevelBonus, "TOTAL LEVEL BONUS: ");
			StaticTexts.Add(StaticText.TotalScore, "TOTAL SCORE: ");
			StaticTexts.Add(StaticText.MutationImminent, "MUTATION IMMINENT");
			StaticTexts.Add(StaticText.MutationOccured, "MUTATION OCCURED");
			StaticTexts.Add(StaticText.Quarentine, "QUARENTINE");

			ButtonLabels.Add(ButtonType.Null, " ");
			ButtonLabels.Add(ButtonType.Play, "Play");
			ButtonLabels.Add(ButtonType.Options, "Options");
			ButtonLabels.Add(ButtonType.Exit, "Exit");
			ButtonLabels.Add(ButtonType.Back, "Back");
			ButtonLabels.Add(ButtonType.TopMenu, "Top Menu");
			ButtonLabels.Add(ButtonType.Resume, "Resume");
			ButtonLabels.Add(ButtonType.Survival, "Survival");
			ButtonLabels.Add(ButtonType.Arcade, "Arcade");
			ButtonLabels.Add(ButtonType.Random, "Random");
			ButtonLabels.Add(ButtonType.Static, "Static");
			ButtonLabels.Add(ButtonType.Leveled, "Leveled");
			ButtonLabels.Add(ButtonType.Story, "Story");
			ButtonLabels.Add(ButtonType.Noob, "Noob");
			ButtonLabels.Add(ButtonType.Normal, "Normal");
			ButtonLabels.Add(ButtonType.Hard, "Hard");
			ButtonLabels.Add(ButtonType.Leet, "Leet");
			ButtonLabels.Add(ButtonType.Sensitivity, "Sensitivity");
			ButtonLabels.Add(ButtonType.Fullscreen, "Fullscreen");
			ButtonLabels.Add(ButtonType.Windowed, "Windowed");
			ButtonLabels.Add(ButtonType.GlowOn, "Glow On");
			ButtonLabels.Add(ButtonType.GlowOff, "Glow Off");
			ButtonLabels.Add(ButtonType.Knob, " ");
			ButtonLabels.Add(ButtonType.Bar, " ");
			ButtonLabels.Add(ButtonType.Left, " ");
			ButtonLabels.Add(ButtonType.Right, " ");
			ButtonLabels.Add(ButtonType.Music, "Music");
			ButtonLabels.Add(ButtonType.Sound, "Sound");
			ButtonLabels.Add(ButtonType.Resolution, "Resolution");
			ButtonLabels.Add(ButtonType.R800X600, "800x600");
			ButtonLabels.Add(ButtonType.R1024X768, "1024x768");
			ButtonLabels.Add(ButtonType.R1280X720, "1280x720");
			ButtonLabels.Add(ButtonType.R1280X768, "1280x768");
			ButtonLabels.Add(ButtonType.R1280X800, "1280x800");
			ButtonLabels.Add(ButtonType.R1280X960, "1280x960");
			ButtonLabels.Add(ButtonType.R1280X1024, "1280x1024");
			ButtonLabels.Add(ButtonType.R1360X768, "1360x768");
			ButtonLabels.Add(ButtonType.R1366X768, "1366x768");
			ButtonLabels.Add(ButtonType.R1440X900, "1440x900");
			ButtonLabels.Add(ButtonType.R1600X900, "1600x900");
			ButtonLabels.Add(ButtonType.R1600X1200, "1600x1200");
			ButtonLabels.Add(ButtonType.R1680X1050, "1680x1050");
			ButtonLabels.Add(ButtonType.R1920X1080, "1920x1080");
			ButtonLabels.Add(ButtonType.R2560X1440, "2560x1440");
			ButtonLabels.Add(ButtonType.Tutorial, "Tutorial");
			ButtonLabels.Add(ButtonType.Keyboard, "Keyboard");
			ButtonLabels.Add(ButtonType.Controller, "Controller");
			ButtonLabels.Add(ButtonType.Mouse, "Mouse");
			ButtonLabels.Add(ButtonType.Save, "Save");
			ButtonLabels.Add(ButtonType.Audio, "Audio");
			ButtonLabels.Add(ButtonType.Graphics, "Graphics");
			ButtonLabels.Add(ButtonType.Control, "Control");
			ButtonLabels.Add(ButtonType.MoveForward, "Move Forward");
			ButtonLabels.Add(ButtonType.MoveBackward, "Move Backward");
			ButtonLabels.Add(ButtonType.MoveLeft, "Move Left");
			ButtonLabels.Add(ButtonType.MoveRight, "Move Right");
			ButtonLabels.Add(ButtonType.MoveUp, "Move Up");
			ButtonLabels.Add(ButtonType.MoveDown, "Move Down");
			ButtonLabels.Add(ButtonType.Fire, "Fire");
			ButtonLabels.Add(ButtonType.Push, "Push");
			ButtonLabels.Add(ButtonType.Pop, "Pop");
			ButtonLabels.Add(ButtonType.Bindings, "Bindings");
			ButtonLabels.Add(ButtonType.BindKey, "BIND KEY");
			ButtonLabels.Add(ButtonType.NoParticles, "No Particles");
			ButtonLabels.Add(ButtonType.SomeParticles, "Some Particles");
			ButtonLabels.Add(ButtonType.NormalParticles, "Normal Particles");
			ButtonLabels.Add(ButtonType.LotsOfParticles, "Lots Of Particles");

			PowerUpLabels.Add(PowerUpType.Health, "Health");
			PowerUpLabels.Add(PowerUpType.Recursion, "Recursion");
			PowerUpLabels.Add(PowerUpType.Throughput, "Throughput");
			PowerUpLabels.Add(PowerUpType.Kilobyte, "Kilobyte");
			PowerUpLabels.Add(PowerUpType.Semaphore, "Semaphore");
		}
	}

	/// <summary>
	/// Gathers every distinct character across all five dictionaries in first-seen order and writes
	/// one per line to &lt;LanguageFolder&gt;&lt;name&gt;_chars.txt, overwriting any earlier list.
	/// For Play then Back the list is P, l, a, y, B, c, k, because the second a is skipped.
	/// List.Contains makes each check linear in the characters found so far.
	/// </summary>
	public void BuildCharacterSet()
	{
		List<char> fontChars = new List<char>();
		string textLine;

		foreach (KeyValuePair<StaticText, string> entry in StaticTexts)
		{
			textLine = entry.Value;

			for (int i = 0; i < textLine.Length; i++)
			{
				if (!fontChars.Contains(textLine[i]))
				{
					fontChars.Add(textLine[i]);
				}
			}
		}

		foreach (KeyValuePair<ButtonType, string> entry in ButtonLabels)
		{
			textLine = entry.Value;

			for (int i = 0; i < textLine.Length; i++)
			{
				if (!fontChars.Contains(textLine[i]))
				{
					fontChars.Add(textLine[i]);
				}
			}
		}

		foreach (KeyValuePair<PowerUpType, string> entry in PowerUpLabels)
		{
			textLine = entry.Value;

			for (int i = 0; i < textLine.Length; i++)
			{
				if (!fontChars.Contains(textLine[i]))
				{
					fontChars.Add(textLine[i]);
				}
			}
		}

		// Names and descriptions are scanned as one list; the order only affects where their new
		// characters land in the output.
		List<string> achievementTexts = new List<string>(AchievementNames.Values);
		achievementTexts.AddRange(AchievementDescriptions.Values);

		foreach (string achievementText in achievementTexts)
		{
			for (int i = 0; i < achievementText.Length; i++)
			{
				if (!fontChars.Contains(achievementText[i]))
				{
					fontChars.Add(achievementText[i]);
				}
			}
		}

		using (TextWriter writer = new StreamWriter(ContentLoader.LanguageFolder + localeName + "_chars.txt"))
		{
			foreach (char c in fontChars)
			{
				// A space character is written as a line holding just that space.
				writer.WriteLine(c);
			}

			writer.Close();
			writer.Dispose();
		}
	}

	/// <summary>
	/// Writes all five dictionaries as XML in the layout the constructor reads, so the file can be
	/// loaded back. The target is &lt;LanguageFolder&gt;&lt;name&gt;.txt, and any existing file is
	/// replaced. A locale loaded from the bundled folder is therefore saved into the user folder. A
	/// static text that was empty on load is saved as a single space.
	/// </summary>
	public void SaveLocale()
	{
		XmlDocument xDoc = new XmlDocument();

		XmlDeclaration xDec = xDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
		// The document has no element yet, so DocumentElement is null and InsertBefore appends the
		// declaration as the first child, ahead of the root added next.
		xDoc.InsertBefore(xDec, xDoc.DocumentElement);
		// The constructor reads DocumentElement without checking its name, so reloading does not
		// depend on this root name.
		XmlElement xRoot = xDoc.CreateElement("text");

		xDoc.AppendChild(xRoot);

		XmlNode xSection = xDoc.CreateElement("statics");

		foreach (KeyValuePair<StaticText, string> entry in StaticTexts)
		{
			XmlNode xEntry = xDoc.CreateElement("static");

			XmlNode xField = xDoc.CreateElement("name");

			XmlText xFieldText = xDoc.CreateTextNode(entry.Key.ToString());
			xField.AppendChild(xFieldText);
			xEntry.AppendChild(xField);

			xField = xDoc.CreateElement("text");

			xFieldText = xDoc.CreateTextNode(entry.Value);
			xField.AppendChild(xFieldText);
			xEntry.AppendChild(xField);

			xSection.AppendChild(xEntry);
		}

		xRoot.AppendChild(xSection);

		xSection = xDoc.CreateElement("buttons");

		foreach (KeyValuePair<ButtonType, string> entry in ButtonLabels)
		{
			XmlNode xEntry = xDoc.CreateElement("static");

			XmlNode xField = xDoc.CreateElement("name");

			XmlText xFieldText = xDoc.CreateTextNode(entry.Key.ToString());
			xField.AppendChild(xFieldText);
			xEntry.AppendChild(xField);

			xField = xDoc.CreateElement("text");

			xFieldText = xDoc.CreateTextNode(entry.Value);
			xField.AppendChild(xFieldText);
			xEntry.AppendChild(xField);

			xSection.AppendChild(xEntry);
		}

		xRoot.AppendChild(xSection);

		xSection = xDoc.CreateElement("pickups");

		foreach (KeyValuePair<PowerUpType, string> entry in PowerUpLabels)
		{
			XmlNode xEntry = xDoc.CreateElement("static");

			XmlNode xField = xDoc.CreateElement("name");

			XmlText xFieldText = xDoc.CreateTextNode(entry.Key.ToString());
			xField.AppendChild(xFieldText);
			xEntry.AppendChild(xField);

			xField = xDoc.CreateElement("text");

			xFieldText = xDoc.CreateTextNode(entry.Value);
			xField.AppendChild(xFieldText);
			xEntry.AppendChild(xField);

			xSection.AppendChild(xEntry);
		}

		xRoot.AppendChild(xSection);

		// The two achievement dictionaries share one writing loop, each keyed by the section
		// element name the constructor looks up.
		Dictionary<string, Dictionary<AchievementType, string>> achievementSections = new Dictionary<string, Dictionary<AchievementType, string>>();
		achievementSections.Add("achievements", AchievementNames);
		achievementSections.Add("achievementHelp", AchievementDescriptions);

		foreach (KeyValuePair<string, Dictionary<AchievementType, string>> section in achievementSections)
		{
			xSection = xDoc.CreateElement(section.Key);

			foreach (KeyValuePair<AchievementType, string> entry in section.Value)
			{
				XmlNode xEntry = xDoc.CreateElement("static");

				XmlNode xField = xDoc.CreateElement("name");

				XmlText xFieldText = xDoc.CreateTextNode(entry.Key.ToString());
				xField.AppendChild(xFieldText);
				xEntry.AppendChild(xField);

				xField = xDoc.CreateElement("text");

				xFieldText = xDoc.CreateTextNode(entry.Value);
				xField.AppendChild(xFieldText);
				xEntry.AppendChild(xField);

				xSection.AppendChild(xEntry);
			}

			xRoot.AppendChild(xSection);
		}

		// LanguageFolder already exists by this point, because ContentLoader's static constructor
		// creates it while copying the bundled languages.
		xDoc.Save(ContentLoader.LanguageFolder + localeName + ".txt");
	}

}
