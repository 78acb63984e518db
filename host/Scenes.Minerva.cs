// Minerva: Ceres's dialogs, Minerva's part in the wreck, Glaucus, and mission 14 that opens once Glaucus is there.
using UnityEngine;

public static partial class Scenes
{
	// The wreck and Minerva's part in it (loot, hidden until ejected), the area whose base the codes destroy, the
	// merchant told of the encounter, the boarding advice (a message window, "<scene>/Minerva Advice-MessageWindow-1510"),
	// Ceres's dialogs (Ceres's lines read as "Ceres/NOCAPT-<name>.") and where Ceres sets out for the player's ship.
	// Glaucus and the encounter's scripts (StoryScripts) are wired in WireMinerva.
	static readonly Thing[] Minerva =
	{
		new Thing("Derelict Ship", "", "Rigidbody", "BoxCollider"),
		new Thing("Derelict Ship/Minerva Part", "", "Rigidbody", "BoxCollider", "Loot"),
		new Thing("Area 3", ""),
		new Thing("Trader (1)", ""),
		new Thing("Minerva Advice", "", "messageWindow"),
		new Thing("Ceres Start", "")
	};

	static void WireMinerva()
	{
		GameObject encounter = StoryEncounter("Minerva");
		MinervaEncounterScript minerva = (MinervaEncounterScript)encounter.GetComponent(typeof(MinervaEncounterScript));
		minerva.MinervaMissionS = StoryMission("Minerva", "MinervaArea");
		// The encounter's three steps: the part on board, Glaucus scanned, the codes.
		minerva.EncounterScript = (EncounterMap)encounter.GetComponent(typeof(EncounterMap));
		if (minerva.EncounterScript.EventBool.Length < 3)
		{
			minerva.EncounterScript.EventBool = new bool[3];
		}
		((Behaviour)encounter.GetComponent(typeof(SendTriggerValOnProximity))).enabled = false;
		GameObject wreck = GameObject.Find("Derelict Ship");
		// Above the move plane (y 0): Minerva's part drifts off it a few units up or down as the random push has it, and
		// below the plane a click on it lands on the plane.
		wreck.transform.position = new Vector3(0f, 20f, 600f);
		minerva.WreckedShip = wreck.transform;
		minerva.minervaPart1 = GameObject.Find("Derelict Ship/Minerva Part");
		minerva.minervaPart1.rigidbody.useGravity = false;
		minerva.minervaPart1.SetActive(false);
		GameObject glaucus = BuildShip("Glaucus", global::Type.Frigate, "Independent", new string[0]);
		glaucus.transform.position = new Vector3(100f, 0f, 600f);
		minerva.Glaucus = glaucus.transform;
		minerva.Area3 = GameObject.Find("Area 3").transform;
		WireCannibalStation();
		minerva.BoardingAdvice = GameObject.Find("Minerva Advice").transform;
		((messageWindow)minerva.BoardingAdvice.GetComponent(typeof(messageWindow))).MessageNumber = minerva.TriggerEncounterAdvice;
		minerva.CeresFirstDialog = StoryDialog("Ceres Minerva First", minerva.DialogFirstTriggerNumber, 1);
		minerva.CeresMinervalOnBoardDialog = StoryDialog("Ceres Minerva On Board", minerva.MinervaOnBoardTrigger, 1);
		minerva.CeresAfterScanningGlaucusDialog = StoryDialog("Ceres Glaucus Scanned", minerva.AfterScanningGlaucusTrigger, 1);
		minerva.CeresHasCodesDialog = StoryDialog("Ceres Glaucus Codes", 9966, 1);
		// The host's senders, in the mission's order: Ceres's first answer brings the boarding advice (1510); the wreck
		// scanned ejects Minerva's part (3325); the part scanned, its button takes her on board (1568); Glaucus scanned
		// (12320); Ceres's answer on it gives his codes (9966), which arm the proximity trigger at Glaucus
		// (SendTriggerValOnProximity on the encounter, placed at him): near him it opens Ceres's codes dialog, whose
		// answer turns him into the player's ship (1500).
		LinkAnswer(minerva.CeresFirstDialog, encounter.transform, minerva.TriggerEncounterAdvice);
		LinkAnswer(minerva.CeresAfterScanningGlaucusDialog, encounter.transform, 9966);
		LinkAnswer(minerva.CeresHasCodesDialog, encounter.transform, minerva.TriggerGlaucusToPlayer);
		wreck.rigidbody.useGravity = false;
		StoryScan(wreck, encounter.transform, minerva.EjectMinervaPart, false);
		// Minerva's part is pushed off the wreck (8000 at once): it drifts some 30 units clear and stops.
		minerva.minervaPart1.rigidbody.mass = 20f;
		minerva.minervaPart1.rigidbody.drag = 0.2f;
		StoryScan(minerva.minervaPart1, encounter.transform, minerva.MinervaPartonBoardTriggerNr, true);
		StoryScan(glaucus, encounter.transform, minerva.AfterScanningGlaucusTrigger, false);
		encounter.transform.position = glaucus.transform.position;
		SendTriggerValOnProximity near = (SendTriggerValOnProximity)encounter.GetComponent(typeof(SendTriggerValOnProximity));
		near.Receiver = minerva.CeresHasCodesDialog;
		near.TriggerValue = 9966;
		// Ceres flying from her start to the player's ship: a body that hits its target and adds no Dii (the encounter adds
		// Minerva itself: AddToCeres at 1500).
		minerva.CeresInstPos = GameObject.Find("Ceres Start").transform;
		minerva.CeresObj = StoryFlyer("Ceres Object");
		((CeresObjectScript)minerva.CeresObj.GetComponent(typeof(CeresObjectScript))).CollisionAddToShip = false;
	}
}
