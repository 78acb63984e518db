// Ceres's area "CeresFind": its own story. CeresFindStart sets up the player's ship as the area opens and then hands
// the closing talk to the tutorial's end (EndTutorial on "10TutorialEndM2"), whose answer completes the new game's
// first mission and opens "Lost souls"; the trade station Khaos holds the fire of every ship in its sphere.
using UnityEngine;

public static partial class Scenes
{
	static readonly Thing[] CeresFind =
	{
		new Thing("CeresFindStart", "", "AudioSource", "CeresFindStart"),
		// The station's protective sphere (CeresFindStationProtection), ahead beyond the player's entry.
		new Thing("Trade Station Khaos", "", "CeresFindStationProtection"),
		// The tutorial's end: CeresFindStart and LoadScene find it by this name. Its captain's ship and the extra ship
		// are made in WireCeresFind; the markers are where the extra ship comes in, goes to, and where both leave for.
		new Thing("10TutorialEndM2", "", "AudioSource", "EndTutorial"),
		new Thing("ExtraShipStartPos", ""),
		new Thing("ExtraShipPos", ""),
		new Thing("Station Position", ""),
		new Thing("DestinationPosForOct", ""),
		// The captain's closing dialog (its lines in AllSceneFiles under "CeresFind/NOCAPT-DialogTreeTutorialEnd."; its
		// answers: WireClosingTalk).
		new Thing("DialogManager", ""),
		new Thing("DialogManager/DialogTreeTutorialEnd", "", "DialogTreeScript"),
		// A place of interest: the wormhole that ScanCeres and EndTutorial hand Ceres's wormhole dialog (the "Wormhole"
		// children of "PlacesOfInterest"); a player's ship within its radar range discovers it (PlaceOfInterest.LayerLoop).
		// A save keeps its discovery under its SaveGameID (SaveGameManagerScript.SavePlaceOfInt).
		new Thing("PlacesOfInterest/Wormhole", "", "PlaceOfInterest", "SaveGameID"),
		// Ceres's derelict (ScanCeres, scanned from within its MinimumScanDistance; a right click on it, tagged ScanAble,
		// opens its window: CameraClickLookAt2's OpenMenu), its wreck ("CeresShip", killed in the explosion), the point that
		// Lost souls leads to before it, Ceres's wormhole message (a DialogTrigger by proximity to the wormhole, which
		// ScanCeres hands the player's ship as its origin) and the message window those triggers fill.
		new Thing("Derelict Ship", "ScanAble", "BoxCollider", "AudioSource", "CombatLayerChanger", "ScanCeres"),
		new Thing("Derelict Ship/CeresShip", "", "ObjectDestroy"),
		new Thing("Lost souls Signal", ""),
		new Thing("DialogManager/CeresDialogTriggers", ""),
		new Thing("DialogManager/CeresDialogTriggers/NearWormhole", "", "DialogTrigger"),
		new Thing("DialogTriggerHandler", "", "DialogTriggerHndlScript")
	};

	// CeresFind's inspector values: the station ahead, the captain who speaks and the extra ship (Terran
	// Alliance ships), the markers, and the closing dialog's one answer.
	static void WireCeresFind()
	{
		GameObject.Find("Trade Station Khaos").transform.position = new Vector3(0f, 0f, 2500f);
		// The wormhole lies west, beyond the radar's reach from the entry; its texts' languages empty, as the editor
		// serializes them (slot 0 takes Text).
		PlaceOfInterest wormhole = (PlaceOfInterest)GameObject.Find("PlacesOfInterest/Wormhole").GetComponent(typeof(PlaceOfInterest));
		wormhole.transform.position = new Vector3(-1100f, 0f, -500f);
		wormhole.Text = "Wormhole";
		wormhole.TextArray = new string[] { "", "", "" };
		wormhole.DescriptionArray = new string[] { "", "", "" };
		EndTutorial end = (EndTutorial)GameObject.Find("10TutorialEndM2").GetComponent(typeof(EndTutorial));
		end.MessageFrom = BuildShip("Romulus", global::Type.Frigate, "Terran Alliance", new string[0]);
		end.MessageFrom.transform.position = new Vector3(100f, 0f, -300f);
		end.ExtraShip = BuildShip("Ching Yuan", global::Type.Frigate, "Terran Alliance", new string[0]);
		GameObject.Find("ExtraShipStartPos").transform.position = new Vector3(-100f, 0f, -300f);
		end.ExtraShipPos = GameObject.Find("ExtraShipPos").transform;
		end.ExtraShipPos.position = new Vector3(-50f, 0f, -400f);
		end.Position = GameObject.Find("Station Position").transform;
		end.Position.position = new Vector3(0f, 0f, -200f);
		GameObject.Find("DestinationPosForOct").transform.position = new Vector3(0f, 0f, -200f);
		NoDialogAudio();
		// Lost souls plays here: its encounter's destinations are the Situla, the signal beyond her and Ceres's derelict
		// (the kept encounter takes this area's points while it is loaded), and the mission starts its encounter in this
		// scene. The Situla drifts ahead of the player's ship in the view that the closing talk leaves (the camera looks
		// north-west down on the ship), beyond the encounter's reach; the signal and the derelict lie on beyond her. The
		// derelict reached, or Ceres found (ScanCeres's Mission), completes it.
		GameObject situla = LostSoulsShip("Situla", "Tacita Vita", new Vector3(-87f, 0f, -87f));
		StoryMission("Lost souls", "CeresFind");
		EncounterMap lost = (EncounterMap)GameObject.Find("Encounters/Lost souls").GetComponent(typeof(EncounterMap));
		lost.EventTrig = EventTrigger.Destination;
		// Reached by a ship within 200 (the fleet, selected, flies in formation around a point).
		lost.DestinationRange = 200f;
		GameObject signal = GameObject.Find("Lost souls Signal");
		signal.transform.position = new Vector3(-800f, 0f, 200f);
		GameObject derelict = WireDerelict(lost.gameObject);
		// The derelict's point is its wreck's near end, on the side the signal is (a ship there sees the derelict off the
		// screen's centre, which the ship panel covers).
		Transform wreck = derelict.transform.Find("CeresShip");
		wreck.localPosition = new Vector3(150f, 0f, -20f);
		lost.EventGO = new GameObject[] { situla, signal, wreck.gameObject };
		lost.EventNames = new string[] { situla.name, signal.name, "Derelict Ship" };
		lost.EventGOCompletedBool = new bool[3];
		lost.EventBool = new bool[3];
		WireCeresCombat(derelict, lost.gameObject, end.MessageFrom);
		Transform leaves = WireOctavious(end, wormhole.gameObject);
		((ScanCeres)derelict.GetComponent(typeof(ScanCeres))).OcativiousByeBye = leaves;
		WireLostSoulsCourse(lost, signal.transform, GameObject.Find("Big Hydra"), leaves);
		DialogTreeScript dialog = (DialogTreeScript)GameObject.Find("DialogManager/DialogTreeTutorialEnd").GetComponent(typeof(DialogTreeScript));
		end.newDialogSystem = dialog.transform;
		Serialized(dialog);
		WireClosingTalk(dialog, end);
		// The Situla's captain speaks as the player's ship reaches her (DialogTreeScript reads her tree's lines under
		// "CeresFind/Tacita Vita-"); her second answer calls the Satyr, whose captain Cato then speaks (his tree's
		// trigger, number 1, under "CeresFind/Cato-"). What opens the two trees the code does not tell: the host's choice.
		DialogTreeTrigger satyr = (DialogTreeTrigger)LostSoulsShip("Satyr", "Cato", new Vector3(-250f, 0f, 50f)).GetComponentInChildren(typeof(DialogTreeTrigger));
		satyr.@event = TriggerOn.TriggerOnCommand;
		satyr.DialogID = 1;
		DialogTreeScript situlaTree = (DialogTreeScript)situla.GetComponentInChildren(typeof(DialogTreeScript));
		situlaTree.ResponseTriggerLink = new Transform[] { null, satyr.transform };
		situlaTree.ResponseTriggerNumber = new int[] { 0, 1 };
	}

	// A civilian freighter of Lost souls with its captain, who speaks by her dialog tree ("DialogTree<ship>", whose
	// first answer leads to its second page) as the player's ship comes within 80 (nearer than Lost souls' reach).
	static GameObject LostSoulsShip(string name, string captain, Vector3 position)
	{
		GameObject ship = BuildShip(name, global::Type.Freighter, "Civilian", new string[0]);
		ship.transform.position = position;
		Captain capt = (Captain)ship.transform.Find("Ship Captain").GetComponent(typeof(Captain));
		capt.Name = capt.EnglishName = captain;
		DialogTreeTrigger tree = DialogTree(ship, "DialogTree" + name, "Page", 80f);
		tree.DialogToTrigger.Capt = capt;
		return ship;
	}

	// Ceres's derelict (ScanCeres) and what it reads: its wreck, Lost souls' encounter (its Mission), the voice lines of
	// each language ("<language>/Dialog1" to 5), Ceres's strike at the player's ship (CeresObj, a flyer with
	// CeresObjectScript that adds no Dii: ScanCeres installs Ceres by the talk's "Ceres?"), its impact (a particle effect
	// and a blank placeholder), Ceres's AI (the CeresAIManager's, its image for her wormhole message) and that message.
	// Found once (CeresAIManager.CeresFound), the event is complete in a later entry: the wreck is gone.
	static GameObject WireDerelict(GameObject mission)
	{
		GameObject derelict = GameObject.Find("Derelict Ship");
		derelict.transform.position = new Vector3(-1600f, 0f, 300f);
		((BoxCollider)derelict.GetComponent(typeof(BoxCollider))).size = new Vector3(80f, 30f, 160f);
		// Its power dead, it shows on a ship's radar only within 400 (1000 less 600: CombatLayerChanger.SignalBeyondRadar).
		((CombatLayerChanger)derelict.GetComponent(typeof(CombatLayerChanger))).SignalBeyondRadar = -600;
		for (int language = 0; language < 3; language++)
		{
			GameObject lines = new GameObject(language.ToString());
			lines.transform.parent = derelict.transform;
			for (int i = 1; i <= 5; i++)
			{
				GameObject line = new GameObject("Dialog" + i);
				line.transform.parent = lines.transform;
				((AudioSource)Add(line, "AudioSource")).clip = new AudioClip();
			}
		}
		CeresAIManager manager = (CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager));
		ScanCeres scan = (ScanCeres)derelict.GetComponent(typeof(ScanCeres));
		scan.EventComplete = manager.CeresFound;
		scan.Mission = mission;
		scan.CeresAI = manager.CeresIGo.transform;
		scan.CeresImage = new Texture2D(1, 1);
		scan.CeresObj = StoryFlyer("Ceres Strike");
		((CeresObjectScript)scan.CeresObj.GetComponent(typeof(CeresObjectScript))).CollisionAddToShip = false;
		scan.CeresImpacteffect = StoryPrefab("Ceres Impact Effect", "ParticleSystem");
		scan.Impact = StoryPrefab("Ceres Impact");
		DialogTrigger wormhole = (DialogTrigger)GameObject.Find("DialogManager/CeresDialogTriggers/NearWormhole").GetComponent(typeof(DialogTrigger));
		wormhole.TriggerObj = new GameObject[] { GameObject.Find("PlacesOfInterest/Wormhole") };
		wormhole.MultiMessage = new Transform[0];
		wormhole.TriggerObjects = new GameObject[0];
		return derelict;
	}

	// Ceres, the AI that the derelict installs on the player's ship (CeresAIManager.CeresIGo: a ship's AI, CeresAI), on a
	// new GameControl; and in an area with dialogs, Ceres's words once seven Dii are found (CeresDialogGathered, its
	// 6666), which CeresAIManager sends as it opens mission 17.
	static void WireCeresAI(bool area)
	{
		CeresAIManager manager = (CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager));
		if (manager.CeresIGo == null)
		{
			manager.CeresIGo = StoryPrefab("Ceres", "ShipAI", "FactoryInfo", "ModuleBase");
			// Named by the modules' text ("Ship AI 4": Ceres, her module type's number).
			((FactoryInfo)manager.CeresIGo.GetComponent(typeof(FactoryInfo))).LocalizationID = 4;
			((ModuleBase)manager.CeresIGo.GetComponent(typeof(ModuleBase))).ModuleType = ModuleTyp.Ceres;
			((ModuleBase)manager.CeresIGo.GetComponent(typeof(ModuleBase))).enabled = false;
			ShipAI ceres = (ShipAI)manager.CeresIGo.GetComponent(typeof(ShipAI));
			ceres.Name = "Ceres";
			ceres.CeresAI = true;
			ceres.Image = new Texture2D(1, 1);
			ceres.SkillValues = new int[ShipAI.SkillArray.Length];
		}
		if (area && GameObject.Find("DialogManager") != null)
		{
			manager.CeresDialogGathered = StoryDialog("Ceres Dii Gathered", 6666);
		}
	}
}
