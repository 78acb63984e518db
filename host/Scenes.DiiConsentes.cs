// Dii Consentes: the warp gate held by the Hydra's nodes, Charon the ferryman, Jupiter, and mission 17.
using UnityEngine;

public static partial class Scenes
{
	// The clouds the encounter shows, the warp gate (its two tubes turn back when it is recovered) and its Hydra nodes,
	// the twelve places the Dii fly to from Jupiter, Jupiter's end position, Charon's controller with his route (its
	// last waypoint "Wp6") and his attack trigger (CharonTriggerAttack), the gate's effects, the random encounters the
	// recovery ends, the notices (DiiConsentesScript finds "NotifierQ") and the encounter's dialogs (Ceres's read as
	// "Ceres/NOCAPT-<name>.", the others as "<scene>/NOCAPT-<name>."). Charon, Jupiter and the Hydra's nodes are built
	// in WireDiiConsentes.
	static readonly Thing[] DiiConsentes =
	{
		new Thing("Clouds", ""),
		new Thing("Clouds/Hydra Cloud", ""),
		new Thing("Warp Gate", ""),
		new Thing("Warp Gate/Tube 1", "", "SimpleRotate", "GateRotateTo"),
		new Thing("Warp Gate/Tube 2", "", "SimpleRotate", "GateRotateTo"),
		new Thing("Warp Gate/Gate Axis", ""),
		new Thing("Warp Gate Nodes", ""),
		new Thing("Dii Nodes", ""),
		new Thing("Jupiter End Position", ""),
		new Thing("Charon Controller", "", "CharonController"),
		new Thing("Charon Route", "", "NPCWaypointHandler"),
		new Thing("Charon Attack Trigger", "", "BoxCollider", "CharonTriggerAttack"),
		new Thing("Glare", ""),
		new Thing("Gate Particles 1", "", "ParticleSystem"),
		new Thing("Gate Particles 2", "", "ParticleSystem"),
		new Thing("Lightning", ""),
		new Thing("Wormhole Effect", ""),
		new Thing("Cloud Root", ""),
		new Thing("Entry Cloud", ""),
		new Thing("Faraway Sphere", ""),
		new Thing("RandomEncounters", ""),
		new Thing("Gui/NotifierQ", "", "NotifierQueuer"),
		// Jupiter's route to its end position (JupiterWaypointControl; its last waypoint "Wp4"), and the background of
		// Jupiter's trade window (SpaceStationEncounter.Start finds "StationBackground").
		new Thing("Jupiter Waypoints", "", "JupiterWaypointControl"),
		new Thing("Jupiter Route", "", "NPCWaypointHandler"),
		new Thing("StationBackground", "", "GUITexture")
	};

	// A blank object under a parent, placed.
	static Transform StoryPoint(Transform parent, string name, Vector3 position)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = position;
		return g.transform;
	}

	static void WireDiiConsentes()
	{
		StoryMission("Dii Consentes", "DiiConsentesArea");
		GameObject encounter = StoryEncounter("Dii Consentes");
		DiiConsentesScript dii = (DiiConsentesScript)encounter.GetComponent(typeof(DiiConsentesScript));
		dii.Enc = (EncounterMap)encounter.GetComponent(typeof(EncounterMap));
		dii.Clouds = new GameObject[] { GameObject.Find("Clouds/Hydra Cloud") };
		dii.WarpGate = GameObject.Find("Warp Gate").transform;
		dii.WarpGate.position = new Vector3(0f, 0f, 900f);
		dii.tube1 = GameObject.Find("Warp Gate/Tube 1").transform;
		dii.tube2 = GameObject.Find("Warp Gate/Tube 2").transform;
		// The tubes spin until the gate is recovered, then turn back to face the gate's axis.
		GameObject.Find("Warp Gate/Gate Axis").transform.localPosition = new Vector3(0f, 0f, -100f);
		foreach (Transform tube in new Transform[] { dii.tube1, dii.tube2 })
		{
			GateRotateTo turn = (GateRotateTo)tube.GetComponent(typeof(GateRotateTo));
			turn.RotateTo = GameObject.Find("Warp Gate/Gate Axis").transform;
			turn.enabled = false;
		}
		dii.WarpGateNodeParent = GameObject.Find("Warp Gate Nodes").transform;
		// The Hydra's nodes holding the gate: two small unarmed craft of the Hydra for the player's ships to destroy; the
		// Hydra and the player are enemies in this area (the unit manager's faction tables).
		UnitManager units = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		units.PlayerHostileTags[1] = "Hydra";
		units.HydraHostileTags[0] = "Player";
		for (int i = 0; i < 2; i++)
		{
			GameObject node = BuildShip("Hydra Node " + (i + 1), global::Type.Drone, "Hydra", new string[0]);
			node.transform.parent = dii.WarpGateNodeParent;
			node.transform.position = dii.WarpGate.position + new Vector3(300f * i - 150f, 0f, 0f);
		}
		// Jupiter, the Dii's ship, near the fleet's entry; the Dii fly from it to their twelve places.
		dii.Jupiter = BuildShip("Jupiter", global::Type.BattleShip, "Independent", new string[0]);
		dii.Jupiter.transform.position = new Vector3(-800f, 0f, 600f);
		// Jupiter trades and refits once the Dii are aboard (DiiConsentesScript, JupiterWaypointControl: WillTrade).
		SpaceStationEncounter trade = (SpaceStationEncounter)Add(dii.Jupiter, "SpaceStationEncounter");
		trade.canTrade = true;
		RouteShip(dii.Jupiter);
		dii.JupiterEndPosition = GameObject.Find("Jupiter End Position").transform;
		dii.JupiterEndPosition.position = new Vector3(-300f, 0f, 900f);
		dii.DiiNodeParent = GameObject.Find("Dii Nodes").transform;
		for (int i = 0; i < 12; i++)
		{
			StoryPoint(dii.DiiNodeParent, "Dii Node " + (i + 1), dii.JupiterEndPosition.position + Quaternion.Euler(0f, 30f * i, 0f) * new Vector3(0f, 0f, 20f));
		}
		// The encounter's first point is Jupiter (NoCharon names it once Charon is gone); its event flag, set once Charon
		// has led the player there (78), does not end it: only the gate's recovery completes mission 17.
		dii.Enc.EventTrig = EventTrigger.NonSpecific;
		dii.Enc.EventGO = new GameObject[] { dii.Jupiter };
		dii.Enc.EventNames = new string[] { "Jupiter" };
		dii.Enc.EventGOCompletedBool = new bool[1];
		dii.Enc.EventBool = new bool[1];
		WireCharon(dii);
		WireJupiterRoute(dii);
		dii.GlareObj = GameObject.Find("Glare");
		dii.Particle1 = (ParticleSystem)GameObject.Find("Gate Particles 1").GetComponent(typeof(ParticleSystem));
		dii.Particle2 = (ParticleSystem)GameObject.Find("Gate Particles 2").GetComponent(typeof(ParticleSystem));
		dii.LightningC = new Transform[] { GameObject.Find("Lightning").transform };
		dii.WormholeEffect = GameObject.Find("Wormhole Effect").transform;
		dii.CloudRoot = GameObject.Find("Cloud Root").transform;
		dii.EntryCloud = GameObject.Find("Entry Cloud").transform;
		dii.FarawaySphere = GameObject.Find("Faraway Sphere").transform;
		dii.CeresEntryDialog = StoryDialog("Ceres Dii Entry", 25, 1);
		dii.CeresEntryDialog2 = StoryDialog("Ceres Dii Entry Again", 26, 1);
		dii.CeresMeetJupiterDialog = StoryDialog("Ceres Meets Jupiter", 78, 1);
		// The host's senders. Charon speaks when a player's ship comes near him: with mission 17 on, his mission dialog
		// (DiiConsentesScript turns its MissionStarted into Proximity), whose answers start (10, and 1), halt (2) and
		// resume (3) him (CharonController). Ceres's answer on meeting Jupiter sends the encounter its 80; Jupiter's
		// dialog (the Talk of his captain, DiiConsentesScript) starts (10, and 1), halts (2) and resumes (3) his route
		// (JupiterWaypointControl).
		CharonController ctrl = (CharonController)GameObject.Find("Charon Controller").GetComponent(typeof(CharonController));
		Transform to = ctrl.transform;
		Transform jupiterRoute = GameObject.Find("Jupiter Waypoints").transform;
		dii.CharonNoMissionStartedDialog = StoryAnswers("Charon No Mission", 1, 1, new Transform[1], new int[1]).transform;
		dii.CharonMissionStartedDialog = StoryAnswers("Charon Mission", 2, 1, new Transform[] { to, to, to, to }, new int[] { 10, 2, 3, 1 }).transform;
		dii.JupiterControlDialog = StoryAnswers("Jupiter Control", 3, 1, new Transform[] { jupiterRoute, jupiterRoute, jupiterRoute, jupiterRoute }, new int[] { 10, 2, 3, 1 }).transform;
		foreach (Transform charonDialog in new Transform[] { dii.CharonNoMissionStartedDialog, dii.CharonMissionStartedDialog })
		{
			DialogTreeTrigger near = (DialogTreeTrigger)charonDialog.GetComponent(typeof(DialogTreeTrigger));
			near.@event = TriggerOn.Proximity;
			near.MessageOrigin = dii.Charon.transform;
			near.DistanceTrigger = 800f;
		}
		((DialogTreeTrigger)dii.CharonMissionStartedDialog.GetComponent(typeof(DialogTreeTrigger))).@event = TriggerOn.MissionStarted;
		// Talked to again through his captain (the ship GUI's Talk): its lines read as "DiiConsentesArea/Charon-Charon Mission.".
		Captain ferryman = (Captain)dii.Charon.transform.Find("Ship Captain").GetComponent(typeof(Captain));
		ferryman.Name = ferryman.EnglishName = "Charon";
		ferryman.DialogOptions = dii.CharonMissionStartedDialog;
		LinkAnswer(dii.CeresMeetJupiterDialog, encounter.transform, 80);
		dii.DiiConsentiisDialog = StoryDialog("Dii In Jupiter", 30, 1);
		dii.DiiConsentiisFinalDialog = StoryDialog("Dii To The Gate", 3131474, 1);
		dii.DiiArrivalDialog = StoryDialog("Dii Arrival", 301111, 1);
		dii.DiiFinalDialog = StoryDialog("Dii Gate Recovered", 303030, 1);
		dii.HostilesAtGate = new GameObject[0];
		// What the Dii's story sends out: the player's new AI, Ceres flying to Jupiter, the Dii flying to the gate.
		GameObject ai = StoryPrefab("Ship AI", "ShipAI");
		((ShipAI)ai.GetComponent(typeof(ShipAI))).SkillValues = new int[ShipAI.SkillArray.Length];
		dii.NewPlayerAI = ai;
		dii.CeresObj = StoryFlyer("Ceres Object");
		dii.DiiConsentiisObject = StoryFlyer("Dii Consentiis");
	}

	// Charon: his ship, following his route from the gate with his captain's AI, stopped at its end; his closing
	// dialog; the trigger that turns him on the player.
	static void WireCharon(DiiConsentesScript dii)
	{
		GameObject charon = BuildShip("Charon", global::Type.Cruiser, "Independent", new string[0]);
		charon.transform.position = dii.WarpGate.position - new Vector3(0f, 0f, 300f);
		RouteShip(charon);
		dii.Charon = charon;
		CharonController ctrl = (CharonController)GameObject.Find("Charon Controller").GetComponent(typeof(CharonController));
		ctrl.Charon = charon.transform;
		NPCWaypointHandler route = (NPCWaypointHandler)GameObject.Find("Charon Route").GetComponent(typeof(NPCWaypointHandler));
		// His route ends 300 short of Jupiter.
		Vector3 end = dii.Jupiter.transform.position + (charon.transform.position - dii.Jupiter.transform.position).normalized * 300f;
		for (int i = 1; i <= 6; i++)
		{
			StoryPoint(route.transform, "Wp" + i, Vector3.Lerp(charon.transform.position, end, i / 6f));
		}
		route.ShipList = new GameObject[] { charon };
		route.StartWaypointOnStart = false;
		// A looped route keeps its passed waypoints, which ReturnToGate reverses (a route that clears them leaves the
		// reversed one empty where Charon is headed); he stops within 50 of Wp2, which his way back to Wp1 passes through.
		route.LoopWaypoints = true;
		ctrl.Waypointscript = route;
		ctrl.FirstWayPoint = route.transform.Find("Wp1");
		ctrl.LastWayPoint = route.transform.Find("Wp6");
		ctrl.ReturnWayPoint = route.transform.Find("Wp2");
		ctrl.CharonEndDialog = StoryDialog("Charon End", 66, 1);
		// Its answer sends the encounter its 78 (the host's link): Charon returns to the gate and Ceres meets Jupiter.
		LinkAnswer(ctrl.CharonEndDialog, dii.Enc.transform, 78);
		dii.ReturnCharonWaypointSystem = ctrl.transform;
		dii.WayPointSystem = route.transform;
		GameObject attack = GameObject.Find("Charon Attack Trigger");
		attack.transform.position = charon.transform.position;
		BoxCollider box = (BoxCollider)attack.GetComponent(typeof(BoxCollider));
		box.isTrigger = true;
		box.size = new Vector3(600f, 600f, 600f);
		((CharonTriggerAttack)attack.GetComponent(typeof(CharonTriggerAttack))).Charon = charon.transform;
		dii.AttackTriggerBox = attack;
	}

	// A ship that follows a route (NPCWaypointHandler): its captain's AI, its waypoints (WaypointScript) and their line.
	static void RouteShip(GameObject ship)
	{
		Add(ship.transform.Find("Ship Captain").gameObject, "CaptainAI");
		GameObject line = new GameObject("WaypointLine");
		line.transform.parent = ship.transform;
		Add(line, "LineRenderer");
		Add(ship, "WaypointScript");
	}

	// Jupiter's route from its place to its end position; JupiterWaypointControl starts (10: after turning to its first
	// waypoint; 1), stops (2) and continues (3) it, and ends it within 200 of the last waypoint.
	static void WireJupiterRoute(DiiConsentesScript dii)
	{
		NPCWaypointHandler route = (NPCWaypointHandler)GameObject.Find("Jupiter Route").GetComponent(typeof(NPCWaypointHandler));
		for (int i = 1; i <= 4; i++)
		{
			StoryPoint(route.transform, "Wp" + i, Vector3.Lerp(dii.Jupiter.transform.position, dii.JupiterEndPosition.position, i / 4f));
		}
		route.ShipList = new GameObject[] { dii.Jupiter };
		route.StartWaypointOnStart = false;
		JupiterWaypointControl control = (JupiterWaypointControl)GameObject.Find("Jupiter Waypoints").GetComponent(typeof(JupiterWaypointControl));
		control.DiiConsentiis = dii.Jupiter.transform;
		control.Waypointscript = route;
		control.FirstWayPoint = route.transform.Find("Wp1");
		control.LastWayPoint = route.transform.Find("Wp4");
	}

	// A flyer of the story (Ceres, a Dii): a body that flies to its target and is gone there (CeresObjectScript).
	static GameObject StoryFlyer(string name)
	{
		GameObject flyer = StoryPrefab(name, "SphereCollider", "Rigidbody", "CeresObjectScript");
		flyer.rigidbody.useGravity = false;
		((CeresObjectScript)flyer.GetComponent(typeof(CeresObjectScript))).speed = 60f;
		((CeresObjectScript)flyer.GetComponent(typeof(CeresObjectScript))).CeresImpacteffect = StoryPrefab(name + " Impact");
		return flyer;
	}
}
