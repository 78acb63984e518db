// The battle at Ceres's derelict in "CeresFind" (CeresCombatMK2): the Hydra there, seen with the derelict, attack the
// player's ships; the big Hydra ship holds its fire until they are few or it is hit, when the Hydra's second fleet and
// the Terran fleet come, Romulus's cruiser among them; the big Hydra ship destroyed, the derelict explodes.
using UnityEngine;

public static partial class Scenes
{
	// The battle's fleets (their ships made in WireCeresCombat, each fleet's ships its parent's children, which the script
	// hides as it wakes), the Terran fleet's way, the battle commanders and the battle's messages.
	static readonly Thing[] CeresCombat =
	{
		new Thing("Hydra At Ceres", ""),
		new Thing("Hydra Second Fleet", ""),
		new Thing("Terran Fleet", ""),
		new Thing("Terran Fleet Destination", ""),
		new Thing("BattleCommandersAfterCeres", ""),
		new Thing("BattleCommandersAfterCeres/Terrans", "", "BattleCommander"),
		new Thing("BattleCommandersAfterCeres/Hydra", "", "BattleCommander"),
		new Thing("DialogManager/Hydra At Ceres", "", "DialogTrigger"),
		new Thing("DialogManager/Hydra Powering Up", "", "DialogTrigger")
	};

	// CeresCombatMK2's inspector values, on an object woken once they are set: the derelict (CeresShip, seen by the
	// player's ships), the Hydra at it (two corvettes, which the script damages as they come), the big Hydra ship (a
	// cruiser), the Hydra's second fleet (one corvette), the Terran fleet (the cruiser that Romulus replaces and two
	// frigates) and Romulus, the ship of the tutorial's end. The Hydra and the player, the Hydra and the Terran Alliance
	// are enemies in this area.
	static void WireCeresCombat(GameObject derelict, GameObject mission, GameObject romulus)
	{
		UnitManager units = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		units.PlayerHostileTags[2] = "Hydra";
		units.HydraHostileTags[0] = "Player";
		units.HydraHostileTags[1] = "Terran Alliance";
		units.TerranAllianceHostileTags[0] = "Hydra";
		GameObject ctrl = new GameObject("Ceres Combat");
		ctrl.SetActive(false);
		CeresCombatMK2 combat = (CeresCombatMK2)Add(ctrl, "CeresCombatMK2");
		combat.Mission = mission;
		combat.CeresShip = derelict;
		combat.HydraFleetAtCeres = GameObject.Find("Hydra At Ceres").transform;
		CombatShip("Hydra At Ceres/Hydra 1", global::Type.Corvette, "Hydra", new Vector3(-1650f, 0f, 350f));
		CombatShip("Hydra At Ceres/Hydra 2", global::Type.Corvette, "Hydra", new Vector3(-1550f, 0f, 400f));
		combat.BigHydraShip = CombatShip("Big Hydra", global::Type.Cruiser, "Hydra", new Vector3(-1700f, 0f, 450f));
		combat.HydraExtrafleetTrans = GameObject.Find("Hydra Second Fleet").transform;
		CombatShip("Hydra Second Fleet/Hydra 3", global::Type.Corvette, "Hydra", new Vector3(-1800f, 0f, 600f));
		combat.TerranfleetTrans = GameObject.Find("Terran Fleet").transform;
		combat.BattleCruiserToReplace = CombatShip("Terran Fleet/Terran Cruiser", global::Type.Cruiser, "Terran Alliance", new Vector3(-1300f, 0f, 500f)).transform;
		CombatShip("Terran Fleet/Terran Frigate 1", global::Type.Frigate, "Terran Alliance", new Vector3(-1250f, 0f, 450f));
		CombatShip("Terran Fleet/Terran Frigate 2", global::Type.Frigate, "Terran Alliance", new Vector3(-1300f, 0f, 400f));
		combat.TerranFleetDestination = GameObject.Find("Terran Fleet Destination").transform;
		combat.TerranFleetDestination.position = new Vector3(-1600f, 0f, 450f);
		combat.TheRealRomulus = romulus.transform;
		// Romulus outlives the battle (the script gives him his Talk after it and the Terran commander guards him): his
		// hull gone, his ship is disabled for a while, not destroyed (SpaceShipDestroyed.DisabledOnDestruction).
		((SpaceShipDestroyed)romulus.GetComponent(typeof(SpaceShipDestroyed))).DisabledOnDestruction = true;
		BattleCommander terrans = (BattleCommander)GameObject.Find("BattleCommandersAfterCeres/Terrans").GetComponent(typeof(BattleCommander));
		terrans.ProtectiveTargets = new GameObject[1];
		terrans.Ships = new GameObject[] { GameObject.Find("Terran Fleet/Terran Frigate 1"), GameObject.Find("Terran Fleet/Terran Frigate 2") };
		combat.TerranBC = terrans;
		combat.HydraBC = (BattleCommander)GameObject.Find("BattleCommandersAfterCeres/Hydra").GetComponent(typeof(BattleCommander));
		combat.HydraBC.ProtectiveTargets = new GameObject[] { combat.BigHydraShip };
		combat.HydraBC.Ships = new GameObject[] { GameObject.Find("Hydra Second Fleet/Hydra 3") };
		combat.HydraBC.enabled = false;
		// The messages: the Hydra sighted, the big ship powering up (their lines under "CeresFind/DialogT-NOCAPT-<name>",
		// and under its captain's name once a language is set),
		// Romulus's words as he comes (his dialog, 1: "CeresFind/NOCAPT-Romulus Arrives.") and his Talk once the Hydra
		// are gone ("CeresFind/NOCAPT-Romulus After The Battle.").
		combat.TriggerCeresSight = StoryMessage("DialogManager/Hydra At Ceres", combat.BigHydraShip.transform, 0).transform;
		combat.BigHydraPoweringupDialog = StoryMessage("DialogManager/Hydra Powering Up", combat.BigHydraShip.transform, 0).transform;
		combat.RomulusDialogTrigger = StoryDialog("Romulus Arrives", combat.RomulusTriggerNumber);
		combat.NewRomulusDialog = StoryDialog("Romulus After The Battle", 2);
		ctrl.SetActive(true);
	}

	// A ship of the battle, of its type and side, with its captain's AI, under its fleet's parent.
	static GameObject CombatShip(string path, global::Type type, string tag, Vector3 position)
	{
		int cut = path.LastIndexOf('/');
		GameObject ship = BuildShip(path.Substring(cut + 1), type, tag, new string[0]);
		if (cut >= 0)
		{
			ship.transform.parent = GameObject.Find(path.Substring(0, cut)).transform;
		}
		ship.transform.position = position;
		Captain captain = (Captain)ship.transform.Find("Ship Captain").GetComponent(typeof(Captain));
		Add(captain.gameObject, "CaptainAI");
		// The Hydra's captains go by their side's name (the messages from the big ship read it: "DialogT-Hydra-<name>").
		if (tag == "Hydra")
		{
			captain.Name = captain.EnglishName = tag;
		}
		((SpaceShip)ship.GetComponent(typeof(SpaceShip))).IgnoreTargets = new GameObject[0];
		return ship;
	}
}
