/*
 * Maps each GameAction to a keyboard key and, for some actions, a gamepad button, held in two
 * static dictionaries shared by every caller. The static constructor fills them on first use,
 * either from the config file under ContentLoader.SaveFolder or, when that file is absent, from
 * built-in defaults. SetKeyBinding changes only the keyboard map in memory. SaveBindings writes
 * both maps back to the same path in the layout LoadBindings reads. The getters throw for an
 * action with no entry, and InputState's action queries call them directly.
 */
using System;
using Microsoft.Xna.Framework.Input;
using System.Xml;
using System.Collections.Generic;
using Voxterium.Input;

public static class InputBindings{
	/// <summary>
	/// Keyed by action, so each action has at most one key, though several actions may share a key.
	/// </summary>
	private static Dictionary<GameAction, Keys> keyboardMapping = new Dictionary<GameAction, Keys>();
	private static Dictionary<GameAction, Buttons> gamepadMapping = new Dictionary<GameAction, Buttons>();
	
	/// <summary>
	/// Runs once, before the first member access, so the maps are filled before any lookup.
	/// </summary>
	static InputBindings(){
		LoadBindings();
	}
	
	public static void LoadBindings(){
		// Cleared first so that a reload replaces the entries instead of failing on Add for an
		// action already present.
		keyboardMapping.Clear();
		gamepadMapping.Clear();
		
		if(ContentLoader.FileExists(ContentLoader.SaveFolder+ContentLoader.ConfigFile)){
			XmlDocument document=new XmlDocument();
			// With no resolver, loading does not fetch external resources such as a referenced
			// DTD.
			document.XmlResolver = null;
			document.Load(ContentLoader.SaveFolder+ContentLoader.ConfigFile);
			XmlNode root = document.DocumentElement;
		
			//load keyboard configuration
			XmlNode section = root.SelectSingleNode("keyboardConfig");
			// If the keyboardConfig or gamepadConfig section is missing, SelectSingleNode returns
			// null and the next call on it throws.
			XmlNodeList entries = section.SelectNodes("key");
		
			foreach (XmlNode entry in entries)
			{
				// Enum.Parse throws on an unknown or empty name, and Add throws on a repeated
				// action. Either one aborts the load and leaves the maps partly filled.
				GameAction action = (GameAction)Enum.Parse(typeof(GameAction), entry["action"].InnerText);
				Keys key = (Keys)Enum.Parse(typeof(Keys), entry["value"].InnerText);
				keyboardMapping.Add(action, key);
			}
			
			//load gamepad configuration
			section = root.SelectSingleNode("gamepadConfig");
			entries = section.SelectNodes("key");
		
			foreach (XmlNode entry in entries)
			{
				GameAction action = (GameAction)Enum.Parse(typeof(GameAction), entry["action"].InnerText);
				Buttons button = (Buttons)Enum.Parse(typeof(Buttons), entry["value"].InnerText);
				gamepadMapping.Add(action, button);
			}
		}else{
			// The defaults bind fifteen actions to keys but only Fire, Push and Pop to gamepad
			// buttons.
			keyboardMapping.Add(GameAction.MoveDown, Keys.Down);
			keyboardMapping.Add(GameAction.MoveUp, Keys.Up);
			keyboardMapping.Add(GameAction.MoveLeft, Keys.Left);
			keyboardMapping.Add(GameAction.MoveRight, Keys.Right);
			keyboardMapping.Add(GameAction.MoveForward, Keys.Z);
			keyboardMapping.Add(GameAction.MoveBackward, Keys.X);
			keyboardMapping.Add(GameAction.Fire, Keys.Space);
			keyboardMapping.Add(GameAction.Push, Keys.C);
			keyboardMapping.Add(GameAction.Pop, Keys.V);
			keyboardMapping.Add(GameAction.Pause, Keys.Escape);
			keyboardMapping.Add(GameAction.Music, Keys.Q);
			keyboardMapping.Add(GameAction.DecreaseSensitivity, Keys.D1);
			keyboardMapping.Add(GameAction.IncreaseSensitivity, Keys.D2);
			keyboardMapping.Add(GameAction.SaveSettings, Keys.D3);
			keyboardMapping.Add(GameAction.Cheat, Keys.F12);
			
			gamepadMapping.Add(GameAction.Fire, Buttons.LeftTrigger);
			gamepadMapping.Add(GameAction.Push, Buttons.RightShoulder);
			gamepadMapping.Add(GameAction.Pop, Buttons.LeftShoulder);
		}						
	}
	
	public static void SaveBindings(){
		XmlDocument document=new XmlDocument();
		XmlDeclaration dec = document.CreateXmlDeclaration("1.0", "UTF-8", null);
		// DocumentElement is still null here, so the declaration is appended as the first node,
		// before the root is added.
		document.InsertBefore(dec, document.DocumentElement);
		
		XmlElement root = document.CreateElement("settings");
		document.AppendChild(root);
		XmlElement section = document.CreateElement("keyboardConfig");
		root.AppendChild(section);
	
		// Each binding becomes a key element holding action and value children that carry the enum
		// names. This is the shape LoadBindings parses.
		foreach(KeyValuePair<GameAction, Keys> binding in keyboardMapping){
			XmlElement entry = document.CreateElement("key");
			
			XmlElement data = document.CreateElement("action");
			XmlText text = document.CreateTextNode(binding.Key.ToString());
			entry.AppendChild(data);
			data.AppendChild(text);
			
			data = document.CreateElement("value");
			text = document.CreateTextNode(binding.Value.ToString());
			entry.AppendChild(data);
			data.AppendChild(text);
			section.AppendChild(entry);
		}
		
		section = document.CreateElement("gamepadConfig");
		root.AppendChild(section);
		
		foreach(KeyValuePair<GameAction, Buttons> binding in gamepadMapping){
			XmlElement entry = document.CreateElement("key");
			
			XmlElement data = document.CreateElement("action");
			XmlText text = document.CreateTextNode(binding.Key.ToString());
			entry.AppendChild(data);
			data.AppendChild(text);
			
			data = document.CreateElement("value");
			text = document.CreateTextNode(binding.Value.ToString());
			entry.AppendChild(data);
			data.AppendChild(text);
			section.AppendChild(entry);
		}
		
		// Overwrites the file with a settings root holding only these two sections.
		document.Save(ContentLoader.SaveFolder+ContentLoader.ConfigFile);
	}
	
	public static void SetKeyBinding(GameAction action, Keys key){
		// The indexer adds a new action or replaces its key. The change is lost at the next
		// LoadBindings unless SaveBindings runs first.
		keyboardMapping[action] = key;
	}
	
	public static Buttons GetButtonBinding(GameAction action){
		// Throws KeyNotFoundException when the action has no button, and IsGamePadActionHeld and
		// IsGamePadActionPressed pass that exception on to their callers.
		return gamepadMapping[action];
	}
	
	public static Keys GetKeyBinding(GameAction action){
		return keyboardMapping[action];
	}
}
