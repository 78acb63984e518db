// Horizon: the liner's distress call, her passengers and the zealots, mission 34.
using UnityEngine;

public static partial class Scenes
{
	// Horizon (HorizonCtrl on "Horizon Distress", mission 34 "The Horizon"): some seconds after arrival her distress call
	// opens the mission and its messages (message windows 40 and 50; 30 and 31 when her passengers are taken off);
	// trigger 666 sets her on her journey to her destination, with the zealots (hidden at Awake) after the player's
	// boarding drones; the liner lost with nobody rescued fails the mission, her passengers brought to the station
	// "Sleepy Rabbit" complete it (Ceres's 333). The mission's object shows the rescue's count (NeededsacrificeRewardText).
	static readonly Thing[] Horizon =
	{
		new Thing("Horizon Distress", "", "messageWindow", "messageWindow", "messageWindow", "messageWindow"),
		new Thing("Horizon Destination", ""),
		new Thing("Zealots", "")
	};

	static void WireHorizon()
	{
		GameObject mission = StoryMission("The Horizon", "Horizon").gameObject;
		EncounterMap map = (EncounterMap)GameObject.Find("Encounters/The Horizon").GetComponent(typeof(EncounterMap));
		if (mission.GetComponent(typeof(NeededsacrificeRewardText)) == null)
		{
			Add(mission, "NeededsacrificeRewardText");
		}
		GameObject distress = GameObject.Find("Horizon Distress");
		Component[] windows = distress.GetComponents(typeof(messageWindow));
		int[] numbers = { 40, 50, 30, 31 };
		for (int i = 0; i < windows.Length; i++)
		{
			((messageWindow)windows[i]).MessageNumber = numbers[i];
		}
		GameObject liner = StoryShip("Horizon Liner", "Civilian", new Vector3(0f, 0f, 800f), true);
		Add(liner, "Passengers");
		Transform station = StoryShip("Sleepy Rabbit", "Civilian", new Vector3(1500f, 0f, 0f), true).transform;
		Transform destination = GameObject.Find("Horizon Destination").transform;
		destination.position = new Vector3(0f, 0f, 5000f);
		for (int i = 1; i <= 2; i++)
		{
			StoryShip("Zealots/Zealot" + i, "Enemy", new Vector3(300f * i, 0f, 1200f), true);
		}
		// The encounter's points, taken in order (HorizonCtrl sets its destnumb to 1 for the station leg once she is
		// emptied or lost): the liner, then the Sleepy Rabbit, each the navigation computer's mission point in turn.
		// Only HorizonCtrl ends the mission (its event flags stay unset).
		map.EventTrig = EventTrigger.EventHandler;
		map.EventGO = new GameObject[] { liner, station.gameObject };
		map.EventNames = new string[] { "Horizon Liner", "Sleepy Rabbit" };
		map.EventGOCompletedBool = new bool[2];
		map.EventBool = new bool[2];
		Transform completion = StoryDialog("CeresHorizonCompletion", 333);
		// The script's inspector values are set before its Awake, which hides the zealots.
		distress.SetActive(false);
		HorizonCtrl ctrl = (HorizonCtrl)Add(distress, "HorizonCtrl");
		ctrl.Station = station;
		ctrl.ZealotGroup = GameObject.Find("Zealots");
		ctrl.ShipHorizon = liner.transform;
		ctrl.HorizionDestination = destination;
		ctrl.Enc = map;
		ctrl.CompletionDialog = completion;
		distress.SetActive(true);
		// The liner's captain speaks as a player's ship comes near her, once the mission is open (the host's sender): her
		// first answer sets her out (666), her second ends the script's watch (1234).
		DialogTreeScript talk = StoryAnswers("HorizonLiner", -1, 1, new Transform[] { distress.transform, distress.transform }, new int[] { 666, 1234 });
		DialogTreeTrigger near = (DialogTreeTrigger)talk.GetComponent(typeof(DialogTreeTrigger));
		near.@event = TriggerOn.Proximity;
		near.MessageOrigin = liner.transform;
		near.MissionLinked = mission.transform;
	}
}
