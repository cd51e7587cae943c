/*
 * Holds nine integer, flag and BlockType settings and moves them between memory, an XML element
 * and a one-line text summary. The XmlNode constructor reads child elements whose names differ
 * from the field names. AppendXmlElement writes an IOset element with those same names, so an
 * element it writes can be read back by that constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public sealed class SettingsRecord{
	public int CenterX;
	public int CenterY;
	public int CenterZ;
	public int HalfDepth;
	public int HalfWidth;
	public int HalfHeight;
	public BlockType Block;
	public int BonusOdds;
	public bool IsSingleBlock;
	
	
	public SettingsRecord(int centerX, int centerY, int centerZ, int halfWidth, int halfDepth, int halfHeight, BlockType block, int bonusOdds, bool isSingleBlock){
		CenterX = centerX;
		CenterY = centerY;
		CenterZ = centerZ;
		HalfWidth = halfWidth;
		HalfDepth = halfDepth;
		HalfHeight = halfHeight;
		Block = block;
		BonusOdds = bonusOdds;
		IsSingleBlock = isSingleBlock;
	}
	
	/// <summary>
	/// Each numeric child must exist and hold an integer. A missing element fails on null InnerText
	/// and non-numeric text makes Int32.Parse throw; either one aborts construction. Only cheatMode
	/// and mouseMode may be absent.
	/// </summary>
	public SettingsRecord(XmlNode spawnNode){
		CenterX = Int32.Parse(spawnNode["musicLevel"].InnerText);
		CenterY = Int32.Parse(spawnNode["effectsLevel"].InnerText);
		CenterZ = Int32.Parse(spawnNode["soundsLevel"].InnerText);
		HalfDepth = Int32.Parse(spawnNode["volumeStep"].InnerText);
		// HalfDepth comes from volumeStep and HalfWidth from sensivity, which matches what
		// AppendXmlElement writes.
		HalfWidth = Int32.Parse(spawnNode["sensivity"].InnerText);
		HalfHeight = Int32.Parse(spawnNode["sensivityStep"].InnerText);
		BonusOdds = Int32.Parse(spawnNode["version"].InnerText);
		
		try{
			// A case-sensitive match against "True", the text that bool.ToString writes; any other
			// text gives false, and the catch covers a missing element.
			IsSingleBlock = spawnNode["cheatMode"].InnerText == "True";
		}catch{
			IsSingleBlock = false;		
		}
		
		//parse the block type, falling back to the default one
		XmlNode blockNode = spawnNode["mouseMode"];
		// A missing element or text that is not a BlockType falls back to Reproducing. TryParse
		// also accepts a numeric string.
		if(blockNode == null || !Enum.TryParse<BlockType>(blockNode.InnerText, out this.Block)){
			this.Block = BlockType.Reproducing;
		}
	}
	
	/// <summary>
	/// Appends one line in constructor parameter order. For example, 1, 2, 3, 4, 5, 6, Reproducing,
	/// 7, false gives "&lt;IOLevel&gt;1;2;3;4;5;6;Reproducing;7;False&lt;/IOLevel&gt;".
	/// </summary>
	public void AddSummaryLine(List<String> lines){
		lines.Add("<IOLevel>"
										+CenterX+";"
										+CenterY+";"
										+CenterZ+";"
										+HalfWidth+";"
										+HalfDepth+";"
										+HalfHeight+";"
										+Block+";"
										+BonusOdds+";"
										+IsSingleBlock
										+"</IOLevel>"
										);		
	}
	
	/// <summary>
	/// Builds the whole IOset element while it is detached and attaches it to parent at the end.
	/// Parent must belong to document, because every node is created by it.
	/// </summary>
	public void AppendXmlElement(XmlDocument document, XmlNode parent){
		XmlElement spawnElement = document.CreateElement("IOset");
		
		XmlElement data = document.CreateElement("musicLevel");
		XmlText text = document.CreateTextNode(CenterX.ToString());
		spawnElement.AppendChild(data);
		data.AppendChild(text);

		data = document.CreateElement("effectsLevel");
		text = document.CreateTextNode(CenterY.ToString());
		spawnElement.AppendChild(data);
		data.AppendChild(text);
		
		data = document.CreateElement("soundsLevel");
		text = document.CreateTextNode(CenterZ.ToString());
		spawnElement.AppendChild(data);
		data.AppendChild(text);

		data = document.CreateElement("sensivity");
		text = document.CreateTextNode(HalfWidth.ToString());
		spawnElement.AppendChild(data);
		data.AppendChild(text);
		
		data = document.CreateElement("volumeStep");
		text = document.CreateTextNode(HalfDepth.ToString());
		spawnElement.AppendChild(data);
		data.AppendChild(text);
		
		data = document.CreateElement("sensivityStep");
		text = document.CreateTextNode(HalfHeight.ToString());
		spawnElement.AppendChild(data);
		data.AppendChild(text);

		data = document.CreateElement("version");
		text = document.CreateTextNode(BonusOdds.ToString());
		spawnElement.AppendChild(data);
		data.AppendChild(text);		
		
		data = document.CreateElement("cheatMode");
		text = document.CreateTextNode(IsSingleBlock.ToString());
		spawnElement.AppendChild(data);
		data.AppendChild(text);		
		
		data = document.CreateElement("mouseMode");
		text = document.CreateTextNode(Block.ToString());
		spawnElement.AppendChild(data);
		data.AppendChild(text);

		parent.AppendChild(spawnElement);
	}
}
