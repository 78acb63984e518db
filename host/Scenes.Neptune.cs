// The fleeing god: Neptune held by the Hydra's hacking escorts, its flight along its three flee points, mission 15, in
// Mercury's area (MercuryEnterAreaForFirstTime sends its mission object "StartMission").
using UnityEngine;

public static partial class Scenes
{
	// The mission's object (NeptuneMissionCode, in StoryScripts, with its two spawners of Hydra reinforcements found by
	// name), where the Hydra lead Neptune, Neptune's flee points (the last one found by its name, "NeptuneFleePoint 3"),
	// the Hydra's end fleet and Ceres's dialogs. The ships are built in WireNeptune. Mercury's first entry
	// (MercuryEnterAreaForFirstTime on "Mercury Entry"): once mission 15 is taken, Ceres speaks (1212) and the mission's
	// object gets "StartMission"; her first answer sends its trigger 2, which opens mission 7 and her third answer, which
	// sends 3 and completes it.
	static readonly Thing[] Neptune =
	{
		new Thing("Neptune Mission", ""),
		new Thing("Neptune Mission/SpawnRandomPosition", "", "NeptuneRandomShipGen"),
		new Thing("Neptune Mission/SpawnRandomPosition2", "", "NeptuneRandomShipGen"),
		new Thing("Hydra Destination", ""),
		new Thing("NeptuneFleePoint 1", ""),
		new Thing("NeptuneFleePoint 2", ""),
		new Thing("NeptuneFleePoint 3", ""),
		new Thing("Hydra End Fleet", ""),
		new Thing("Mercury Entry", "")
	};

	static void WireNeptune()
	{
		StoryMission("The Fleeing god", "Mercury");
		// The Hydra and the player are enemies in this area (the unit manager's faction tables): the escorts are fought.
		UnitManager units = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		units.PlayerHostileTags[2] = "Hydra";
		units.HydraHostileTags[0] = "Player";
		NeptuneMissionCode code = (NeptuneMissionCode)storyWaking.Find(g => g.name == "Neptune Mission").GetComponent(typeof(NeptuneMissionCode));
		// Neptune, a battleship, his captain's structural skill the highest (his hull 400: the end fleet's fire on him, powered
		// down, is held while the player's ship fights it).
		code.Neptune = BuildShip("Neptune", global::Type.BattleShip, "Independent", new string[0], 100).transform;
		code.Neptune.position = new Vector3(0f, 0f, 1500f);
		code.HydraCruiser = StoryShip("Hydra Cruiser", "Hydra", new Vector3(100f, 0f, 1500f), true).transform;
		// The escorts on the move plane, where the view's arrow keys bring them into its upper part to be clicked.
		code.EscortHydra = new GameObject[] { StoryShip("Hydra Escort 1", "Hydra", new Vector3(-100f, 0f, 1500f), true), StoryShip("Hydra Escort 2", "Hydra", new Vector3(0f, 0f, 1400f), true) };
		code.FreeEscortHydra = new GameObject[0];
		// The end fleet, four corvettes (as the Hydra at Ceres), near the last flee point.
		for (int i = 1; i <= 4; i++)
		{
			CombatShip("Hydra End Fleet/Hydra " + i, global::Type.Corvette, "Hydra", new Vector3(2500f + 100f * i, 0f, 4000f));
		}
		code.HydraEndFleet = GameObject.Find("Hydra End Fleet").transform;
		code.HydraDestination = GameObject.Find("Hydra Destination").transform;
		code.HydraDestination.position = new Vector3(0f, 0f, 4000f);
		code.NeptuneDestination1 = GameObject.Find("NeptuneFleePoint 1").transform;
		code.NeptuneDestination2 = GameObject.Find("NeptuneFleePoint 2").transform;
		code.NeptuneDestination3 = GameObject.Find("NeptuneFleePoint 3").transform;
		// Flown in some four minutes from where the escorts fall, within the six before the reinforcements come
		// (StartSpawningRandomHydraShips).
		code.NeptuneDestination1.position = new Vector3(1000f, 0f, 3000f);
		code.NeptuneDestination2.position = new Vector3(2000f, 0f, 3500f);
		code.NeptuneDestination3.position = new Vector3(2500f, 0f, 4000f);
		code.CeresEscortDestroyedDialog = StoryDialog("Ceres Neptune Free", code.CeresEscortTriggerNumber, 1);
		code.CeresNeptuneHasStoppedDialog = StoryDialog("Ceres Neptune Stopped", code.CeresNeptuneHasStoppedTriggerNumber, 1);
		code.CeresNeptuneSelfDestructDialog = StoryDialog("Ceres Neptune Self Destruct", code.CeresNeptuneSelfDestructNumber, 1);
		code.CeresAllHydraDestroyedDialog = StoryDialog("Ceres Hydra Destroyed", code.CeresAllHydraDestroyedNumber, 1);
		code.HackingEffect = StoryPrefab("HackEffect");
		code.CeresObj = StoryFlyer("Ceres Neptune");
		((CeresObjectScript)code.CeresObj.GetComponent(typeof(CeresObjectScript))).DiiToAdd = "Neptune";
		MercuryEnterAreaForFirstTime entry = (MercuryEnterAreaForFirstTime)Add(GameObject.Find("Mercury Entry"), "MercuryEnterAreaForFirstTime");
		entry.MissionStart = code.transform;
		entry.CeresFirstDialog = StoryDialog("CeresMercuryFirst", entry.TriggerNumber, 3);
		FirstEntryAnswers(entry.CeresFirstDialog, entry.transform);
		// The reinforcements: Hydra frigates made near Neptune, from a prefab as active as the engine's prefabs are (an inactive
		// one made inactive copies, whose ShipStats NeptuneRandomShipGen did not find), kept out of the scene (made as a
		// ship of the scene, it stood at the spawner, near the fleet's entry, a Hydra ship of its own).
		GameObject raider = BuildShip("Hydra Raider", global::Type.Frigate, "Hydra", new string[0], prefab: true);
		Add(raider.transform.Find("Ship Captain").gameObject, "CaptainAI");
		foreach (Transform spawner in code.transform)
		{
			NeptuneRandomShipGen gen = (NeptuneRandomShipGen)spawner.GetComponent(typeof(NeptuneRandomShipGen));
			gen.Ships = new GameObject[] { raider };
			gen.Neptune = code.Neptune.gameObject;
			gen.TagToShip = "Hydra";
			gen.RandomExternals = false;
		}
	}
}
