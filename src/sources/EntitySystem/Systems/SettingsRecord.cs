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
	
	public SettingsRecord(XmlNode system){
		CenterX = Int32.Parse(system["musicLevel"].InnerText);
		CenterY = Int32.Parse(system["effectsLevel"].InnerText);
		CenterZ = Int32.Parse(system["soundsLevel"].InnerText);
		HalfDepth = Int32.Parse(system["volumeStep"].InnerText);
		HalfWidth = Int32.Parse(system["sensivity"].InnerText);
		HalfHeight = Int32.Parse(system["sensivityStep"].InnerText);
		BonusOdds = Int32.Parse(system["version"].InnerText);
		
		try{
			IsSingleBlock = system["cheatMode"].InnerText == "True";
		}catch{
			IsSingleBlock = false;		
		}
		
		//parse the mode, falling back to the default one
		XmlNode mode = system["mouseMode"];
		if(mode == null || !Enum.TryParse<BlockType>(mode.InnerText, out this.Block)){
			this.Block = BlockType.Reproducing;
		}
	}
	
	public void AddSummaryLine(List<String> stringList){
		stringList.Add("<IOLevel>"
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
	
	public void AppendXmlElement(XmlDocument document, XmlNode system){
		XmlElement systems = document.CreateElement("IOset");
		
		XmlElement data = document.CreateElement("musicLevel");
		XmlText text = document.CreateTextNode(CenterX.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);

		data = document.CreateElement("effectsLevel");
		text = document.CreateTextNode(CenterY.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);
		
		data = document.CreateElement("soundsLevel");
		text = document.CreateTextNode(CenterZ.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);

		data = document.CreateElement("sensivity");
		text = document.CreateTextNode(HalfWidth.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);
		
		data = document.CreateElement("volumeStep");
		text = document.CreateTextNode(HalfDepth.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);
		
		data = document.CreateElement("sensivityStep");
		text = document.CreateTextNode(HalfHeight.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);

		data = document.CreateElement("version");
		text = document.CreateTextNode(BonusOdds.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);		
		
		data = document.CreateElement("cheatMode");
		text = document.CreateTextNode(IsSingleBlock.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);		
		
		data = document.CreateElement("mouseMode");
		text = document.CreateTextNode(Block.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);

		system.AppendChild(systems);
	}
}
