// Sleeping Beauty: a wreck's beacon near the fleet's entry, the wrecked cruiser with its cryotube, mission 20.
using UnityEngine;

public static partial class Scenes
{
	// The beacon whose message ("Wreck", a message window read from AllSceneFiles as "<scene>/Wreck-MessageWindow-30")
	// opens the mission, the cruiser hidden until its trigger, and the gravity hole the launched tube drifts to (GravityHole:
	// it pulls the bodies within its range, crushes what enters its core, a trigger sphere). The
	// encounter's scripts (StoryScripts: SleepingBeautyCtrl, sleepingBSalvage that pays for the cruiser's salvage) are
	// wired in WireSleepingBeauty.
	static readonly Thing[] SleepingBeauty =
	{
		new Thing("Cruiser Beacon", "", "Rigidbody", "BoxCollider"),
		new Thing("Wreck", "", "messageWindow"),
		new Thing("Derelict Cruiser", "", "Rigidbody", "BoxCollider"),
		new Thing("Gravity Hole", "", "SphereCollider", "GravityHole")
	};

	static void WireSleepingBeauty()
	{
		StoryMission("Sleeping Beauty", "SleepingBeautyArea");
		GameObject encounter = StoryEncounter("Sleeping Beauty");
		SleepingBeautyCtrl ctrl = (SleepingBeautyCtrl)encounter.GetComponent(typeof(SleepingBeautyCtrl));
		ctrl.MessageOrigin = GameObject.Find("Cruiser Beacon").transform;
		ctrl.MessageOrigin.position = new Vector3(0f, 0f, 300f);
		ctrl.MessageTrans = GameObject.Find("Wreck").transform;
		GameObject cruiser = GameObject.Find("Derelict Cruiser");
		cruiser.transform.position = new Vector3(0f, 0f, 900f);
		cruiser.rigidbody.useGravity = false;
		ctrl.WreckedCruiser = cruiser.transform;
		ctrl.CruiserTrans = cruiser.transform;
		ctrl.GravityHole = GameObject.Find("Gravity Hole").transform;
		ctrl.GravityHole.position = new Vector3(2000f, 0f, 900f);
		SphereCollider core = (SphereCollider)ctrl.GravityHole.GetComponent(typeof(SphereCollider));
		core.isTrigger = true;
		core.radius = 50f;
		// The cryotube the cruiser launches: a body that drifts, found again by its save id; a pickup (tagged Loot, as the
		// drones and ships look for it) that goes whole into the fleet's PlayerInventory (MoveToInventory), where
		// SleepingBeautyCtrl waits for it, the pickup showing its name (FactoryInfo).
		ctrl.Cryotube = StoryPrefab("Cryotube", "Rigidbody", "SaveGameID", "MoveToInventory", "FactoryInfo");
		ctrl.Cryotube.tag = "Loot";
		((FactoryInfo)ctrl.Cryotube.GetComponent(typeof(FactoryInfo))).Name = "Cryotube";
		ctrl.Cryotube.rigidbody.useGravity = false;
		((sleepingBSalvage)encounter.GetComponent(typeof(sleepingBSalvage))).MissionTrans = encounter.transform;
		// The host's senders: the beacon scanned shows the cruiser (87); the cruiser scanned offers its salvage, whose
		// button pays for it (14, sleepingBSalvage).
		ctrl.MessageOrigin.rigidbody.useGravity = false;
		StoryScan(ctrl.MessageOrigin.gameObject, encounter.transform, 87, false);
		StoryScan(cruiser, encounter.transform, 14, true);
	}
}
