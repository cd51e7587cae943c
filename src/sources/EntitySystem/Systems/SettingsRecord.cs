using System;
using System.Collections.Generic;
using System.Xml;

public sealed class SettingsRecord{
	public int musicLevel;
	public int Lives;
	public int Speed;
	public int Range;
	public int Cooldown;
	public int Power;
	public BlockType Mode;
	public int Score;
	public bool IsEnabled;
	
	
	public SettingsRecord(int newMusicLevel, int newLives, int newSpeed, int newCooldown, int newRange, int newPower, BlockType newMode, int newScore, bool newIsEnabled){
		musicLevel = newMusicLevel;
		Lives = newLives;
		Speed = newSpeed;
		Cooldown = newCooldown;
		Range = newRange;
		Power = newPower;
		Mode = newMode;
		Score = newScore;
		IsEnabled = newIsEnabled;
	}
	
	public SettingsRecord(XmlNode system){
		musicLevel = Int32.Parse(system["musicLevel"].InnerText);
		Lives = Int32.Parse(system["effectsLevel"].InnerText);
		Speed = Int32.Parse(system["soundsLevel"].InnerText);
		Range = Int32.Parse(system["volumeStep"].InnerText);
		Cooldown = Int32.Parse(system["sensivity"].InnerText);
		Power = Int32.Parse(system["sensivityStep"].InnerText);
		Score = Int32.Parse(system["version"].InnerText);
		
		try{
			IsEnabled = system["cheatMode"].InnerText == "True";
		}catch{
			IsEnabled = false;		
		}
		
		//parse the mode, falling back to the default one
		XmlNode mode = system["mouseMode"];
		if(mode == null || !Enum.TryParse<BlockType>(mode.InnerText, out this.Mode)){
			this.Mode = BlockType.Reproducing;
		}
	}
	
	public void AddSummaryLine(List<String> stringList){
		stringList.Add("<IOLevel>"
										+musicLevel+";"
										+Lives+";"
										+Speed+";"
										+Cooldown+";"
										+Range+";"
										+Power+";"
										+Mode+";"
										+Score+";"
										+IsEnabled
										+"</IOLevel>"
										);		
	}
	
	public void AppendXmlElement(XmlDocument document, XmlNode system){
		XmlElement systems = document.CreateElement("IOset");
		
		XmlElement data = document.CreateElement("musicLevel");
		XmlText text = document.CreateTextNode(musicLevel.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);

		data = document.CreateElement("effectsLevel");
		text = document.CreateTextNode(Lives.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);
		
		data = document.CreateElement("soundsLevel");
		text = document.CreateTextNode(Speed.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);

		data = document.CreateElement("sensivity");
		text = document.CreateTextNode(Cooldown.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);
		
		data = document.CreateElement("volumeStep");
		text = document.CreateTextNode(Range.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);
		
		data = document.CreateElement("sensivityStep");
		text = document.CreateTextNode(Power.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);

		data = document.CreateElement("version");
		text = document.CreateTextNode(Score.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);		
		
		data = document.CreateElement("cheatMode");
		text = document.CreateTextNode(IsEnabled.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);		
		
		data = document.CreateElement("mouseMode");
		text = document.CreateTextNode(Mode.ToString());
		systems.AppendChild(data);
		data.AppendChild(text);

		system.AppendChild(systems);
	}
}
