/*
 * Tracks which of twelve AI characters the player has found, folds each one's stats into the
 * player ship's AI, and turns the found count into perk flags and the trigger for the final
 * mission. Start reads the saved language, which loads the label strings and starts ExtractData to
 * parse names and stories into SelectedName and SelectedStory; CheckOnDii then polls the found
 * flags on its own. AddToCeres, AddCeres and AddCeres2 set flags and call CountCeres, which
 * rebuilds the perks. GatherBoolData and UploadBoolData save and restore the flags as one bool
 * array, replaying the adds on restore. CeresGUI draws the codex from the parsed text and the
 * flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using Object = UnityEngine.Object;

[Serializable]
public class CeresAIManager : MonoBehaviour
{
	/// <summary>
	/// Cached by GetInstance; it is filled by a scene search only on the first call while it is
	/// still null.
	/// </summary>
	[NonSerialized]
	private static CeresAIManager instance;

	public GameObject CeresIGo;

	public GameObject JunoIGo;

	public GameObject VestaIGo;

	public GameObject DianaIGo;

	public GameObject VenusIGo;

	public GameObject MinervaIGo;

	public GameObject MarsIGo;

	public GameObject MercuryIGo;

	public GameObject JupiterIGo;

	public GameObject NeptuneIGo;

	public GameObject VulvanIGo;

	public GameObject ApolloIGo;

	public Texture Image;

	public Texture CeresImg;

	public Texture JunoImg;

	public Texture VestaImg;

	public Texture DianaImg;

	public Texture VenusImg;

	public Texture MinervaImg;

	public Texture MarsImg;

	public Texture MercuryImg;

	public Texture JupiterImg;

	public Texture NeptuneImg;

	public Texture VulvanImg;

	public Texture ApolloImg;

	public bool JunoFound;

	public bool VestaFound;

	public bool DianaFound;

	public bool VenusFound;

	public bool MinervaFound;

	public bool MarsFound;

	public bool MercuryFound;

	public bool JupiterFound;

	public bool VulcanFound;

	public bool ApolloFound;

	public bool CeresFound;

	public bool NeptuneFound;

	public ShipAI CeresAI;

	public Transform CeresTrans;

	public Transform CeresDialogGathered;

	/// <summary>
	/// Count of found flags that CheckOnDii needs before it fires the final mission; the
	/// constructor sets 7, but a value set on the component is kept.
	/// </summary>
	public int NumberToTriggerFinal;

	public bool LastMissionTriggered;

	public bool CeresHasJoinedNeptune;

	public bool FactoryAvailable;

	public bool AutoStructureRepair;

	public bool AutoModuleRepair;

	public bool AutoArmorRepair;

	public bool Reinforced;

	public bool BattleHardened;

	public int Language;

	public TextAsset DataBaseText;

	/// <summary>
	/// Found count kept by CheckOnDii; ClearCeres zeroes it, which stops a pending final trigger at
	/// its second check.
	/// </summary>
	public int DiiC;

	/// <summary>
	/// Found count kept by CountCeres for the perk thresholds, separate from DiiC.
	/// </summary>
	public int DiiCount;

	public GUISkin GSkin;

	/// <summary>
	/// Index into SelectedName and SelectedStory for the entry shown, or -10 for the upgrades page.
	/// </summary>
	public int SelectedDii;

	public string[] SelectedName;

	public string[] SelectedStory;

	public string[] SelectedStoryGerman;

	public string[] SelectedStoryRussian;

	/// <summary>
	/// Scroll position of the story view; a click on a list button resets its y to 0.
	/// </summary>
	public Vector2 ToolBar;

	/// <summary>
	/// Label strings that SetLanguage reads from fixed lines of the labels file.
	/// </summary>
	public string Factoryonline_;

	public string Upgrades_;

	public string StructureRepair_;

	public string ModuleRepair_;

	public string ArmorRepair_;

	public string Reinforced_;

	public CeresAIManager()
	{
		NumberToTriggerFinal = 7;
	}

	public static CeresAIManager GetInstance()
	{
		if (instance == null)
		{
			instance = (CeresAIManager)FindObjectOfType(typeof(CeresAIManager));
		}
		return instance;
	}

	public virtual void Start()
	{
		// The current field value is the fallback when no language has been saved.
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		StartCoroutine(CheckOnDii());
	}

	/// <summary>
	/// Loads the text for the given language, then restarts parsing, so SelectedName and
	/// SelectedStory are rebuilt on each language change.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		Language = val;
		// Shows the entry at index 5, the Ceres button in CeresGUI, after each language change.
		SelectedDii = 5;
		TextAsset textAsset = null;
		string labelsPath = "TextFiles/Buttons & Labels";
		// Default data file for any language; languages 1 and 2 replace it only when their ShipAI
		// resource exists.
		DataBaseText = (TextAsset)Resources.Load("TextFiles/Various files", typeof(TextAsset));
		// Only values 0, 1 and 2 load a labels file at all.
		if (Language == 0)
		{
			DataBaseText = (TextAsset)Resources.Load("TextFiles/Various files", typeof(TextAsset));
			textAsset = (TextAsset)Resources.Load(labelsPath, typeof(TextAsset));
		}
		if (Language == 1)
		{
			if (Resources.Load("TextFiles/ShipAI1", typeof(TextAsset)))
			{
				DataBaseText = (TextAsset)Resources.Load("TextFiles/Various files1", typeof(TextAsset));
			}
			textAsset = (TextAsset)Resources.Load(RuntimeServices.op_Addition(labelsPath, "1"), typeof(TextAsset));
		}
		if (Language == 2)
		{
			if (Resources.Load("TextFiles/ShipAI2", typeof(TextAsset)))
			{
				DataBaseText = (TextAsset)Resources.Load("TextFiles/Various files2", typeof(TextAsset));
			}
			textAsset = (TextAsset)Resources.Load(RuntimeServices.op_Addition(labelsPath, "2"), typeof(TextAsset));
		}
		string labelsText = textAsset.text;
		string[] labelLines = null;
		int labelCount = 0;
		// The label fields are fixed line numbers, so each labels file must keep its lines in the
		// same order and have at least 523 lines.
		labelLines = labelsText.Split("\n"[0]);
		Upgrades_ = labelLines[522];
		labelCount++;
		StructureRepair_ = labelLines[477];
		labelCount++;
		ModuleRepair_ = labelLines[310];
		labelCount++;
		ArmorRepair_ = labelLines[16];
		labelCount++;
		Reinforced_ = labelLines[394];
		labelCount++;
		Factoryonline_ = labelLines[188];
		labelCount++;
		StartCoroutine(ExtractData());
	}

	/// <summary>
	/// Parses the section between the start marker and "###EOF###" into name and story pairs, each
	/// written as the name, a '*', the story text and then a '#'. One entry is filled per frame, so
	/// the arrays are only partly set until "Data Extracted for Dii" is printed.
	/// </summary>
	public virtual IEnumerator ExtractData()
	{
		string fileContents = DataBaseText.text;
		string Start = "*****Dii Consentes.txt*****";
		string End = "###EOF###";
		// Skips the marker and one more character after it.
		fileContents = fileContents.Substring(fileContents.IndexOf(Start) + Start.Length + 1);
		fileContents = fileContents.Substring(0, fileContents.IndexOf(End));
		// Array size is the number of '*' in the section, one per entry.
		int length = fileContents.Split("*"[0]).Length - 1;
		SelectedStory = new string[length];
		SelectedName = new string[length];
		for (int i = 0; ; i++)
		{
			// The name is the text before the next '*', trimmed.
			SelectedName[i] = fileContents.Substring(0, fileContents.IndexOf("*"[0]));
			SelectedName[i] = SelectedName[i].Trim();
			// Leaves the text starting at the '*', so a '*' at index 0 and the '#' index give the
			// story span between them.
			fileContents = fileContents.Substring(fileContents.IndexOf("*"[0]));
			SelectedStory[i] = fileContents.Substring(fileContents.IndexOf("*"[0]) + 1, fileContents.IndexOf("#") - 1);
			// fileContents starts one character before the story, so cutting the story at the
			// newline index drops the rest of the '*' line and keeps the text after its line
			// break.
			SelectedStory[i] = SelectedStory[i].Substring(fileContents.IndexOf("\n"));
			fileContents = fileContents.Substring(fileContents.IndexOf("#") + 1);
			// Stops once no '#' remains, after the last entry is stored.
			if (fileContents.IndexOf("#") == -1)
			{
				break;
			}
			yield return null;
		}
		print("Data Extracted for Dii");
	}

	/// <summary>
	/// Polls every five seconds, after a first wait of three, and recounts the twelve flags each
	/// time. It fires the final mission only once, then ends.
	/// </summary>
	public virtual IEnumerator CheckOnDii()
	{
		yield return new WaitForSeconds(3f);
		// A save that already had the last mission and Ceres joined to Neptune clears all flags
		// and stops polling.
		if (LastMissionTriggered)
		{
			if (CeresHasJoinedNeptune)
			{
				ClearCeres();
				yield break;
			}
		}
		while (true)
		{
			DiiC = 0;
			if (JunoFound)
			{
				DiiC++;
			}
			if (VestaFound)
			{
				DiiC++;
			}
			if (DianaFound)
			{
				DiiC++;
			}
			if (VenusFound)
			{
				DiiC++;
			}
			if (MinervaFound)
			{
				DiiC++;
			}
			if (MarsFound)
			{
				DiiC++;
			}
			if (MercuryFound)
			{
				DiiC++;
			}
			if (JupiterFound)
			{
				DiiC++;
			}
			if (VulcanFound)
			{
				DiiC++;
			}
			if (ApolloFound)
			{
				DiiC++;
			}
			if (CeresFound)
			{
				DiiC++;
			}
			if (NeptuneFound)
			{
				DiiC++;
			}
			// Example: seven flags set, Jupiter not among them, and no last mission yet passes.
			// Jupiter found, or a DiiC of six, keeps polling.
			if (DiiC >= NumberToTriggerFinal && !LastMissionTriggered && !JupiterFound)
			{
				yield return new WaitForSeconds(10f);
				// Waits for an area (the solar map has no "Gui") and for any open dialog to close before the final mission dialog is sent.
				while (!GameObject.Find("Gui") || ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ActiveDialog)
				{
					yield return new WaitForSeconds(3f);
				}
				// DiiC is checked again after the waits, so a ClearCeres during them cancels the
				// trigger and polling goes on.
				if (DiiC >= NumberToTriggerFinal)
				{
					// The dialog trigger and mission 17 come before SetAllAsFound; after it every
					// flag is true and LastMissionTriggered is set.
					CeresDialogGathered.SendMessage("TriggerVal", 6666);
					GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 17);
					SetAllAsFound();
					LastMissionTriggered = true;
					yield break;
				}
			}
			yield return new WaitForSeconds(5f);
		}
	}

	public virtual void SetAllAsFound()
	{
		JunoFound = true;
		VestaFound = true;
		DianaFound = true;
		VenusFound = true;
		MinervaFound = true;
		MarsFound = true;
		MercuryFound = true;
		JupiterFound = true;
		VulcanFound = true;
		ApolloFound = true;
		CeresFound = true;
		NeptuneFound = true;
	}

	/// <summary>
	/// Sets the flag for a known name, then makes a temporary copy of that character's prefab so
	/// its ShipAI values can be added to the AI under the player ship's "Ship AI", and destroys the
	/// copy. "Ceres" goes to AddCeres. Any other name sets nothing, and a missing prefab returns
	/// after its flag is set, with no stats added and no CountCeres call.
	/// </summary>
	public virtual void AddToCeres(string AIName)
	{
		print(RuntimeServices.op_Addition("Adding ", AIName));
		GameObject aiPrefab = null;
		if (AIName == "Juno")
		{
			aiPrefab = JunoIGo;
			JunoFound = true;
		}
		if (AIName == "Vesta")
		{
			aiPrefab = VestaIGo;
			VestaFound = true;
		}
		if (AIName == "Diana")
		{
			aiPrefab = DianaIGo;
			DianaFound = true;
		}
		if (AIName == "Venus")
		{
			aiPrefab = VenusIGo;
			VenusFound = true;
		}
		if (AIName == "Minerva")
		{
			aiPrefab = MinervaIGo;
			MinervaFound = true;
		}
		if (AIName == "Mars")
		{
			aiPrefab = MarsIGo;
			MarsFound = true;
		}
		if (AIName == "Mercury")
		{
			aiPrefab = MercuryIGo;
			MercuryFound = true;
		}
		if (AIName == "Jupiter")
		{
			aiPrefab = JupiterIGo;
			JupiterFound = true;
		}
		if (AIName == "Neptune")
		{
			aiPrefab = NeptuneIGo;
			NeptuneFound = true;
		}
		if (AIName == "Vulcan")
		{
			aiPrefab = VulvanIGo;
			VulcanFound = true;
		}
		if (AIName == "Apollo")
		{
			aiPrefab = ApolloIGo;
			ApolloFound = true;
		}
		if (AIName == "Ceres")
		{
			AddCeres();
		}
		else
		{
			if (!aiPrefab)
			{
				return;
			}
			// The copy exists only to read its ShipAI values; it is destroyed once they have been
			// added.
			GameObject aiCopy = (GameObject)Instantiate(aiPrefab, transform.position, Quaternion.identity);
			Transform playerShip = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
			// Values are added to whatever ShipAI is under "Ship AI" now, so Ceres must be in
			// place first, as UploadBoolData ensures.
			CeresAI = (ShipAI)playerShip.Find("Ship AI").GetComponentInChildren(typeof(ShipAI));
			ShipAI shipAI = (ShipAI)aiCopy.GetComponentInChildren(typeof(ShipAI));
			// Loops over the copy's skill array, so the player AI's SkillValues must be at least
			// as long.
			for (int i = 0; i < Extensions.get_length(shipAI.SkillValues); i++)
			{
				int num = i;
				CeresAI.SkillValues[num] = CeresAI.SkillValues[num] + shipAI.SkillValues[i];
			}
			CeresAI.CyberAttack = CeresAI.CyberAttack + shipAI.CyberAttack;
			CeresAI.CyberDefense = CeresAI.CyberDefense + shipAI.CyberDefense;
			CeresAI.CeresAI = true;
			Destroy(aiCopy);
			CountCeres();
		}
	}

	/// <summary>
	/// Resets DiiC and the twelve found flags but keeps CeresHasJoinedNeptune and
	/// LastMissionTriggered.
	/// </summary>
	public virtual void ClearCeres()
	{
		DiiC = 0;
		JunoFound = false;
		VestaFound = false;
		DianaFound = false;
		VenusFound = false;
		MinervaFound = false;
		MarsFound = false;
		MercuryFound = false;
		JupiterFound = false;
		VulcanFound = false;
		ApolloFound = false;
		CeresFound = false;
		NeptuneFound = false;
	}

	public virtual bool[] GatherBoolData()
	{
		// Order differs from the field order: Neptune is at 9 and Apollo at 10. UploadBoolData
		// reads the same order, so both must change together.
		return new bool[14]
		{
			JunoFound,
			VestaFound,
			DianaFound,
			VenusFound,
			MinervaFound,
			MarsFound,
			MercuryFound,
			JupiterFound,
			VulcanFound,
			NeptuneFound,
			ApolloFound,
			CeresFound,
			CeresHasJoinedNeptune,
			LastMissionTriggered
		};
	}

	/// <summary>
	/// Recounts the found flags into DiiCount and rebuilds the perks from zero, so a lower count
	/// also removes perks. Example: 5 found gives factory, structure and module repair; 8 or more
	/// adds all six.
	/// </summary>
	public virtual void CountCeres()
	{
		DiiCount = 0;
		if (JunoFound)
		{
			DiiCount++;
		}
		if (VestaFound)
		{
			DiiCount++;
		}
		if (DianaFound)
		{
			DiiCount++;
		}
		if (VenusFound)
		{
			DiiCount++;
		}
		if (MinervaFound)
		{
			DiiCount++;
		}
		if (MarsFound)
		{
			DiiCount++;
		}
		if (MercuryFound)
		{
			DiiCount++;
		}
		if (JupiterFound)
		{
			DiiCount++;
		}
		if (VulcanFound)
		{
			DiiCount++;
		}
		if (ApolloFound)
		{
			DiiCount++;
		}
		if (CeresFound)
		{
			DiiCount++;
		}
		if (NeptuneFound)
		{
			DiiCount++;
		}
		FactoryAvailable = false;
		AutoStructureRepair = false;
		AutoModuleRepair = false;
		AutoArmorRepair = false;
		Reinforced = false;
		BattleHardened = false;
		if (DiiCount >= 3)
		{
			FactoryAvailable = true;
		}
		if (DiiCount >= 4)
		{
			AutoStructureRepair = true;
		}
		if (DiiCount >= 5)
		{
			AutoModuleRepair = true;
		}
		if (DiiCount >= 6)
		{
			AutoArmorRepair = true;
		}
		if (DiiCount >= 7)
		{
			Reinforced = true;
		}
		if (DiiCount >= 8)
		{
			BattleHardened = true;
		}
	}

	/// <summary>
	/// Puts Ceres in the player ship's AI slot, creating it from CeresIGo once and reusing
	/// CeresTrans after that. The old AI is deactivated and kept under "PlayerModules", not
	/// destroyed. A Ceres already parented to the ship is left alone.
	/// </summary>
	public virtual void AddCeres()
	{
		Transform playerShip = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
		print("Adding CERES");
		GameObject ceres;
		if (!CeresTrans)
		{
			ceres = (GameObject)Instantiate(CeresIGo, transform.position, Quaternion.identity);
			CeresTrans = ceres.transform;
		}
		else
		{
			ceres = CeresTrans.gameObject;
		}
		if (ceres.transform.parent != playerShip)
		{
			if ((bool)playerShip.Find("Ship AI"))
			{
				Transform oldAI = ((ShipAI)playerShip.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).transform;
				oldAI.parent = GameObject.Find("PlayerModules").transform;
				oldAI.localPosition = Vector3.zero;
				oldAI.gameObject.SetActive(false);
				ceres.transform.name = "Ship AI";
				ceres.transform.parent = playerShip.Find("Ship AI");
				ceres.transform.localPosition = Vector3.zero;
				ceres.gameObject.SetActive(true);
			}
			else
			{
				ceres.transform.name = "Ship AI";
				ceres.transform.parent = playerShip;
				ceres.transform.localPosition = Vector3.zero;
				ceres.gameObject.SetActive(true);
			}
		}
		// The ship is told to take up its AI again after the swap, even when nothing was moved.
		playerShip.SendMessage("SetAI");
		CeresFound = true;
		CountCeres();
	}

	/// <summary>
	/// Like AddCeres, for restoring a save: the old "Ship AI" object is destroyed instead of kept,
	/// Ceres is parented straight to the ship, and it is not activated here.
	/// </summary>
	public virtual void AddCeres2()
	{
		Transform playerShip = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
		GameObject ceres;
		if (!CeresTrans)
		{
			ceres = (GameObject)Instantiate(CeresIGo, transform.position, Quaternion.identity);
			CeresTrans = ceres.transform;
		}
		else
		{
			ceres = CeresTrans.gameObject;
		}
		if (ceres.transform.parent != playerShip)
		{
			if ((bool)playerShip.Find("Ship AI"))
			{
				Transform oldAI = playerShip.Find("Ship AI").transform;
				Destroy(oldAI.gameObject);
				ceres.transform.name = "Ship AI";
				ceres.transform.parent = playerShip;
				ceres.transform.localPosition = Vector3.zero;
			}
			else
			{
				ceres.transform.name = "Ship AI";
				ceres.transform.parent = playerShip;
				ceres.transform.localPosition = Vector3.zero;
			}
		}
		playerShip.SendMessage("SetAI");
		CeresFound = true;
		CountCeres();
	}

	/// <summary>
	/// Restores the flags from a GatherBoolData array, then replays Ceres before each other found
	/// character, so their stats add onto Ceres. Arrays of 12 entries are accepted; the last two
	/// values then keep their previous state.
	/// </summary>
	public virtual IEnumerator UploadBoolData(bool[] booldata)
	{
		ClearCeres();
		// The one-second wait comes after ClearCeres and before the flags are written again.
		yield return new WaitForSeconds(1f);
		JunoFound = booldata[0];
		VestaFound = booldata[1];
		DianaFound = booldata[2];
		VenusFound = booldata[3];
		MinervaFound = booldata[4];
		MarsFound = booldata[5];
		MercuryFound = booldata[6];
		JupiterFound = booldata[7];
		VulcanFound = booldata[8];
		NeptuneFound = booldata[9];
		ApolloFound = booldata[10];
		CeresFound = booldata[11];
		try
		{
			CeresHasJoinedNeptune = booldata[12];
			LastMissionTriggered = booldata[13];
		}
		catch (Exception)
		{
		}
		if (CeresFound)
		{
			AddCeres2();
		}
		// Short waits space the adds over several frames, one prefab copy per step.
		yield return new WaitForSeconds(0.1f);
		if (JunoFound)
		{
			AddToCeres("Juno");
		}
		yield return new WaitForSeconds(0.1f);
		if (VestaFound)
		{
			AddToCeres("Vesta");
		}
		yield return new WaitForSeconds(0.1f);
		if (DianaFound)
		{
			AddToCeres("Diana");
		}
		yield return new WaitForSeconds(0.1f);
		if (VenusFound)
		{
			AddToCeres("Venus");
		}
		yield return new WaitForSeconds(0.1f);
		if (MinervaFound)
		{
			AddToCeres("Minerva");
		}
		yield return new WaitForSeconds(0.1f);
		if (MarsFound)
		{
			AddToCeres("Mars");
		}
		yield return new WaitForSeconds(0.1f);
		if (MercuryFound)
		{
			AddToCeres("Mercury");
		}
		yield return new WaitForSeconds(0.1f);
		if (JupiterFound)
		{
			AddToCeres("Jupiter");
		}
		yield return new WaitForSeconds(0.1f);
		if (VulcanFound)
		{
			AddToCeres("Vulcan");
		}
		yield return new WaitForSeconds(0.1f);
		if (ApolloFound)
		{
			AddToCeres("Apollo");
		}
		yield return new WaitForSeconds(0.1f);
		if (NeptuneFound)
		{
			AddToCeres("Neptune");
		}
		CountCeres();
		GameObject mH = GameObject.Find("MissionHandler");
		// Missions tied to Ceres, Apollo and Juno are activated again from the restored flags.
		if (CeresFound)
		{
			mH.BroadcastMessage("ActivateMission", 1);
			mH.BroadcastMessage("ActivateMission", 9);
			mH.BroadcastMessage("ActivateMission", 7);
			mH.BroadcastMessage("ActivateMission", 13);
		}
		if (ApolloFound)
		{
			mH.BroadcastMessage("ActivateMission", 15);
			mH.BroadcastMessage("ActivateMission", 14);
		}
		if (JunoFound)
		{
			mH.BroadcastMessage("ActivateMission", 16);
		}
	}

	/// <summary>
	/// Draws the codex as a list of buttons and a detail pane. Each button's label is a fixed
	/// SelectedName index from the data file's entry order, so that file needs at least twelve
	/// entries. Unfound characters get a "NotFound" button that selects nothing.
	/// </summary>
	public virtual void CeresGUI()
	{
		GUI.skin = GSkin;
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical(GUILayout.Width(130));
		if (GUILayout.Button(Upgrades_, "Found"))
		{
			SelectedDii = -10;
		}
		if (CeresFound)
		{
			if (GUILayout.Button(SelectedName[5], "Found"))
			{
				SelectedDii = 5;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[5], "NotFound");
		}
		if (JunoFound)
		{
			if (GUILayout.Button(SelectedName[7], "Found"))
			{
				SelectedDii = 7;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[7], "NotFound");
		}
		if (VestaFound)
		{
			if (GUILayout.Button(SelectedName[10], "Found"))
			{
				SelectedDii = 10;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[10], "NotFound");
		}
		if (DianaFound)
		{
			if (GUILayout.Button(SelectedName[2], "Found"))
			{
				SelectedDii = 2;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[2], "NotFound");
		}
		if (VenusFound)
		{
			if (GUILayout.Button(SelectedName[8], "Found"))
			{
				SelectedDii = 8;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[8], "NotFound");
		}
		if (MinervaFound)
		{
			if (GUILayout.Button(SelectedName[9], "Found"))
			{
				SelectedDii = 9;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[9], "NotFound");
		}
		if (MarsFound)
		{
			if (GUILayout.Button(SelectedName[3], "Found"))
			{
				SelectedDii = 3;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[3], "NotFound");
		}
		if (MercuryFound)
		{
			if (GUILayout.Button(SelectedName[0], "Found"))
			{
				SelectedDii = 0;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[0], "NotFound");
		}
		if (VulcanFound)
		{
			if (GUILayout.Button(SelectedName[1], "Found"))
			{
				SelectedDii = 1;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[1], "NotFound");
		}
		if (ApolloFound)
		{
			if (GUILayout.Button(SelectedName[6], "Found"))
			{
				SelectedDii = 6;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[6], "NotFound");
		}
		if (NeptuneFound)
		{
			if (GUILayout.Button(SelectedName[4], "Found"))
			{
				SelectedDii = 4;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[4], "NotFound");
		}
		if (JupiterFound)
		{
			if (GUILayout.Button(SelectedName[11], "Found"))
			{
				SelectedDii = 11;
			}
		}
		else
		{
			GUILayout.Button(SelectedName[11], "NotFound");
		}
		GUILayout.EndVertical();
		// A click on any of the buttons above consumes the event, which resets the story scroll
		// and plays the click sound.
		if (Event.current.type == EventType.Used)
		{
			ToolBar.y = 0;
			GameObject.Find("NormalClickSound").SendMessage("PlayAudio");
		}
		GUILayout.BeginVertical();
		// The upgrades page lists the perk labels that are set. BattleHardened has no label.
		if (SelectedDii == -10)
		{
			GUILayout.Space(10);
			if (FactoryAvailable)
			{
				GUILayout.Label(Factoryonline_);
			}
			if (AutoStructureRepair)
			{
				GUILayout.Label(StructureRepair_);
			}
			if (AutoModuleRepair)
			{
				GUILayout.Label(ModuleRepair_);
			}
			if (AutoArmorRepair)
			{
				GUILayout.Label(ArmorRepair_);
			}
			if (Reinforced)
			{
				GUILayout.Label(Reinforced_);
			}
		}
		else
		{
			GUILayout.Label(SelectedName[SelectedDii], "AIName");
			ToolBar = GUILayout.BeginScrollView(ToolBar);
			GUILayout.Label(SelectedStory[SelectedDii], "AIStory");
			GUILayout.EndScrollView();
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
	}

	public virtual void Main()
	{
	}
}
