// Zotiak: the eels' attack on the station, mission 23.
using UnityEngine;

public static partial class Scenes
{
	// The eels at Zotiak (EelAttackCtrl on "Eel Attack", mission 23): a player's ship near the station Zotiak opens Ceres's
	// warning (5597) and the mission, and brings the first eels, the second 45 s later; every eel destroyed completes
	// the mission (Ceres's 6666), Zotiak destroyed fails it. That dialog's answer sends the script its 999, which opens
	// mission 24, the eel hives: its encounter completes it once both hives are destroyed, and EelHiveDestructionCtrl on
	// Ceres's dialog of their end sends it its number (30), whose answer sends the script its 22: mission 25 (the Herring's
	// at Ceres) is made available.
	static readonly Thing[] Zotiak =
	{
		// Ceres's dialogs (StoryDialog).
		new Thing("Eel Attack", ""),
		new Thing("Eel Attack/Eels1", ""),
		new Thing("Eel Attack/Eels2", ""),
		new Thing("Eel Hives", ""),
		// The hives, nests and not ships: each an object's hull (ObjectStructure: its damage destroys it) tagged "Enemy", so
		// that a right click attacks it.
		new Thing("Eel Hives/Eel Hive 1", "Enemy", "Rigidbody", "BoxCollider", "ObjectStructure"),
		new Thing("Eel Hives/Eel Hive 2", "Enemy", "Rigidbody", "BoxCollider", "ObjectStructure"),
		// Where each spawns its eels (spawnEels.SpawnPoint), on its side toward Zotiak.
		new Thing("Eel Hives/Eel Hive 1/SpawnPoint", ""),
		new Thing("Eel Hives/Eel Hive 2/SpawnPoint", "")
	};

	static void WireZotiak()
	{
		StoryMission("Eels at Zotiak", "Zotiak");
		GameObject attack = GameObject.Find("Eel Attack");
		// The eels are monsters, and they and the player enemies here (the unit manager's faction tables): the player's
		// ships fire on them, and the hives see the player's ships (spawnEels: the Monsters' hostile units).
		UnitManager units = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		units.PlayerHostileTags[2] = "Monster";
		units.MonsterHostileTags[0] = "Player";
		GameObject eel = Eel();
		for (int i = 1; i <= 2; i++)
		{
			AttackEel(eel, "Eel Attack/Eels1/Eel" + i, new Vector3(400f * i, 0f, 600f));
			AttackEel(eel, "Eel Attack/Eels2/Eel" + (i + 2), new Vector3(-400f * i, 0f, 600f));
		}
		// Off the origin, which SpaceShip.RotateTowardsTarget takes for no point to turn to: an eel flies at its modules.
		Transform zotiak = StoryShip("Zotiak", "Civilian", new Vector3(0f, 0f, 300f), true).transform;
		Transform warning = StoryDialog("CeresEelsWarning", 5597);
		// The script's triggers, sent by Ceres's answers (the host's links).
		Transform destroyed = StoryAnswers("CeresEelsDestroyed", 6666, 1, new Transform[] { attack.transform }, new int[] { 999 }).transform;
		// The script's inspector values are set before its Awake, which lists the eels.
		attack.SetActive(false);
		EelAttackCtrl eels = (EelAttackCtrl)Add(attack, "EelAttackCtrl");
		eels.MissionID = 23;
		eels.Zotiak = zotiak;
		eels.Eels1 = attack.transform.Find("Eels1").gameObject;
		eels.Eels2 = attack.transform.Find("Eels2").gameObject;
		eels.DialogTrigger = warning;
		eels.DialogTriggerEelsdestroyed = destroyed;
		attack.SetActive(true);
		WireEelHives(attack.transform, eel);
	}

	// The code's eel (EelScript: it makes for the unit of the highest energy signature within its sight, flies into it,
	// latches on, drains its energy and damages it; ShipStats and SpaceShip know an eel by its name): a monster, an
	// unarmed small craft (BuildShip's drone: a drive and its power) with an empty hold, its drain's glow a blank
	// placeholder, its sight (SpaceShip.SeekTargetDistance, 100 by the script) the hives' (spawnEels.DetectionRange).
	// The prefab that the hives spawn (spawnEels.EelPrefab).
	static GameObject Eel()
	{
		GameObject eel = BuildShip("Eel", global::Type.Drone, "Monster", new string[0], prefab: true);
		ShipCargo hold = (ShipCargo)eel.GetComponent(typeof(ShipCargo));
		hold.CannonAmmo = hold.TradeAmount[1] = 0;
		SpaceShip drive = (SpaceShip)eel.GetComponent(typeof(SpaceShip));
		drive.SeekTargetDistance = 1000;
		drive.IgnoreTargets = new GameObject[0];
		GameObject drain = new GameObject("DrainEffect");
		drain.transform.parent = eel.transform;
		((EelScript)Add(eel, "EelScript")).DrainEffect = drain;
		return eel;
	}

	// An eel of the attack: a copy of the eel at its place in its group.
	static void AttackEel(GameObject eel, string path, Vector3 position)
	{
		int cut = path.LastIndexOf('/');
		GameObject copy = (GameObject)Object.Instantiate(eel, position, Quaternion.identity);
		copy.name = path.Substring(cut + 1);
		copy.transform.parent = GameObject.Find(path.Substring(0, cut)).transform;
	}

	// The eel hives, far beyond Zotiak: the encounter of mission 24 has them destroyed.
	static void WireEelHives(Transform attack, GameObject eel)
	{
		StoryMission("The Eel Hive", "Zotiak");
		EncounterMap hive = (EncounterMap)GameObject.Find("Encounters/The Eel Hive").GetComponent(typeof(EncounterMap));
		hive.EventTrig = EventTrigger.Destroy;
		hive.EventGO = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			hive.EventGO[i] = GameObject.Find("Eel Hives/Eel Hive " + (i + 1));
			hive.EventGO[i].transform.position = new Vector3(3000f + 600f * i, 0f, 3000f);
			hive.EventGO[i].rigidbody.useGravity = false;
			// A hive spawns its eels (spawnEels) once hit (ObjectStructure sends it TakingDamage), and has its neighbours spawn
			// theirs, or once the eels' radars show it a player's ship within its reach.
			Transform spawnPoint = hive.EventGO[i].transform.Find("SpawnPoint");
			spawnPoint.localPosition = new Vector3(0f, 0f, -30f);
			spawnPoint.rotation = Quaternion.Euler(0f, 180f, 0f);
			spawnEels spawner = (spawnEels)Add(hive.EventGO[i], "spawnEels");
			spawner.EelPrefab = eel;
			spawner.SpawnPoint = spawnPoint;
			// Two eels a hive at a time (its count runs to SpawnAmount and one past), then one as each is made up for
			// (RegenerateRate, 30 s): the script's 10, eleven a hive and as many from its neighbour, latch on a new game's
			// frigate at once, out of its guns' reach, and drain it within seconds.
			spawner.SpawnAmount = 1;
		}
		hive.EventNames = new string[] { "Eel Hive 1", "Eel Hive 2" };
		hive.EventGOCompletedBool = new bool[2];
		hive.EventBool = new bool[2];
		Transform end = StoryAnswers("CeresEelHivesDestroyed", 30, 1, new Transform[] { attack }, new int[] { 22 }).transform;
		EelHiveDestructionCtrl destruction = (EelHiveDestructionCtrl)Add(end.gameObject, "EelHiveDestructionCtrl");
		destruction.Enc = hive;
		destruction.EelHives = hive.EventGO;
	}
}
