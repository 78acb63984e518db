/*
 * Records dialog transcripts in five parallel arrays where index 0 is always the newest entry,
 * since every new record is added with unshift. StartStoring closes any open dialog and opens a
 * record with a header, date and id. AddToCurrentStorage appends lines to it, and EndStorate
 * stamps the end time. MessagesGui draws the records as buttons that expand to the full
 * transcript. Times come from the TimeControl component on the Gui object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class StoredDialogs : MonoBehaviour
{
	public Array StoredDialogName;
	public Array StoredDialogPlace;
	public Array StoredDialogDate;
	public Array StoredDialogString;
	public Array StoreDialogId;
	public int CurrentIdInUse;
	public GUISkin GSkin;
	public int selectedIdShow;
	public Vector2 ScrollB;
	protected string Line;
	public bool Maximized;
	public StoredDialogs()
	{
		StoredDialogName = new Array();
		StoredDialogPlace = new Array();
		StoredDialogDate = new Array();
		StoredDialogString = new Array();
		StoreDialogId = new Array();
		CurrentIdInUse = -1;
		selectedIdShow = -1;
	}

	public virtual void Start()
	{
	}

	/// <summary>
	/// Runs a sample sequence for one stored dialog, then prints the newest record after about four
	/// seconds.
	/// </summary>
	public virtual IEnumerator TestCode()
	{
		yield return new WaitForSeconds(2f);
		StartStoring("Test1", "Khaos Cloud");
		AddToCurrentStorage("Test1", "What do you do how now brown cow");
		yield return new WaitForSeconds(2f);
		AddToCurrentStorage("Test1", "What do you do how now brown cow 1234");
		EndStorate();
		print(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Name ", StoredDialogName[0]), " String: "), StoredDialogString[0]), " Date:"), StoredDialogDate[0]), " ID:"), StoreDialogId[0]));
	}

	public virtual void StartStoring(string Name, string Place)
	{
		// Closing first lets an open dialog finish before the new record takes index 0.
		CloseAndStoreOpenDialogs();
		print("Starting to store " + Name);
		StoredDialogName.unshift(Name);
		StoredDialogPlace.unshift(Place);
		StoredDialogString.unshift(Name + " " + Place + " " + ((TimeControl)(GameObject.Find("Gui").GetComponent(typeof(TimeControl)))).CurrentTime);
		StoredDialogDate.unshift(((TimeControl)(GameObject.Find("Gui").GetComponent(typeof(TimeControl)))).CurrentTime);
		// Ids grow from the newest id: an empty history gives 1, and a newest id of 4 gives 5.
		if (StoreDialogId.length == 0)
		{
			CurrentIdInUse = 1;
		}
		else
		{
			CurrentIdInUse = RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", StoreDialogId[0], 1));
		}
		StoreDialogId.unshift(CurrentIdInUse);
	}

	public virtual void CloseAndStoreOpenDialogs()
	{
		// With an active dialog, a DialogTreeScript on it is closed through its ForceClose
		// coroutine; without one, the trigger handler's ForceClose runs instead.
		if ((bool)(((ShipGUI2)(GameObject.Find("Gui").GetComponent(typeof(ShipGUI2)))).ActiveDialog))
		{
			print("here");
			if ((bool)((DialogTreeScript)(((ShipGUI2)(GameObject.Find("Gui").GetComponent(typeof(ShipGUI2)))).ActiveDialog.GetComponent(typeof(DialogTreeScript)))))
			{
				StartCoroutine_Auto(((DialogTreeScript)(((ShipGUI2)(GameObject.Find("Gui").GetComponent(typeof(ShipGUI2)))).ActiveDialog.GetComponent(typeof(DialogTreeScript)))).ForceClose());
			}
			else
			{
				((DialogTriggerHndlScript)(GameObject.Find("DialogTriggerHandler").GetComponent(typeof(DialogTriggerHndlScript)))).ForceClose();
			}
		}
	}

	/// <summary>
	/// Always writes to index 0, so it must follow StartStoring; each call appends a newline, then
	/// the name with a colon, then the text on its own line.
	/// </summary>
	public virtual void AddToCurrentStorage(string Name, string Dialog)
	{
		string a = Name + ":\n" + Dialog;
		StoredDialogString[0] = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", StoredDialogString[0], "\n"), a);
	}

	/// <summary>
	/// Marks the end with a dash and the current time, and clears CurrentIdInUse back to -1.
	/// </summary>
	public virtual void EndStorate()
	{
		StoredDialogString[0] = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", StoredDialogString[0], "\n"), " - "), ((TimeControl)(GameObject.Find("Gui").GetComponent(typeof(TimeControl)))).CurrentTime);
		CurrentIdInUse = -1;
	}

	public virtual void MessagesGui()
	{
		GUI.skin = GSkin;
		ScrollB = GUILayout.BeginScrollView(ScrollB);
		int i = 0;
		for (; i < StoredDialogName.length; i++)
		{
			// Clicking a record shows its transcript; clicking it again hides it, and only one
			// record is open at a time.
			if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(typeof(GUILayout), "Button", new object[] { Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", StoredDialogName[i], " "), StoredDialogDate[i]) }, typeof(MonoBehaviour))))
			{
				if (i == selectedIdShow)
				{
					selectedIdShow = -1;
				}
				else
				{
					selectedIdShow = i;
				}
			}
			if (selectedIdShow > -1 && i == selectedIdShow)
			{
				UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[] { StoredDialogString[selectedIdShow] }, typeof(MonoBehaviour));
			}
			// The collapsed view stops after index 5, so six records show. EndScrollView runs
			// before returning to keep the layout groups paired.
			if (!Maximized && i > 4)
			{
				GUILayout.EndScrollView();
				return;
			}
		}
		GUILayout.EndScrollView();
	}

	public virtual void Main()
	{
	}
}
