/*
 * Shows or hides dialog options for a mission where the Herring is persuaded or bribed to leave,
 * and sets the mission's completion text to match the outcome. Start loads localized texts, then
 * waits until the EncounterMap on UnwantedPresense has a MissionLink. After that it either writes
 * the completion text for an already completed mission, or opens the general dialog option and
 * starts polling whether the player can afford the bribe. TriggerVal settles the outcome and
 * stores it in Ending. LoopChecker reads the Briberyattempted flag that TriggerVal sets.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class GermanaTrigger : MonoBehaviour
{
	public Transform DialogToChangeGeneral;
	public Transform DialogToChange1;
	public Transform DialogToChange2;
	public Transform BriberyDialog;
	public int BriberyAmount = 250;
	public bool Briberyattempted;
	public Transform UnwantedPresense;
	public Transform TheHerring;
	/// <summary>
	/// -1 means no outcome chosen yet; Start only writes completion text for 0 (leadership) or 1
	/// (bribery).
	/// </summary>
	public int Ending = -1;
	public int Language = 0;
	public string BriberySuccessText = "The Herring was successfully removed from the area with a little bribey..";
	public string LeadershipSuccessText = "The Herring was convinced to seek its fortune elsewhere.";
	public Transform HermanaDestination;
	public Transform HerringShip;
	public IEnumerator Start()
	{
		// The serialized value is the fallback when no "Language" preference is stored.
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		yield return new WaitForSeconds(1f);
		// Every later step reads through MissionLink, so this polls every half second until it
		// exists.
		while (!UnwantedPresense.GetComponent<EncounterMap>().MissionLink)
		{
			yield return new WaitForSeconds(0.5f);
		}
		// When TheHerring is missing and the mission is not completed, neither branch runs, so no
		// option is opened and no polling starts.
		if (!TheHerring)
		{
			if (UnwantedPresense.GetComponent<EncounterMap>().MissionLink.GetComponent<MissionScript>().MissionCompleted)
			{
				if (Ending == 1)
				{
					UnwantedPresense.GetComponent<EncounterMap>().MissionLink.GetComponent<MissionScript>().MissionCompletedText = BriberySuccessText;
				}
				if (Ending == 0)
				{
					UnwantedPresense.GetComponent<EncounterMap>().MissionLink.GetComponent<MissionScript>().MissionCompletedText = LeadershipSuccessText;
				}
			}
		}
		else if (UnwantedPresense.GetComponent<EncounterMap>().MissionLink.GetComponent<MissionScript>().MissionCompleted)
		{
			if (Ending == 1)
			{
				UnwantedPresense.GetComponent<EncounterMap>().MissionLink.GetComponent<MissionScript>().MissionCompletedText = BriberySuccessText;
			}
			if (Ending == 0)
			{
				UnwantedPresense.GetComponent<EncounterMap>().MissionLink.GetComponent<MissionScript>().MissionCompletedText = LeadershipSuccessText;
			}
		}
		else
		{
			// Response option 1 of the general dialog opens only while the mission is available
			// and not yet completed.
			if (UnwantedPresense.GetComponent<EncounterMap>().MissionLink.GetComponent<MissionScript>().MissionAvailable && !UnwantedPresense.GetComponent<EncounterMap>().MissionLink.GetComponent<MissionScript>().MissionCompleted)
			{
				DialogToChangeGeneral.GetComponent<DialogTreeScript>().toggleResponeOptionsAvailable(1, true);
			}
			// First check after 1 second, then every 2 seconds until LoopChecker cancels itself.
			InvokeRepeating("LoopChecker", 1f, 2f);
		}
	}
	public virtual void LoopChecker()
	{
		if (Briberyattempted)
		{
			BriberyDialog.GetComponent<DialogTreeScript>().toggleResponeOptionsAvailable(2, false);
			CancelInvoke("LoopChecker");
			return;
		}
		// Strictly greater: with the default 250, money of 250 keeps the option closed and 251
		// opens it. After any TriggerVal call the threshold is 800.
		if (GameObject.Find("PlayerFleet").GetComponent<FleetInventory>().Money > BriberyAmount)
		{
			BriberyDialog.GetComponent<DialogTreeScript>().toggleResponeOptionsAvailable(2, true);
		}
		else
		{
			BriberyDialog.GetComponent<DialogTreeScript>().toggleResponeOptionsAvailable(2, false);
		}
	}
	public IEnumerator TriggerVal(int val)
	{
		print(RuntimeServices.op_Addition("Triggerval ", val));
		// Set on every call, whatever val is, before any branch runs.
		BriberyAmount = 800;
		while (!UnwantedPresense.GetComponent<EncounterMap>().MissionLink)
		{
			yield return new WaitForSeconds(0.5f);
		}
		if (val == 0)
		{
			DialogToChangeGeneral.GetComponent<DialogTreeScript>().toggleResponeOptionsAvailable(1, false);
			DialogToChange1.GetComponent<DialogTreeScript>().toggleResponeOptionsAvailable(0, false);
			DialogToChange2.GetComponent<DialogTreeScript>().toggleResponeOptionsAvailable(0, false);
			UnwantedPresense.GetComponent<EncounterMap>().MissionLink.GetComponent<MissionScript>().MissionCompletedText = LeadershipSuccessText;
			LeaveArea();
			Ending = 0;
		}
		if (val == 1)
		{
			// If the player cannot pay after this delay, nothing changes and Briberyattempted
			// stays false, so LoopChecker keeps running.
			yield return new WaitForSeconds(1f);
			if (GameObject.Find("PlayerFleet").GetComponent<FleetInventory>().Money > BriberyAmount)
			{
				Briberyattempted = true;
				DialogToChangeGeneral.GetComponent<DialogTreeScript>().toggleResponeOptionsAvailable(1, false);
				DialogToChange1.GetComponent<DialogTreeScript>().toggleResponeOptionsAvailable(0, false);
				DialogToChange2.GetComponent<DialogTreeScript>().toggleResponeOptionsAvailable(0, false);
				GameObject.Find("PlayerFleet").GetComponent<FleetInventory>().Money = GameObject.Find("PlayerFleet").GetComponent<FleetInventory>().Money - BriberyAmount;
				UnwantedPresense.GetComponent<EncounterMap>().MissionLink.GetComponent<MissionScript>().MissionCompletedText = BriberySuccessText;
				LeaveArea();
				Ending = 1;
			}
		}
		// Marks bribery as refused; the next LoopChecker run closes option 2 and stops polling.
		if (val == -1)
		{
			Briberyattempted = true;
			BriberyDialog.GetComponent<DialogTreeScript>().toggleResponeOptionsAvailable(2, false);
		}
	}
	public virtual void SetLanguage(int val)
	{
		Language = val;
		TextAsset textAsset = null;
		String currentScene = Application.loadedLevelName;
		string targetText = "AllSceneFiles";
		// Language 0 loads "TextFiles/AllSceneFiles", and 1 or 2 append the digit, such as
		// "TextFiles/AllSceneFiles1".
		if (Language == 0)
		{
			textAsset = (TextAsset)Resources.Load(RuntimeServices.op_Addition("TextFiles/", targetText), typeof(TextAsset));
		}
		if (Language == 1)
		{
			textAsset = (TextAsset)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TextFiles/", targetText), 1), typeof(TextAsset));
		}
		if (Language == 2)
		{
			textAsset = (TextAsset)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TextFiles/", targetText), 2), typeof(TextAsset));
		}
		String fileText = textAsset.text;
		string s = "CeresFind/GermanaTrigger";
		// The section marker must occur after the first character. The kept text runs from the
		// marker to the first "#ENDOFFILE#" after it, which must be present.
		if (fileText.IndexOf(s) > 0)
		{
			fileText = fileText.Substring(fileText.IndexOf(s));
		}
		else
		{
			Debug.LogWarning(RuntimeServices.op_Addition("StringToLoad not found! ", s));
			return;
		}
		fileText = fileText.Substring(0, fileText.IndexOf("#ENDOFFILE#"));
		string[] splitLines = fileText.Split("\n"[0]);
		BriberySuccessText = splitLines[1];
		LeadershipSuccessText = splitLines[2];
	}
	/// <summary>
	/// Tells UnwantedPresense to complete its encounter and, if a destination is set, steers
	/// HerringShip toward its position.
	/// </summary>
	public virtual void LeaveArea()
	{
		UnwantedPresense.SendMessage("TriggerEncounterCompletion");
		if (HermanaDestination)
		{
			HerringShip.SendMessage("SetTargetDirection", HermanaDestination.position);
		}
		print("Hermana leaving area");
		if (HermanaDestination)
		{
			HerringShip.SendMessage("SetTargetDirection", HermanaDestination.position);
		}
	}
}
