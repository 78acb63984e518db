/*
 * Shows a localized message window when asked with its message number. The text comes from a
 * per-language resource file: SetLanguage finds this object's entry by level name, object name and
 * MessageNumber, then extracts the body and the window title. ShowWindow and TriggerVal open the
 * window and reload the text in the language saved in PlayerPrefs. CloseWindow and CloseAll hide
 * it. While it is open, Update hides the window whenever the in-game menu's GUI is showing.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class messageWindow : MonoBehaviour
{
	public bool ShowMessage;

	[System.NonSerialized]
	public static string[] CloseTextString;

	public string[] TextString;

	public string Text;

	public string CloseText;

	public string EventMessageText;

	public int Language;

	public GUISkin SkinG;

	public int MessageNumber;

	/// <summary>
	/// Static, so all instances share one window position.
	/// </summary>
	[System.NonSerialized]
	public static Rect windowRect;

	protected InGameGUI InGameG;

	public bool MenuOpen;

	public messageWindow()
	{
		this.TextString = new string[]
		{
			"English",
			"German",
			"Russian"
		};
		this.EventMessageText = "Event Message";
		this.MessageNumber = 30;
		this.MenuOpen = true;
	}

	static messageWindow()
	{
		messageWindow.CloseTextString = new string[]
		{
			"Close",
			"schließen",
			"закрывать"
		};
		messageWindow.windowRect = new Rect(230f, 200f, 350f, 200f);
	}

	public virtual void Start()
	{
		// A saved language takes precedence; the serialized value serves only as the default when
		// nothing is saved.
		this.Language = PlayerPrefs.GetInt("Language", this.Language);
		this.SetLanguage(this.Language);
		this.InGameG = (InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI));
	}

	public virtual void ShowWindow(int val)
	{
		if (val == this.MessageNumber)
		{
			this.ShowMessage = true;
			this.Language = PlayerPrefs.GetInt("Language", this.Language);
			this.SetLanguage(this.Language);
		}
	}

	public virtual void TriggerVal(int val)
	{
		if (val == this.MessageNumber)
		{
			this.ShowMessage = true;
			this.Language = PlayerPrefs.GetInt("Language", this.Language);
			this.SetLanguage(this.Language);
		}
	}

	public virtual void SetLanguage(int val)
	{
		this.Language = val;
		// The language indexes the three close-button captions, so a value other than 0, 1 or 2
		// throws here.
		this.CloseText = messageWindow.CloseTextString[this.Language];
		TextAsset textAsset = null;
		string levelName = Application.loadedLevelName;
		string file = "AllSceneFiles";
		if (this.Language == 0 && Resources.Load("TextFiles/" + file, typeof(TextAsset)))
		{
			textAsset = (TextAsset)Resources.Load("TextFiles/" + file, typeof(TextAsset));
		}
		// Languages 1 and 2 use a file with their number appended and fall back to the base file
		// when that file is absent.
		if (this.Language == 1)
		{
			if (Resources.Load("TextFiles/" + file + "1", typeof(TextAsset)))
			{
				textAsset = (TextAsset)Resources.Load("TextFiles/" + file + "1", typeof(TextAsset));
			}
			else
			{
				textAsset = (TextAsset)Resources.Load("TextFiles/" + file, typeof(TextAsset));
			}
		}
		if (this.Language == 2)
		{
			if (Resources.Load("TextFiles/" + file + "2", typeof(TextAsset)))
			{
				textAsset = (TextAsset)Resources.Load("TextFiles/" + file + "2", typeof(TextAsset));
			}
			else
			{
				textAsset = (TextAsset)Resources.Load("TextFiles/" + file, typeof(TextAsset));
			}
		}
		string content = textAsset.text;
		// Entries are keyed as level/object-MessageWindow-number, for example
		// Level1/Beacon-MessageWindow-30, and the entry runs until #ENDOFFILE#.
		file = levelName + "/" + this.transform.name + "-MessageWindow-" + this.MessageNumber;
		content = content.Substring(content.IndexOf(file));
		content = content.Substring(0, content.IndexOf("#ENDOFFILE#"));
		int index = content.IndexOf("Text:") + "Text:".Length;
		this.Text = content.Substring(index);
		// The body is everything after Text: up to the next star; for example, Text:Hello* gives
		// Hello.
		this.Text = this.Text.Substring(0, this.Text.IndexOf("*"));
		this.Text = this.Text.Replace("*", string.Empty);
		index = content.IndexOf("EventTextString:") + "EventTextString:".Length;
		this.EventMessageText = content.Substring(index);
		// Skips one character after the label and takes a length equal to the star's index, so the
		// star is included. For example, in " Alert*" the star is at 6, giving "Alert*", and the
		// Replace then removes the star.
		this.EventMessageText = this.EventMessageText.Substring(1, this.EventMessageText.IndexOf("*"));
		this.EventMessageText = this.EventMessageText.Replace("*", string.Empty);
	}

	public virtual void CloseAll()
	{
		this.ShowMessage = false;
	}

	public virtual void CloseWindow(int val)
	{
		if (val == this.MessageNumber)
		{
			this.ShowMessage = false;
		}
	}

	public virtual void Update()
	{
		if (this.ShowMessage)
		{
			this.MenuOpen = !this.InGameG.showGUI;
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = this.SkinG;
		if (this.ShowMessage && this.MenuOpen)
		{
			messageWindow.windowRect = GUI.Window(95359, messageWindow.windowRect, new GUI.WindowFunction(this.DoMyWindow), this.EventMessageText);
			GUI.BringWindowToFront(95359);
		}
	}

	public virtual void DoMyWindow(int windowID)
	{
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.Label(this.Text, new GUILayoutOption[0]);
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(this.CloseText, new GUILayoutOption[0]))
		{
			this.ShowMessage = false;
		}
		GUILayout.EndVertical();
	}

	public virtual void Main()
	{
	}
}
