/*
 * Shows a pop-up listing the items in a tech cache and, when its button is pressed, hands them to
 * the player fleet. ShowWindow or TriggerVal open it only for a value equal to MessageNumber,
 * while OpenMenu always opens it. Each of these paths first rebuilds the localized texts through
 * SetLanguage, and OnGUI then draws the window. Hovering over the cache changes the cursor only
 * while a player unit is within radar range.
 */
using System;

using UnityEngine;

[System.Serializable]
public class TechCache : MonoBehaviour
{
	public GameObject[] Items;
	public bool ShowMessage;
	public string[] TextString = new string[]{"A tech cache has been found!\nIt contains the following:", " Es wurde ein Technologielager gefunden.\nEs enthält folgendes:", "Найден склад технологий.\nВ нем хранится:"};
	public string[] CloseTextString = new string[]{"Recover", "Bergen", "Забрать"};
	public string Text;
	public string CloseText;
	public int Language;
	public GUISkin SkinG;
	public int MessageNumber = 30;
	[System.NonSerialized]
	public static Rect windowRect = new Rect(200, 200, 350, 200);
	
	public virtual void  Start ()
	{
		SetLanguage(Language);
	}
	
	public virtual void  ShowWindow ( int val  )
	{
		if ((val == MessageNumber) == true)
		{
			ShowMessage = true;
			SetLanguage(Language);
		}
	}
	
	public virtual void  OpenMenu ()
	{
		ShowMessage = true;
		SetLanguage(Language);
	}
	
	public virtual void  TriggerVal ( int val  )
	{
		if ((val == MessageNumber) == true)
		{
			ShowMessage = true;
			SetLanguage(Language);
		}
	}
	
	/// <summary>
	/// Language must be 0, 1 or 2, because only those values load a file; any other value leaves
	/// the loaded text null. For example, 1 reads "TextFiles/Buttons &amp; Labels1" and
	/// "TextFiles/Various files1".
	/// </summary>
	public virtual void  SetLanguage ( int val  )
	{
		Language = val;

		string AppendedString = "TextFiles/Buttons & Labels";
		string Words = null;
		// Load in Buttons and Labels text for appropriate language!
		if ((Language == 0) == true)
		{
			Words = ((Resources.Load(AppendedString, typeof(TextAsset))) as TextAsset).text;
		}
		if ((Language == 1) == true)
		{
			Words = ((Resources.Load((AppendedString + "1"), typeof(TextAsset))) as TextAsset).text;
		}
		if ((Language == 2) == true)
		{
			Words = ((Resources.Load((AppendedString + "2"), typeof(TextAsset))) as TextAsset).text;
		}
		string[] splitWords = Words.Split(new char[]{"\n"[0]});
		// The 80th line of the buttons file (index 79) becomes the close button label.
		CloseText =  (splitWords[79]);
		
		//***Split Text Down into relevant chunks***
		AppendedString = "TextFiles/Various files";
		string OpenFile = null;
		// Which language to load in...
		if ((Language == 0) == true)
		{
			OpenFile = ((Resources.Load(AppendedString, typeof(TextAsset))) as TextAsset).text;
		}
		if ((Language == 1) == true)
		{
			OpenFile = ((Resources.Load((AppendedString + "1"), typeof(TextAsset))) as TextAsset).text;
		}
		if ((Language == 2) == true)
		{
			OpenFile = ((Resources.Load((AppendedString + "2"), typeof(TextAsset))) as TextAsset).text;
		}
		string End = "*****Tech cache.txt*****";
		
		// The header is the text after the marker: skip the marker and one more character, then
		// five more characters, and keep everything up to the first colon. Text is rebuilt on
		// every call, so repeated calls do not stack item names.
		int EndIndex = OpenFile.IndexOf(End);
		OpenFile = OpenFile.Substring((EndIndex + End.Length + 1));
		
		OpenFile = OpenFile.Substring(5);
		
		OpenFile = OpenFile.Substring(0, OpenFile.IndexOf(":"));
		Text = OpenFile;
		foreach (GameObject item  in Items)
		{
			Text += ("\n" + ((FactoryInfo)item.GetComponent(typeof(FactoryInfo))).Name);
		}
	}
	
	public virtual void  CloseAll ()
	{
		ShowMessage = false;
	}
	
	public virtual void  CloseWindow ( int val  )
	{
		if ((val == MessageNumber) == true)
		{
			ShowMessage = false;
		}
	}
	
	public virtual void  OnMouseEnter ()
	{
		if (SomeOneWithinDistance() == false)
		{
			return;
		}
		GameObject.Find("Cameras").SendMessage("SetCursorToInfo", true);
	}
	
	public virtual void  OnMouseExit ()
	{
		GameObject.Find("Cameras").SendMessage("SetCursorToStandard", true);
	}
	
	/// <summary>
	/// Returns false when no units are selected. Otherwise it returns true once any live unit in
	/// PlayerUnitsList is closer than that unit's own RadarRange. Destroyed entries fail Unity's
	/// object test and are skipped.
	/// </summary>
	public virtual bool  SomeOneWithinDistance ()
	{
		if (UnitManager.GetInstance().selectedPlayerUnitsList.length == 0)
		{
			
		}
		else
		{
			float minDist = 5000;
			foreach (GameObject ship  in UnitManager.GetInstance().PlayerUnitsList)
			{
				if ((ship) == true)
				{
					minDist = Vector3.Distance(ship.transform.position, transform.position);
					if ((minDist < ((ShipStats)ship.GetComponent(typeof(ShipStats))).RadarRange) == true)
					{
						return true;
					}
				}
			}
			return false;
		}
		return false;
	}
	
	public virtual void  OnGUI ()
	{
		GUI.skin = SkinG;
		if (ShowMessage == true)
		{
			windowRect = GUI.Window(95359, windowRect, DoMyWindow, "Tech cache");
		}
	}
	
	public virtual void  DoMyWindow ( int windowID  )
	{
		GUILayout.BeginVertical();
		GUILayout.Label((Text));
		GUILayout.FlexibleSpace();
		// This button is the only shown path that calls AddToFleet; CloseAll and CloseWindow hide
		// the window without recovering anything.
		if (GUILayout.Button((CloseText)))
		{
			ShowMessage = false;
			AddToFleet();
		}
		GUILayout.EndVertical();
	}
	
	public virtual void  AddToFleet ()
	{
		((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).AddToFactoryObjects(Items);
		SendMessage("ApplyPressureDamage", 100);
	}
}
