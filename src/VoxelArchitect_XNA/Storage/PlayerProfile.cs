/*
 * Holds one profile's settings and moves them between memory, XML and a flat list of text lines.
 * The parameterless constructor fills defaults. The two XmlNode constructors rebuild a profile
 * from a node: one reads every field, and the other skips the text fields, which ReadTextFields
 * fills later. WriteSettings and WriteBasicFields together emit the same element names the
 * constructors read. ExportLines renders the same data as text. Control settings are kept twice: a
 * private pending copy and the live Controls, and RefreshControls replaces the live copy with a
 * clone of the pending one.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Voxterium;
using Voxterium.Entity.FriendlyWeapons;
using System.Xml;

/// <summary>
/// Сущность, содержащая общие настройки игрока
/// </summary>
public sealed class PlayerProfile 
{
	/// <summary>
	/// Defaults for a brand-new profile. Both control sets are separate instances, and every list
	/// starts empty rather than null.
	/// </summary>
	public PlayerProfile()
	{
		Enabled = false;
		Visible = true;
		DisplayTitle = StringTable.Get(1909449455);
		ScoreMode = ScoreCategory.HiScores;
		Title = StringTable.Get(1909449440);
		Description = string.Empty;
		CustomTitle = string.Empty;
		UsesCustomTitle = false;
		// Each new profile gets a fresh Guid. ParentId starts as Guid.Empty, the same value the
		// XML constructors use when a parent id fails to parse.
		Id = Guid.NewGuid();
		ParentId = Guid.Empty;
		Mode = GameMode2.Arcade;
		Difficulty = LevelType.Normal;
		LevelAdvance = LevelProgression.NextLevel;
		FireMode = FireMode.Auto;
		PowerUps = new List<PowerUpType>();
		Controls = new ControlSettings();
		pendingControls = new ControlSettings();
		RecordedAttacks = new List<QueuedAction>();
		SpawnSpecs = new List<SettingsRecord>();
	}

	/// <summary>
	/// Reads a full profile, including the text fields that ReadTextFields reads separately. Nodes
	/// read outside a try block are required: SelectSingleNode returns null for a missing node, so
	/// the InnerText access throws and construction fails. Nodes read inside try blocks fall back
	/// to defaults.
	/// </summary>
	public PlayerProfile(XmlNode node, bool withTexts)
	{
		// FireMode has no XML node in either direction, so every loaded profile starts at Auto.
		FireMode = FireMode.Auto;
		XmlNode subNode = node.SelectSingleNode(StringTable.Get(1909449428));
		// An exact, case-sensitive comparison with one string-table entry, so any other text gives
		// false.
		Enabled = subNode.InnerText == StringTable.Get(1909445246);
		subNode = node.SelectSingleNode(StringTable.Get(1909449413));
		if (!Guid.TryParse(subNode.InnerText, out Id))
		{
			Id = Guid.Empty;
		}
		subNode = node.SelectSingleNode(StringTable.Get(1909442642));
		Title = subNode.InnerText;
		subNode = node.SelectSingleNode(StringTable.Get(1909449531));
		Description = subNode.InnerText;
		// The optional custom-title block. A missing node throws inside the try and resets both
		// fields. When the flag reads false, CustomTitle is not assigned here and keeps the field
		// default of null.
		try
		{
			subNode = node.SelectSingleNode(StringTable.Get(1909449509));
			UsesCustomTitle = subNode.InnerText == StringTable.Get(1909445246);
			if (UsesCustomTitle)
			{
				subNode = node.SelectSingleNode(StringTable.Get(1909449494));
				CustomTitle = subNode.InnerText;
			}
		}
		catch
		{
			UsesCustomTitle = false;
			CustomTitle = string.Empty;
		}
		// The fallback uses Title, so Title must already be read by this point.
		try
		{
			subNode = node.SelectSingleNode(StringTable.Get(1909449476));
			DisplayTitle = subNode.InnerText;
		}
		catch
		{
			DisplayTitle = Title;
		}
		try
		{
			subNode = node.SelectSingleNode(StringTable.Get(1909449298));
			// Enum.TryParse without an ignore-case flag is case-sensitive and also accepts numeric
			// text. A name in the wrong case falls back to HiScores, while "7" would be taken as
			// that numeric value.
			if (!Enum.TryParse<ScoreCategory>(subNode.InnerText, out ScoreMode))
			{
				ScoreMode = ScoreCategory.HiScores;
			}
		}
		catch
		{
			ScoreMode = ScoreCategory.HiScores;
		}
		try
		{
			subNode = node.SelectSingleNode(StringTable.Get(1909445805));
			if (!Enum.TryParse<GameMode2>(subNode.InnerText, out Mode))
			{
				Mode = GameMode2.Arcade;
			}
		}
		catch
		{
			Mode = GameMode2.Arcade;
		}
		// A missing node leaves the profile visible, which matches the parameterless constructor.
		try
		{
			subNode = node.SelectSingleNode(StringTable.Get(1909449588));
			Visible = subNode.InnerText == StringTable.Get(1909445246);
		}
		catch
		{
			Visible = true;
		}
		// From here on, every node is required and has no try/catch.
		subNode = node.SelectSingleNode(StringTable.Get(1909449577));
		if (!Guid.TryParse(subNode.InnerText, out ParentId))
		{
			ParentId = Guid.Empty;
		}
		subNode = node.SelectSingleNode(StringTable.Get(1909449561));
		if (!Enum.TryParse<LevelType>(subNode.InnerText, out Difficulty))
		{
			Difficulty = LevelType.Normal;
		}
		subNode = node.SelectSingleNode(StringTable.Get(1909445088));
		if (!Enum.TryParse<LevelProgression>(subNode.InnerText, out LevelAdvance))
		{
			LevelAdvance = LevelProgression.NextLevel;
		}
		PowerUps = new List<PowerUpType>();
		subNode = node.SelectSingleNode(StringTable.Get(1909449545));
		XmlNodeList powerUpsTypes = subNode.SelectNodes(StringTable.Get(1909442876));
		// Enum.Parse throws on an unknown name, so a single bad entry aborts the whole load.
		// Entries keep their document order.
		foreach (XmlNode powerUpsNode in powerUpsTypes)
		{
			PowerUps.Add((PowerUpType) Enum.Parse(typeof (PowerUpType), powerUpsNode.InnerText));
		}
		subNode = node.SelectSingleNode(StringTable.Get(1909449313));
		// Both control sets are built from the same node, so after loading they start out with the
		// same values but are different objects.
		pendingControls = new ControlSettings(subNode);
		Controls = new ControlSettings(subNode);
		RecordedAttacks = new List<QueuedAction>();
		SpawnSpecs = new List<SettingsRecord>();
		// Spawn records are selected directly under the profile node, not under a wrapper. Zero
		// matches leaves the list empty.
		XmlNodeList spawnNodes = node.SelectNodes(StringTable.Get(1909445263));
		foreach (XmlNode spawnNode in spawnNodes)
		{
			SpawnSpecs.Add(new SettingsRecord(spawnNode));
		}
	}

	/// <summary>
	/// Same reads as the constructor above, minus Title, Description, the custom title and
	/// DisplayTitle. Those stay null until ReadTextFields is called.
	/// </summary>
	public PlayerProfile(XmlNode node)
	{
		FireMode = FireMode.Auto;
		XmlNode subNode = node.SelectSingleNode(StringTable.Get(1909449428));
		Enabled = subNode.InnerText == StringTable.Get(1909445246);
		subNode = node.SelectSingleNode(StringTable.Get(1909449413));
		if (!Guid.TryParse(subNode.InnerText, out Id))
		{
			Id = Guid.Empty;
		}
		try
		{
			subNode = node.SelectSingleNode(StringTable.Get(1909449298));
			if (!Enum.TryParse<ScoreCategory>(subNode.InnerText, out ScoreMode))
			{
				ScoreMode = ScoreCategory.HiScores;
			}
		}
		catch
		{
			ScoreMode = ScoreCategory.HiScores;
		}
		try
		{
			subNode = node.SelectSingleNode(StringTable.Get(1909445805));
			if (!Enum.TryParse<GameMode2>(subNode.InnerText, out Mode))
			{
				Mode = GameMode2.Arcade;
			}
		}
		catch
		{
			Mode = GameMode2.Arcade;
		}
		try
		{
			subNode = node.SelectSingleNode(StringTable.Get(1909449588));
			Visible = subNode.InnerText == StringTable.Get(1909445246);
		}
		catch
		{
			Visible = true;
		}
		subNode = node.SelectSingleNode(StringTable.Get(1909449577));
		if (!Guid.TryParse(subNode.InnerText, out ParentId))
		{
			ParentId = Guid.Empty;
		}
		subNode = node.SelectSingleNode(StringTable.Get(1909449561));
		if (!Enum.TryParse<LevelType>(subNode.InnerText, out Difficulty))
		{
			Difficulty = LevelType.Normal;
		}
		subNode = node.SelectSingleNode(StringTable.Get(1909445088));
		if (!Enum.TryParse<LevelProgression>(subNode.InnerText, out LevelAdvance))
		{
			LevelAdvance = LevelProgression.NextLevel;
		}
		PowerUps = new List<PowerUpType>();
		subNode = node.SelectSingleNode(StringTable.Get(1909449545));
		XmlNodeList powerUpsTypes = subNode.SelectNodes(StringTable.Get(1909442876));
		foreach (XmlNode powerUpsNode in powerUpsTypes)
		{
			PowerUps.Add((PowerUpType) Enum.Parse(typeof (PowerUpType), powerUpsNode.InnerText));
		}
		subNode = node.SelectSingleNode(StringTable.Get(1909449313));
		Controls = new ControlSettings(subNode);
		pendingControls = new ControlSettings(subNode);
		RecordedAttacks = new List<QueuedAction>();
		SpawnSpecs = new List<SettingsRecord>();
		XmlNodeList spawnNodes = node.SelectNodes(StringTable.Get(1909445263));
		foreach (XmlNode spawnNode in spawnNodes)
		{
			SpawnSpecs.Add(new SettingsRecord(spawnNode));
		}
	}

	/// <summary>
	/// Appends in call order with no sorting or duplicate check. Neither writer nor ExportLines
	/// outputs this list, and both XML constructors start it empty.
	/// </summary>
	public void RecordAttack(int time, ActionKind kind)
	{
		RecordedAttacks.Add(new QueuedAction(time, kind));
	}

	/// <summary>
	/// Обжмякает данные уровней, то бишь переносит черновик в истину.
	/// </summary>
	public void RefreshControls()
	{
		// Only Controls changes. pendingControls keeps its own instance for further edits.
		Controls = pendingControls.Clone();
	}

	/// <summary>
	/// Reads the text fields with the same required nodes and fallbacks as the full XML
	/// constructor. It can be paired with the constructor that skips them.
	/// </summary>
	public void ReadTextFields(XmlNode node)
	{
		XmlNode subNode = node.SelectSingleNode(StringTable.Get(1909442642));
		Title = subNode.InnerText;
		subNode = node.SelectSingleNode(StringTable.Get(1909449531));
		Description = subNode.InnerText;
		try
		{
			subNode = node.SelectSingleNode(StringTable.Get(1909449509));
			UsesCustomTitle = subNode.InnerText == StringTable.Get(1909445246);
			if (UsesCustomTitle)
			{
				subNode = node.SelectSingleNode(StringTable.Get(1909449494));
				CustomTitle = subNode.InnerText;
			}
		}
		catch
		{
			UsesCustomTitle = false;
			CustomTitle = string.Empty;
		}
		try
		{
			subNode = node.SelectSingleNode(StringTable.Get(1909449476));
			DisplayTitle = subNode.InnerText;
		}
		catch
		{
			DisplayTitle = Title;
		}
	}

	/// <summary>
	/// Creates its own child element under parentNode holding the id and text fields. CustomTitle
	/// is written even when UsesCustomTitle is false. Bools are written with bool.ToString, giving
	/// "True"/"False".
	/// </summary>
	public void WriteBasicFields(XmlDocument doc, XmlNode parentNode)
	{
		XmlElement userNode = doc.CreateElement(StringTable.Get(1909449656));
		parentNode.AppendChild(userNode);
		XmlElement element = doc.CreateElement(StringTable.Get(1909449413));
		XmlText text = doc.CreateTextNode(Id.ToString());
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909442642));
		text = doc.CreateTextNode(Title);
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909449531));
		text = doc.CreateTextNode(Description);
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909449476));
		text = doc.CreateTextNode(DisplayTitle);
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909449509));
		text = doc.CreateTextNode(UsesCustomTitle.ToString());
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909449494));
		text = doc.CreateTextNode(CustomTitle);
		userNode.AppendChild(element);
		element.AppendChild(text);
		userNode.AppendChild(element);
	}

	/// <summary>
	/// Сохранение данных в XML
	/// </summary>
	/// <param name="doc">Xml документ</param>
	/// <param name="parentNode">Основной узел. В него будут добавлены все нужные атрибуты.</param>
	public void WriteSettings(XmlDocument doc, XmlNode parentNode)
	{
		// Writes the non-text fields into a new child of parentNode. The shown readers locate each
		// element with SelectSingleNode by name, so they do not depend on element order. Enums are
		// written by name, which the constructors' TryParse and Parse calls read back.
		XmlElement userNode = doc.CreateElement(StringTable.Get(1909449656));
		parentNode.AppendChild(userNode);
		XmlElement element = doc.CreateElement(StringTable.Get(1909449428));
		XmlText text = doc.CreateTextNode(Enabled.ToString());
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909449588));
		text = doc.CreateTextNode(Visible.ToString());
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909449413));
		text = doc.CreateTextNode(Id.ToString());
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909449577));
		text = doc.CreateTextNode(ParentId.ToString());
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909449561));
		text = doc.CreateTextNode(Difficulty.ToString());
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909445805));
		text = doc.CreateTextNode(Mode.ToString());
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909449298));
		text = doc.CreateTextNode(ScoreMode.ToString());
		userNode.AppendChild(element);
		element.AppendChild(text);
		element = doc.CreateElement(StringTable.Get(1909445088));
		text = doc.CreateTextNode(LevelAdvance.ToString());
		userNode.AppendChild(element);
		element.AppendChild(text);
		// An empty PowerUps list still writes the wrapper element. On read, SelectNodes then
		// yields no entries.
		element = doc.CreateElement(StringTable.Get(1909449545));
		XmlNode powerUpsNode;
		foreach (PowerUpType powerup in PowerUps)
		{
			powerUpsNode = doc.CreateElement(StringTable.Get(1909442876));
			text = doc.CreateTextNode(powerup.ToString());
			element.AppendChild(powerUpsNode);
			powerUpsNode.AppendChild(text);
		}
		userNode.AppendChild(element);
		// Only the live Controls are written. On load, both control sets are rebuilt from this one
		// element.
		Controls.WriteXml(doc, userNode);
		// Spawn records go directly under userNode, matching where the constructors look for them.
		foreach (SettingsRecord spec in SpawnSpecs)
		{
			spec.AppendXmlElement(doc, userNode);
		}
	}

	/// <summary>
	/// Разбивает текст по строкам и обрамляет каждую строку
	/// </summary>
	/// <param name="s">Исходная строка</param>
	/// <returns>Результирующая строка</returns>
	public string FormatMultiline(string s)
	{
		// Only Environment.NewLine splits lines, so text using another line ending stays one line.
		// Each line is wrapped in one string-table delimiter, and every line after the first is
		// preceded by a separator entry. Example: two lines "a" and "b" give D+a+D+S+D+b+D. An
		// empty string still yields one wrapped empty line.
		string[] lines = s.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
		string result = string.Empty;
		bool firstLine = true;
		foreach (string line in lines)
		{
			if (!firstLine) result += StringTable.Get(1909449638);
			result += StringTable.Get(1909449606) + line + StringTable.Get(1909449606);
			if (firstLine) firstLine = false;
		}
		return result;
	}

	public void ExportLines(List<string> list)
	{
		// Lines go out in a fixed order: scalar fields, text fields, power-ups, then the lines
		// added by Controls and each spawn record.
		list.Add(StringTable.Get(1909449726) + Enabled.ToString().ToLower() + StringTable.Get(1909449321));
		list.Add(StringTable.Get(1909449702) + Visible.ToString().ToLower() + StringTable.Get(1909449321));
		list.Add(StringTable.Get(1909449682) + Id.ToString() + StringTable.Get(1909451827));
		list.Add(StringTable.Get(1909451813) + ParentId.ToString() + StringTable.Get(1909451827));
		list.Add(StringTable.Get(1909451776) + Difficulty.ToString() + StringTable.Get(1909449321));
		list.Add(StringTable.Get(1909451873) + Mode.ToString() + StringTable.Get(1909449321));
		list.Add(StringTable.Get(1909451967) + ScoreMode.ToString() + StringTable.Get(1909449321));
		list.Add(StringTable.Get(1909451927) + LevelAdvance.ToString() + StringTable.Get(1909449321));

		list.Add(StringTable.Get(1909452012) + Title + StringTable.Get(1909451988));
		// Only Description and CustomTitle pass through FormatMultiline. Title and DisplayTitle
		// are emitted as-is.
		list.Add(StringTable.Get(1909451981) + FormatMultiline(Description) + StringTable.Get(1909449321));
		list.Add(StringTable.Get(1909452083) + DisplayTitle + StringTable.Get(1909451988));
		list.Add(StringTable.Get(1909452048) + UsesCustomTitle.ToString() + StringTable.Get(1909449321));
		// The custom title line is emitted only when the flag is set.
		if (UsesCustomTitle)
		{
			list.Add(StringTable.Get(1909452152) + FormatMultiline(CustomTitle) + StringTable.Get(1909451988));
		}
		foreach (PowerUpType powerup in PowerUps)
		{
			list.Add(StringTable.Get(1909452131) + powerup.ToString() + StringTable.Get(1909452208));
		}
		Controls.ExportLines(list);
		foreach (SettingsRecord spec in SpawnSpecs)
		{
			spec.AddSummaryLine(list);
		}
	}

	public int Score;

	public bool Enabled;

	public bool Visible;

	public ScoreCategory ScoreMode;

	public bool UsesCustomTitle;

	public string CustomTitle;

	public string DisplayTitle;

	public string Title;

	public string Description;

	/// <summary>
	/// PagedItemMenu passes this id to each item button and reports it back as ClickedItemId.
	/// </summary>
	public Guid Id;

	public Guid ParentId;

	public LevelType Difficulty;

	public LevelProgression LevelAdvance;

	public GameMode2 Mode;

	public FireMode FireMode;

	public ControlSettings Controls;

	/// <summary>
	/// The editable copy of the controls. It reaches Controls only through RefreshControls.
	/// </summary>
	private ControlSettings pendingControls;

	public List<PowerUpType> PowerUps;

	public List<SettingsRecord> SpawnSpecs;

	public string Comment;

	public string Note;

	/// <summary>
	/// Kept in memory only; see RecordAttack.
	/// </summary>
	public List<QueuedAction> RecordedAttacks;
}
