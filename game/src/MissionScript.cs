/*
 * Tracks one mission on a Unity object: it reads localized texts from resource text files, reacts
 * to activate, fail and complete messages, and hands money, experience and objects to the player
 * fleet. Start loads the language and scene references, then after a one-second wait rebuilds the
 * description with any extra paragraphs. LateUpdate runs the test flags, starts the encounter once
 * the mission scene is loaded, and keeps a pointer arrow in the SolarSystem scene. Handlers that
 * take a mission ID act only when it equals MissionID. The nine state flags go through
 * SaveMissionData and LoadMissionData in one fixed order.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MissionScript : MonoBehaviour
{
	/// <summary>
	/// When set, a failure of this mission, whether raised in EventFailed or restored and found in
	/// Start, broadcasts EventFailed with ID 1 to MissionHandler.
	/// </summary>
	public bool MainMission;
	
	public string MissionName = "Name Here";
	
	/// <summary>
	/// Compared with the numeric argument of the message handlers; it is also the ID passed to
	/// StartEncounter and CompleteAchievement.
	/// </summary>
	public int MissionID = -1;

	/// <summary>
	/// Resolved by name with GameObject.Find in Start and OnLevelWasLoaded to fill MissionOrigin.
	/// </summary>
	public string MissionOriginName = "Trade Station Khaos";	
	
	public GameObject MissionOrigin;

	public string MissionLocationGameName = string.Empty;
	
	/// <summary>
	/// Overwritten by SetLanguage from the mission list. In the SolarSystem scene the object found
	/// by this name must carry an EncounterArea, or reading its Scene throws.
	/// </summary>
	public string MissionLocationName = "LostSoulsArea";
	
	public GameObject MissionLocation;
	/// <summary>
	/// This is the description on the main screen of the mission.
	/// </summary>
	public string MissionText = "Mission Description";
	
	/// <summary>
	/// Appended to MissionText by AddText2 after a blank line; MissionText3 is appended the same
	/// way by AddText3.
	/// </summary>
	public string MissionText2 = "Mission Description";
	public string MissionText3 = "Mission Description";
	/// <summary>
	/// The base description as parsed, kept so the appended paragraphs can be rebuilt without being
	/// doubled.
	/// </summary>
	public string MissionTextOrg = "Mission Description";
	
	public string MissionCompletedText = "Mission Completed";
	
	public string MissionFailedText = "Mission Completed2";
	
	public int MissionWordCount;
	
	/// <summary>
	/// Set to the completed or the failed text when the mission ends, and again on load.
	/// </summary>
	public string MissionResultText = string.Empty;
	
	/// <summary>
	/// When the loaded level has this name and the mission is active, LateUpdate starts its
	/// encounter.
	/// </summary>
	public string MissionSceneName = "Scene";
	
	/// <summary>
	/// determines if mission can be seen in the Mission screen GUI
	/// </summary>
	public bool MissionAvailable;
	
	/// <summary>
	/// Set on success and on failure alike, so it blocks any second EventCompleted or EventFailed.
	/// </summary>
	public bool MissionCompleted;
	
	public bool MissionFailed = false;
	
	public bool MissionActive;
	
	/// <summary>
	/// Once true, ActivateMission no longer sends MissionRecieved to the parent.
	/// </summary>
	public bool MissionAcceptedByPlayer = false;
	
	public string[] MissionNameArray = new string[3];
	
	public string[] MissionLocationNameArray = new string[3];
	
	public string[] MissionTextArray = new string[3];
	
	public string[] MissionCompletedTextArray = new string[3];
	
	public string[] MissionFailedTextArray = new string[3];
	
	public int Language;
	
	/// <summary>
	/// Mapped to a colored rating label by GetRating.
	/// </summary>
	public int difficultylevel;
	
	public GameObject pointer;
	
	public int MoneyReward;
	
	/// <summary>
	/// Replaces MoneyReward when TriggerVal(1) arrives or a saved TriggerMoneyAwardSuccess is
	/// loaded.
	/// </summary>
	public int SkillSuccessMoneyReward;
	
	public int ExperienceAward = 200;
	
	/// <summary>
	/// Entries with a SpaceShip go to the ship reserves; other entries are copied into
	/// PlayerModules. Null entries are skipped.
	/// </summary>
	public GameObject[] ObjectAward;
	
	/// <summary>
	/// Keeps LateUpdate from sending StartEncounter more than once.
	/// </summary>
	public bool MStarted;
	
	/// <summary>
	/// Each Test flag is acted on by the next LateUpdate and then cleared.
	/// </summary>
	public bool TestAward;
	
	public bool TestSkillAward;

	public bool TestMissionStart;

	public bool TestMissionFailure;
	
	/// <summary>
	/// These label strings are replaced by SetLanguage with lines from the labels file.
	/// </summary>
	public string Awards_ = "Award";
	
	public string Solaris_ = "Solaris:";
	
	public string Experience_ = "XP:";
	
	public string VeryEasy_;
	
	public string Easy_;
	
	public string Average_;
	
	public string AboveAverage_;
	
	public string Hard_;
	
	public string VeryHard_;
	
	/// <summary>
	/// Rebuilt from scratch on every AddRewardText call.
	/// </summary>
	public string AwardText = "Awards:\n";
	
	/// <summary>
	/// Saved so a reload can put the skill reward back into MoneyReward.
	/// </summary>
	public bool TriggerMoneyAwardSuccess;
	
	public bool ShowText2;
	
	public bool ShowText3;
	
	public virtual System.Collections.IEnumerator Start()
	{
		// The current field value is the fallback when no Language preference is stored.
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		MissionOrigin = GameObject.Find(MissionOriginName);
		MissionLocation = GameObject.Find(MissionLocationName);
		if (Application.loadedLevelName == "SolarSystem")
		{
			MissionSceneName = ((EncounterArea)MissionLocation.GetComponent(typeof(EncounterArea))).Scene;
		}
		// A mission restored as active or started counts as accepted, so a later activation won't
		// send MissionRecieved again.
		if (MissionActive || MStarted)
		{
			MissionAcceptedByPlayer = true;
		}
		yield return new WaitForSeconds(1f);
		// SetLanguage has already appended these texts when ShowText2 or ShowText3 was set, so
		// the text is rebuilt from MissionTextOrg first and each is put in once.
		if (ShowText2 || ShowText3)
		{
			MissionText = MissionTextOrg;
		}
		if (ShowText2)
		{
			AddText2();
		}
		if (ShowText3)
		{
			AddText3();
		}
		// A main mission restored as failed sends its failure broadcast again.
		if (MainMission && MissionFailed)
		{
			GameObject.Find("MissionHandler").BroadcastMessage("EventFailed", 1);
		}
		yield break;
	}
	
	/// <summary>
	/// Finds the origin and location objects again after each scene load, along with the encounter
	/// scene name in SolarSystem.
	/// </summary>
	public virtual void OnLevelWasLoaded(int level)
	{
		MissionOrigin = GameObject.Find(MissionOriginName);
		MissionLocation = GameObject.Find(MissionLocationName);
		if (Application.loadedLevelName == "SolarSystem")
		{
			MissionSceneName = ((EncounterArea)MissionLocation.GetComponent(typeof(EncounterArea))).Scene;
		}
	}

	/// <summary>
	/// Bands: below 50 VeryEasy (green), 50–74 Easy (green), 75–249 Average (yellow), 250–499
	/// AboveAverage (yellow), 500–699 Hard (red), 700 and up VeryHard (purple). For example, 300
	/// gives AboveAverage wrapped in Unity rich-text color tags.
	/// </summary>
	public virtual string GetRating()
	{
		if (difficultylevel >= 50)
		{
			if (difficultylevel >= 50 && difficultylevel < 75)
			{
				return RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color=green>" , Easy_), "</color>");
			}
			if (difficultylevel >= 75 && difficultylevel < 250)
			{
				return RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color=yellow>" , Average_), "</color>");
			}
			if (difficultylevel >= 250 && difficultylevel < 500)
			{
				return RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color=yellow>" , AboveAverage_), "</color>");
			}
			if (difficultylevel >= 500 && difficultylevel < 700)
			{
				return RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color=red>" , Hard_), "</color>");
			}
			if (difficultylevel >= 700)
			{
				return RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color=purple>" , VeryHard_), "</color>");
			}
			return null;
		}
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color=green>" , VeryEasy_), "</color>");
	}
	
	/// <summary>
	/// Loads three label files (the base name, plus the same name with 1 or 2 added) and indexes
	/// them by val, so val must be 0, 1 or 2. The labels are taken from fixed line positions; the
	/// mission list for languages 1 and 2 falls back to the base file when no suffixed file exists.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		Language = val;
		TextAsset[] languages = new TextAsset[3];
		string file = "TextFiles/Buttons & Labels";
		int i = 0;
		object asset = Resources.Load(file, typeof(TextAsset));
		languages[i] = (TextAsset)asset;
		languages[1] = (TextAsset)Resources.Load(RuntimeServices.op_Addition(file, "1"), typeof(TextAsset));
		languages[2] = (TextAsset)Resources.Load(RuntimeServices.op_Addition(file, "2"), typeof(TextAsset));
		string data = languages[val].text;
		Language = val;
		string[] languagesplit = null;
		languagesplit = data.Split(new char[1]{ "\n"[0] });
		Awards_ = languagesplit[602];
		Solaris_ = languagesplit[462];
		Experience_ = languagesplit[538];
		VeryEasy_ = languagesplit[525];
		Easy_ = languagesplit[158];
		Average_ = languagesplit[727];
		AboveAverage_ = languagesplit[728];
		Hard_ = languagesplit[229];
		VeryHard_ = languagesplit[526];
		TextAsset dataAsset = null;
		file = "TextFiles/MissionList";
		if (Language == 0)
		{
			TextAsset file_exists = (TextAsset)Resources.Load(file, typeof(TextAsset));
			if (file_exists)
			{
				dataAsset = (TextAsset)Resources.Load(file, typeof(TextAsset));
			}
		}
		if (Language == 1)
		{
			TextAsset file_exists2 = (TextAsset)Resources.Load(RuntimeServices.op_Addition(file, "1"), typeof(TextAsset));
			if (file_exists2)
			{
				dataAsset = (TextAsset)Resources.Load(RuntimeServices.op_Addition(file, "1"), typeof(TextAsset));
			}
			else
			{
				dataAsset = (TextAsset)Resources.Load(file, typeof(TextAsset));
			}
		}
		if (Language == 2)
		{
			TextAsset file_exists3 = (TextAsset)Resources.Load(RuntimeServices.op_Addition(file, "2"), typeof(TextAsset));
			if (file_exists3)
			{
				dataAsset = (TextAsset)Resources.Load(RuntimeServices.op_Addition(file, "2"), typeof(TextAsset));
			}
			else
			{
				dataAsset = (TextAsset)Resources.Load(file, typeof(TextAsset));
			}
		}
		// The mission's block runs from "#<object name>-Mission#" to "#ENDOFFILE#". If either
		// marker is missing, IndexOf returns -1 and Substring throws, so the object name must
		// match the file.
		string missionLocator = RuntimeServices.op_Addition(RuntimeServices.op_Addition("#", transform.name), "-Mission#");
		string tempData = dataAsset.text;
		data = tempData.Substring(tempData.IndexOf(missionLocator));
		data = data.Substring(0, data.IndexOf("#ENDOFFILE#"));
		string nameCheck = "Name :";
		// Fields are separated by '*'. The name is the text after "Name :" up to the first '*',
		// and data then moves past that '*'.
		MissionName = data.Substring(data.IndexOf(nameCheck) + nameCheck.Length);
		MissionName = MissionName.Substring(0, MissionName.IndexOf("*"[0]));
		data = data.Substring(data.IndexOf("*"[0]) + 1);
		// The location field loses its first six characters as a fixed-length label.
		MissionLocationName = data.Substring(0, data.IndexOf("*"[0]));
		MissionLocationName = MissionLocationName.Substring(6);
		MissionLocationName.Replace(":", string.Empty);
		data = data.Substring(data.IndexOf("*"[0]) + 1);
		// The description skips one character after the '*' and then seven more label characters.
		MissionText = data.Substring(1, data.IndexOf("*"[0]) - 1);
		MissionText = MissionText.Substring(7);
		MissionTextOrg = MissionText;
		// In "Text2 :abc*" the marker is at 0 and '*' is at 10, so Substring(0, 10) gives "Text2
		// :abc", and dropping seven characters leaves "abc". Text3 is parsed the same way.
		if (data.IndexOf("Text2") > 0)
		{
			string text2 = data.Substring(data.IndexOf("Text2"));
			MissionText2 = text2.Substring(text2.IndexOf("Text2"), text2.IndexOf("*"[0]));
			MissionText2 = MissionText2.Substring(7);
		}
		if (data.IndexOf("Text3") > 0)
		{
			string text3 = data.Substring(data.IndexOf("Text3"));
			MissionText3 = text3.Substring(text3.IndexOf("Text3"), text3.IndexOf("*"[0]));
			MissionText3 = MissionText3.Substring(7);
		}
		data = data.Substring(data.IndexOf("*"[0]) + 1);
		// Takes the text from "Completed :" up to the next '*' and keeps what follows its first
		// ':'.
		MissionCompletedText = data.Substring(data.IndexOf("Completed :"));
		MissionCompletedText = MissionCompletedText.Substring(0, MissionCompletedText.IndexOf("*"[0]));
		MissionCompletedText = MissionCompletedText.Substring(MissionCompletedText.IndexOf(":") + 1);
		// data now starts with "Failed :", so its ':' is at index 7 and the text after index 8 is
		// kept.
		data = data.Substring(data.IndexOf("Failed :"));
		MissionFailedText = data.Substring(data.IndexOf("Failed :"), data.IndexOf("*"[0]));
		MissionFailedText = MissionFailedText.Substring(data.IndexOf(":") + 1);
		// Puts the flagged extra paragraphs back after the description is reparsed.
		if (ShowText2)
		{
			AddText2();
		}
		if (ShowText3)
		{
			AddText3();
		}
	}
	
	public virtual void LateUpdate()
	{
		// Sends the encounter start only once per mission, and only when the mission's own scene
		// is loaded.
		if (Application.loadedLevelName == MissionSceneName && !MStarted && MissionActive)
		{
			GameObject.Find("Encounters").BroadcastMessage("StartEncounter", MissionID);
			MStarted = true;
		}
		if (TestMissionStart)
		{
			StartCoroutine_Auto(ActivateMission(MissionID));
			TestMissionStart = false;
		}
		if (TestMissionFailure)
		{
			EventFailed(MissionID);
			TestMissionFailure = false;
		}
		if (TestAward)
		{
			EventCompleted(MissionID);
			TestAward = false;
		}
		if (TestSkillAward)
		{
			TriggerVal(1);
			TestSkillAward = false;
		}
		// The arrow runs from the player fleet to the mission location. It is made from the
		// Resources prefab while the mission is active and destroyed once it isn't.
		if (Application.loadedLevelName == "SolarSystem")
		{
			if (MissionActive)
			{
				if (!pointer)
				{
					pointer = (GameObject)Instantiate(Resources.Load("Other/Arrow Pointer"), GameObject.FindGameObjectWithTag("PlayerFleet").transform.position, Quaternion.identity);
					RuntimeServices.SetProperty(pointer.GetComponent("PointerScript"), "start", GameObject.FindGameObjectWithTag("PlayerFleet").transform);
					RuntimeServices.SetProperty(pointer.GetComponent("PointerScript"), "end", MissionLocation.transform);
				}
			}
			else if ((bool)pointer)
			{
				print(RuntimeServices.op_Addition("Destroying pointer  ", pointer.name));
				Destroy(pointer);
			}
		}
	}
	
	public virtual void SetMissionAvailable(int numb)
	{
		if (numb == MissionID)
		{
			MissionAvailable = true;
		}
	}
	
	public virtual void SetMissionNotAvailable(int numb)
	{
		if (numb == MissionID)
		{
			MissionAvailable = false;
		}
	}
	
	/// <summary>
	/// For a mission that is already active or completed, this only logs and waits one second.
	/// Otherwise it marks the mission available, active and accepted, notifies the GUI and builds
	/// the reward text.
	/// </summary>
	public virtual System.Collections.IEnumerator ActivateMission(int numb)
	{
		if (numb == MissionID)
		{
			if (MissionActive || MissionCompleted)
			{
				print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("mission already started ", numb), " "), MissionName));
				yield return new WaitForSeconds(1f);
			}
			else
			{
				print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("MissionScript : Started ", numb), " name: "), " "), MissionName));
				MissionAvailable = true;
				if (!MissionAcceptedByPlayer)
				{
					// Sent only on the first acceptance. No DontRequireReceiver option is given,
					// so the parent is expected to handle it.
					transform.parent.SendMessage("MissionRecieved", MissionName);
				}
				MissionActive = true;
				MissionAcceptedByPlayer = true;
				if ((bool)GameObject.FindGameObjectWithTag("GUI"))
				{
					GameObject.FindGameObjectWithTag("GUI").SendMessage("MissionNotify", SendMessageOptions.DontRequireReceiver);
				}
				AddRewardText();
			}
		}
		yield break;
	}
	
	public virtual void EventFailed(int numb)
	{
		// A mission that already ended, whether by success or failure, ignores the call.
		if (numb == MissionID && !MissionCompleted)
		{
			print(RuntimeServices.op_Addition("MissionScript : Failed ", numb));
			// Set before the MissionHandler broadcast, so when this is mission 1 the broadcast
			// that reaches it again is ignored.
			MissionCompleted = true;
			MissionActive = false;
			MissionFailed = true;
			MissionResultText = MissionFailedText;
			transform.parent.SendMessage("MissionFailed", MissionName, SendMessageOptions.DontRequireReceiver);
			// A failure of mission ID 1 also runs the PlayerKilled coroutine on PlayerManager.
			if (numb == 1)
			{
				StartCoroutine_Auto(((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerKilled());
			}
			if (MainMission)
			{
				GameObject.Find("MissionHandler").BroadcastMessage("EventFailed", 1);
			}
			if ((bool)GameObject.FindGameObjectWithTag("GUI"))
			{
				GameObject.FindGameObjectWithTag("GUI").SendMessage("MissionNotify", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual void EventCompleted(int numb)
	{
		// Marks the mission ended, asks the parent for GetMissionList, grants the rewards, then
		// reports the achievement and notifies the GUI.
		if (numb == MissionID && !MissionCompleted)
		{
			print(RuntimeServices.op_Addition("MissionScript : Completed ", numb));
			MissionCompleted = true;
			MissionActive = false;
			MissionResultText = MissionCompletedText;
			transform.parent.SendMessage("GetMissionList");
			AwardPlayer();
			if ((bool)GameObject.Find("SteamStuff"))
			{
				GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", numb);
			}
			if ((bool)GameObject.FindGameObjectWithTag("GUI"))
			{
				GameObject.FindGameObjectWithTag("GUI").SendMessage("MissionNotify", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// With labels A, S and E, MoneyReward 500 and ExperienceAward 200, the text is "A\nS : 500\nE
	/// : 200\n", followed by one line per award object.
	/// </summary>
	public virtual void AddRewardText()
	{
		AwardText = RuntimeServices.op_Addition(Awards_, "\n");
		AwardText = RuntimeServices.op_Addition(AwardText, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Solaris_, " : "), MoneyReward), "\n"));
		AwardText = RuntimeServices.op_Addition(AwardText, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Experience_, " : "), ExperienceAward), "\n"));
		GameObject[] array = ObjectAward;
		int length = array.Length;
		for (int i = 0; i < length; i++)
		{
			GameObject o = array[i];
			if (!o)
			{
				continue;
			}
			// Ship awards show "ShipType :Name" and also need a FactoryInfo for the name. Objects
			// with neither component add nothing.
			if ((bool)o.GetComponent(typeof(ShipStats)))
			{
				AwardText = RuntimeServices.op_Addition(AwardText, RuntimeServices.op_Addition(((ShipStats)o.GetComponent(typeof(ShipStats))).ShipType, " :"));
				AwardText = RuntimeServices.op_Addition(AwardText, RuntimeServices.op_Addition(((FactoryInfo)o.GetComponent(typeof(FactoryInfo))).Name, "\n"));
			}
			else if ((bool)o.GetComponent(typeof(FactoryInfo)))
			{
				AwardText = RuntimeServices.op_Addition(AwardText, RuntimeServices.op_Addition(((FactoryInfo)o.GetComponent(typeof(FactoryInfo))).Name, "\n"));
			}
		}
	}
	
	/// <summary>
	/// Needs Fleets/PlayerFleet with a FleetInventory. Money is raised through a dynamic property
	/// only when the reward is positive.
	/// </summary>
	public virtual void AwardPlayer()
	{
		Transform playerFleet = GameObject.Find("Fleets").transform.Find("PlayerFleet");
		if (MoneyReward > 0)
		{
			RuntimeServices.SetProperty(playerFleet.GetComponent("FleetInventory"), "Money", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(playerFleet.GetComponent("FleetInventory"), "Money"), MoneyReward));
		}
		transform.parent.SendMessage("MissionCompleted", MissionName);
		AwardXP();
		if (ObjectAward.Length > 0)
		{
			GiveObjectAward();
		}
		AddRewardText();
	}
	
	/// <summary>
	/// Ships go through a coroutine into the reserves; every other non-null award is copied into
	/// inventory.
	/// </summary>
	public virtual void GiveObjectAward()
	{
		GameObject[] array = ObjectAward;
		int length = array.Length;
		for (int i = 0; i < length; i++)
		{
			GameObject o = array[i];
			if ((bool)o)
			{
				if ((bool)o.GetComponent(typeof(SpaceShip)))
				{
					StartCoroutine_Auto(AddAwardShipToReserves(o));
				}
				else
				{
					AddAwardItemToInventory(o);
				}
			}
		}
	}
	
	/// <summary>
	/// The copy keeps the prefab's name, sits at the PlayerModules origin, is localized and ends up
	/// inactive. AddToFactoryObjects is given the prefab obj, not the copy.
	/// </summary>
	public virtual void AddAwardItemToInventory(GameObject obj)
	{
		Transform playerModules = GameObject.Find("PlayerModules").transform;
		GameObject NewObj = (GameObject)Instantiate(obj, playerModules.position, Quaternion.identity);
		NewObj.name = obj.name;
		NewObj.transform.parent = playerModules;
		NewObj.transform.localPosition = Vector3.zero;
		if ((bool)NewObj.GetComponent(typeof(ModuleBase)))
		{
			((ModuleBase)NewObj.GetComponent(typeof(ModuleBase))).SetLanguage(PlayerPrefs.GetInt("Language"));
		}
		if ((bool)NewObj.GetComponent(typeof(FactoryInfo)))
		{
			StartCoroutine_Auto(((FactoryInfo)NewObj.GetComponent(typeof(FactoryInfo))).SetLanguage(PlayerPrefs.GetInt("Language")));
		}
		if ((bool)obj.GetComponent(typeof(FactoryInfo)))
		{
			if (((FactoryInfo)obj.GetComponent(typeof(FactoryInfo))).AddToConstruction)
			{
				((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).AddToFactoryObjects(obj);
			}
		}
		NewObj.SetActive(false);
	}
	
	/// <summary>
	/// The source ship is removed from the unit lists and retagged Player before it is copied, so
	/// the copy carries the tag too. The copy gets a new save ID, loses its Ship Captain child, and
	/// is parked inactive in the reserves list.
	/// </summary>
	public virtual System.Collections.IEnumerator AddAwardShipToReserves(GameObject ship)
	{
		UnitManager.GetInstance().ClearUnitFromListALL(ship);
		ship.tag = "Player";
		GameObject NewObj = (GameObject)Instantiate(ship, GameObject.Find("ShipReserves").transform.position, Quaternion.identity);
		NewObj.name = ship.name;
		((SaveGameID)NewObj.GetComponent(typeof(SaveGameID))).GetHighestId();
		((SaveGameID)NewObj.GetComponent(typeof(SaveGameID))).Added = true;
		if ((bool)NewObj.transform.Find("Ship Captain"))
		{
			Destroy(NewObj.transform.Find("Ship Captain").gameObject);
		}
		NewObj.transform.parent = GameObject.Find("ShipReserves").transform;
		NewObj.transform.localPosition = Vector3.zero;
		// The temporary save flag stays on for the two-second wait and is then switched off again.
		GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", true);
		yield return new WaitForSeconds(2f);
		GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", false);
		if ((bool)NewObj)
		{
			NewObj.SetActive(false);
		}
		((FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))).ShipsInReserve.Add(NewObj);
	}
	
	/// <summary>
	/// No mission ID is checked. A value of 1 swaps in the skill reward and rebuilds the award
	/// text; a value of 2 appends Text2.
	/// </summary>
	public virtual void TriggerVal(int val)
	{
		print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(transform.name, " Value recieved : "), val));
		if (val == 1)
		{
			MoneyReward = SkillSuccessMoneyReward;
			TriggerMoneyAwardSuccess = true;
			AddRewardText();
		}
		if (val == 2)
		{
			AddText2();
		}
	}
	
	public virtual void AddTextOn2ID(int val)
	{
		print(RuntimeServices.op_Addition("AddTextOn2ID ", val));
		if (val == MissionID)
		{
			AddText2();
		}
	}
	
	public virtual void AddTextOn3ID(int val)
	{
		print(RuntimeServices.op_Addition("AddTextOn3ID ", val));
		if (val == MissionID)
		{
			AddText3();
		}
	}
	
	/// <summary>
	/// Each call appends another blank line and MissionText2, marks ShowText2 for saving and
	/// notifies the GUI.
	/// </summary>
	public virtual void AddText2()
	{
		print("Adding Text2");
		MissionText = RuntimeServices.op_Addition(MissionText, "\n\n");
		MissionText = RuntimeServices.op_Addition(MissionText, MissionText2);
		ShowText2 = true;
		if ((bool)GameObject.FindGameObjectWithTag("GUI"))
		{
			GameObject.FindGameObjectWithTag("GUI").SendMessage("MissionNotify", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void AddText3()
	{
		print("Adding Text3");
		MissionText = RuntimeServices.op_Addition(MissionText, "\n\n");
		MissionText = RuntimeServices.op_Addition(MissionText, MissionText3);
		ShowText3 = true;
		if ((bool)GameObject.FindGameObjectWithTag("GUI"))
		{
			GameObject.FindGameObjectWithTag("GUI").SendMessage("MissionNotify", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Objects tagged Player get no XP. Otherwise the count of player units with ShipType above 3
	/// splits ExperienceAward evenly, truncated: for example, 200 over 3 units gives 66 each.
	/// </summary>
	public virtual void AwardXP()
	{
		if (!(transform.tag == "Player"))
		{
			int unitcounter = 0;
			GameObject unit;
			System.Collections.IEnumerator myEnumerator = UnityRuntimeServices.GetEnumerator(((UnitManager)UnitManager.GetInstance().GetComponent(typeof(UnitManager))).PlayerUnitsList);
			while (myEnumerator.MoveNext())
			{
				unit = (GameObject)RuntimeServices.Coerce(myEnumerator.Current, typeof(GameObject));
				if ((bool)unit && UnityBuiltins.parseInt((int)((ShipStats)unit.GetComponent(typeof(ShipStats))).ShipType) > 3)
				{
					unitcounter++;
				}
			}
			int awardsplit = (int)(ExperienceAward * 1f / unitcounter * 1f);
			GameObject recipient;
			System.Collections.IEnumerator myEnumerator2 = UnityRuntimeServices.GetEnumerator(((UnitManager)UnitManager.GetInstance().GetComponent(typeof(UnitManager))).PlayerUnitsList);
			while (myEnumerator2.MoveNext())
			{
				recipient = (GameObject)RuntimeServices.Coerce(myEnumerator2.Current, typeof(GameObject));
				if ((bool)recipient && UnityBuiltins.parseInt((int)((ShipStats)recipient.GetComponent(typeof(ShipStats))).ShipType) > 3)
				{
					recipient.BroadcastMessage("AddXP", awardsplit, SendMessageOptions.DontRequireReceiver);
					UnityRuntimeServices.Update(myEnumerator2, recipient);
				}
			}
		}
	}
	
	/// <summary>
	/// The order here must match the indices read in LoadMissionData.
	/// </summary>
	public virtual bool[] SaveMissionData()
	{
		return new bool[9]{MissionAvailable, MissionCompleted, MissionFailed, MissionActive, MissionAcceptedByPlayer, TriggerMoneyAwardSuccess, MStarted, ShowText2, ShowText3};
	}
	
	public virtual void ClearMissionData()
	{
		MissionAvailable = false;
		MissionCompleted = false;
		MissionFailed = false;
		MissionActive = false;
		MissionAcceptedByPlayer = false;
		TriggerMoneyAwardSuccess = false;
		MStarted = false;
		ShowText2 = false;
		ShowText3 = false;
	}
	
	public virtual void LoadMissionData(bool[] Data)
	{
		// Clearing first means a short array leaves the unread flags false; a missing index or a
		// null array is logged, and the flags already read are kept.
		ClearMissionData();
		try
		{
			MissionAvailable = Data[0];
			MissionCompleted = Data[1];
			MissionFailed = Data[2];
			MissionActive = Data[3];
			MissionAcceptedByPlayer = Data[4];
			TriggerMoneyAwardSuccess = Data[5];
			MStarted = Data[6];
			ShowText2 = Data[7];
			ShowText3 = Data[8];
		}
		catch (Exception p)
		{
			Debug.LogWarning(p);
		}
		// Derived values are rebuilt from the restored flags, and then the award text is rebuilt.
		if (TriggerMoneyAwardSuccess)
		{
			MoneyReward = SkillSuccessMoneyReward;
		}
		if (MissionCompleted)
		{
			MissionResultText = MissionCompletedText;
		}
		// EventFailed also sets MissionCompleted, so the failed check runs last and its text wins.
		if (MissionFailed)
		{
			MissionResultText = MissionFailedText;
		}
		AddRewardText();
	}

    public void Main()
    {
    }
}
