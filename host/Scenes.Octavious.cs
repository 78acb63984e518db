// Octavious and his ship, the Ching Yuan (EndTutorial's extra ship), in "CeresFind": the closing talk's answers that
// take the ship into the fleet, his messages while he flies with the player, his talk, the cloud that dims his radar,
// and his leaving once Ceres is found; and Lost souls past the Situla (MoveDestionation): the big Hydra ship destroyed,
// a broken part of Ceres's ship shows, and scanned it turns the encounter to the derelict.
using UnityEngine;

public static partial class Scenes
{
	// Romulus's closing talk (EndTutorial's newDialogSystem; its pages' lines, root first, under "CeresFind/NOCAPT-
	// DialogTreeTutorialEnd."): "Thank you. I am ready." ends the tutorial (2); "May the Ching Yuan fly with us?" asks for
	// the extra ship (1) and leads to Romulus's yes, whose answer ends it (2); "Will Ceres station pay well for this?" is
	// a Trader check whose success raises Lost souls' pay (0: the mission's TriggerVal 1, SkillSuccessMoneyReward),
	// each outcome a page whose answer ends it (2).
	static void WireClosingTalk(DialogTreeScript root, EndTutorial end)
	{
		Transform to = end.transform;
		DialogTreeScript yes = TalkPage(root, "Ching Yuan", to, 2);
		DialogTreeScript won = TalkPage(root, "Paid Well", to, 2);
		DialogTreeScript lost = TalkPage(root, "Paid As Agreed", to, 2);
		root.DialogString = new string[1];
		root.DialogStringAvailable = new bool[] { true };
		root.ResponeOptions = new string[3];
		root.ResponeOptionsAvailable = new bool[] { true, true, true };
		root.responseLink = new Transform[] { null, yes.transform, null };
		root.ResponseTriggerLink = new Transform[] { to, to, null };
		root.ResponseTriggerNumber = new int[] { 2, 1, 0 };
		root.AmountMoneyCheck = new int[3];
		root.SkillBasedResponse = new string[] { "", "", "Trader" };
		root.SkillBasedPercentage = new int[] { 0, 0, 20 };
		root.SkillSuccessLink = new Transform[] { null, null, won.transform };
		root.SkillFailureLink = new Transform[] { null, null, lost.transform };
		root.SkillSuccessTriggerLink = new Transform[] { null, null, to };
		root.SkillTriggerNumber = new int[3];
		root.SkillFailureTriggerLink = new Transform[3];
		StoryMission("Lost souls", "CeresFind").SkillSuccessMoneyReward = 1500;
	}

	// A page of a dialog tree under its root (one line, one answer that sends the number to the receiver).
	static DialogTreeScript TalkPage(DialogTreeScript root, string name, Transform receiver, int number)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = root.transform;
		DialogTreeScript page = (DialogTreeScript)Add(g, "DialogTreeScript");
		Serialized(page);
		page.DialogString = new string[1];
		page.DialogStringAvailable = new bool[] { true };
		page.ResponeOptions = new string[1];
		page.ResponeOptionsAvailable = new bool[] { true };
		page.responseLink = new Transform[1];
		page.ResponseTriggerLink = new Transform[] { receiver };
		page.ResponseTriggerNumber = new int[] { number };
		page.Root = root.transform;
		return page;
	}

	// Octavious's messages ("OctaviousDialog", off until he joins the fleet: EndTutorial.ActivateExtraShip turns it on),
	// each a DialogTrigger from his ship (its lines under "CeresFind/DialogT-<captain>-<name>", NOCAPT before his captain
	// is read): on Lost souls taken (StartingMission), near the wormhole (DialogWormhole), at the broken part's scan
	// (MoveDestionation's OctDialog, 0), in a cloud (OctaviousCloudEnter, 12) and as he leaves (OctaviousLeaves, which
	// ScanCeres triggers once Ceres is found, with its ChangeTag: his ship back to the Terran Alliance, bound for the
	// station). His talk (his captain's Talk: DialogTreeOctavious, its Questions page, its lines under
	// "CeresFind/Octavious-DialogTreeOctavious."): while he is not with the fleet, "Fly with us, Octavious." takes his
	// ship at once (EndTutorial's 3); with it, "How long will you fly with us?". Both are the area's, under its
	// DialogManager (EndTutorial finds them by name), not his ship's: the fleet takes his ship on to areas that have no
	// such lines, and starts what it carries anew at each entry (SolarFleet.EnableFleetForEncounter).
	static Transform WireOctavious(EndTutorial end, GameObject wormhole)
	{
		GameObject ship = end.ExtraShip;
		Captain captain = (Captain)ship.transform.Find("Ship Captain").GetComponent(typeof(Captain));
		captain.Name = captain.EnglishName = "Octavious";
		Add(ship, "OctaviousCloudEnter");
		GameObject dialogs = new GameObject("OctaviousDialog");
		dialogs.transform.parent = GameObject.Find("DialogManager").transform;
		dialogs.SetActive(false);
		end.OctivaviousDialog = dialogs;
		OctaviousMessage(dialogs, ship, "StartingMission", TriggerOn.MissionStarted, 0).TriggerObj = new GameObject[1];
		OctaviousMessage(dialogs, ship, "DialogWormhole", TriggerOn.Proximity, 0).TriggerObj = new GameObject[] { wormhole };
		OctaviousMessage(dialogs, ship, "Octavious Broken Part", TriggerOn.TriggerOnCommand, 0);
		OctaviousMessage(dialogs, ship, "Octavious Cloud", TriggerOn.TriggerOnCommand, 12);
		Transform leaves = OctaviousMessage(dialogs, ship, "OctaviousLeaves", TriggerOn.TriggerOnCommand, 5).transform;
		GameObject change = new GameObject("ChangeTag");
		change.transform.parent = leaves;
		ChTagAndGiveDest goes = (ChTagAndGiveDest)Add(change, "ChTagAndGiveDest");
		goes.Targets = new GameObject[] { ship };
		goes.TagToChangeTo = "Terran Alliance";
		goes.Position = GameObject.Find("Trade Station Khaos").transform;
		goes.WaitTime = 3f;
		GameObject talk = new GameObject("DialogTreeOctavious");
		talk.transform.parent = dialogs.transform.parent;
		DialogTreeScript root = (DialogTreeScript)Add(talk, "DialogTreeScript");
		DialogTreeScript questions = TalkPage(root, "Questions", null, 0);
		Serialized(root);
		root.DialogString = new string[3];
		root.DialogStringAvailable = new bool[] { true, true, true };
		root.ResponeOptions = new string[3];
		root.ResponeOptionsAvailable = new bool[] { true, false, true };
		root.responseLink = new Transform[] { questions.transform, null, null };
		root.ResponseTriggerLink = new Transform[] { null, null, end.transform };
		root.ResponseTriggerNumber = new int[] { 0, 0, 3 };
		root.AmountMoneyCheck = new int[3];
		root.Capt = captain;
		questions.ResponeOptions = new string[2];
		questions.ResponeOptionsAvailable = new bool[] { true, true };
		questions.responseLink = new Transform[2];
		questions.ResponseTriggerLink = new Transform[2];
		questions.ResponseTriggerNumber = new int[2];
		end.OctivaviousDialogCapt = talk;
		captain.DialogOptions = talk.transform;
		return leaves;
	}

	// One of Octavious's messages, from his ship.
	static DialogTrigger OctaviousMessage(GameObject dialogs, GameObject ship, string name, TriggerOn on, int id)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = dialogs.transform;
		DialogTrigger trigger = (DialogTrigger)Add(g, "DialogTrigger");
		trigger.MessageOrigin = ship.transform;
		trigger.@event = on;
		trigger.DialogID = id;
		trigger.TriggerObj = new GameObject[0];
		trigger.MultiMessage = new Transform[0];
		trigger.TriggerObjects = new GameObject[0];
		return trigger;
	}

	// Lost souls past the Situla (MoveDestionation): the big Hydra ship destroyed, the mission's second text and, 10 s
	// later, its signal (the encounter's second point) moves onto a broken part of Ceres's ship near the derelict (shown
	// from the start by the host; the script shows it as the signal moves there); the part scanned
	// (a ScanObject, the host's sender of its Trigger, as the text asks; its text under "CeresFind/ScanObject-Broken
	// Part") sends Octavious's message, turns the encounter to its third point, the derelict (destnumb 2), and adds the
	// mission's third text. A cloud lies at the signal: a ship within it sees half as far (CloudBehaviorCombat), and the
	// Ching Yuan's OctaviousCloudEnter brings Octavious's message 10 s after it enters.
	static void WireLostSoulsCourse(EncounterMap lost, Transform signal, GameObject bigHydra, Transform octavious)
	{
		GameObject part = new GameObject("Broken Part");
		part.transform.position = new Vector3(-1330f, 0f, 480f);
		((BoxCollider)Add(part, "BoxCollider")).size = new Vector3(20f, 10f, 30f);
		part.tag = "ScanAble";
		GameObject course = new GameObject("Lost souls Course");
		course.SetActive(false);
		MoveDestionation move = (MoveDestionation)Add(course, "MoveDestionation");
		move.TransformToMove = signal;
		move.TargetDestoyed = new Transform[] { bigHydra.transform };
		move.BrokenPart = part.transform;
		move.OctDialog = octavious.parent.Find("Octavious Broken Part");
		move.Enc = lost;
		StoryScan(part, course.transform, 0, false);
		course.SetActive(true);
		GameObject cloud = new GameObject("Dust Cloud");
		cloud.transform.position = signal.position;
		SphereCollider sphere = (SphereCollider)Add(cloud, "SphereCollider");
		sphere.isTrigger = true;
		sphere.radius = 300f;
		CloudBehaviorCombat dims = (CloudBehaviorCombat)Add(cloud, "CloudBehaviorCombat");
		dims.CloudName = "Dust Cloud";
		dims.LimitRadarRange = true;
		dims.RadarLimitSign = 0.5f;
	}
}
