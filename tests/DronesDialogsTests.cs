// Drones, dialogs, scanning and hiring captains: their jobs played through the game's scripts.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class DronesDialogsTests
{
	// A captain for hire on an independent ship: he keeps his faction as the tag to go back to; hired through his
	// dialog's first answer, the fleet pays his price, he is in the hire records and his ship joins the player.
	[Fact]
	public void ACaptainIsHiredForHisPrice()
	{
		DroneBattle();
		new GameObject("Gui").AddComponent(typeof(TimeControl));
		GameObject fleet = new GameObject("PlayerFleet");
		fleet.tag = "PlayerFleet";
		FleetInventory money = (FleetInventory)fleet.AddComponent(typeof(FleetInventory));
		money.Money = 1000;
		((PlayerHandler)new GameObject("PlayerManager").AddComponent(typeof(PlayerHandler))).PlayerShip = new GameObject("Flagship").transform;
		new GameObject("HireManager").AddComponent(typeof(CaptainHireManager));
		GameObject ship = Ship("Trader", "Independent", new Vector3(0, 0, 100), 100).gameObject;
		GameObject captainObject = Child(ship, "Ship Captain");
		Captain captain = (Captain)captainObject.AddComponent(typeof(Captain));
		captain.Faction = FactionOpt.Independent;
		CaptainForHire hire = (CaptainForHire)captainObject.AddComponent(typeof(CaptainForHire));
		hire.CaptainID = 42;
		hire.StartPrice = 300;
		Child(ship, "AudioForOrders");
		GameObject.Find("CombatCamera").AddComponent(typeof(MouseOrbit));
		ship.SetActive(true);
		Frames(2);
		Assert.Equal("Independent", hire.OriginalTag);
		hire.StartCoroutine(hire.TriggerVal(0));
		Frames(2);
		Assert.True(hire.CurrentlyHired);
		Assert.Equal(700, money.Money);
		Assert.True(CaptainHireManager.GetInstance().CheckIfHired(42));
		Assert.Equal("Player", ship.tag);
	}

	// A combat scene's dialog objects: the dialog text file, the silent voice prefab, the "Gui" with its (idle) panels
	// and clock, the menus the dialog window hides behind, the dialog log and the player's fleet.
	static void DialogScene()
	{
		DroneBattle("CombatScene");
		GameObject voice = UnityEngine.Engine.CreatePrefab("NoDialogAudio");
		voice.AddComponent(typeof(AudioSource));
		UnityEngine.Engine.RegisterResource("Sounds/AudioPrefabs/NoDialogAudio", voice);
		GameObject camera = GameObject.Find("CombatCamera");
		camera.AddComponent(typeof(AudioListener));
		GameObject gui = new GameObject("Gui");
		gui.tag = "GUI";
		((Behaviour)gui.AddComponent(typeof(ShipGUI2))).enabled = false;
		gui.AddComponent(typeof(TimeControl));
		SwitchCamera cameras = (SwitchCamera)gui.AddComponent(typeof(SwitchCamera));
		cameras.enabled = false;
		cameras.MainCamera = (Camera)camera.GetComponent(typeof(Camera));
		((Behaviour)gui.AddComponent(typeof(GUITest))).enabled = false;
		GameObject menu = new GameObject("GUIInGameMenu");
		menu.tag = "GUIInGameMenu";
		((Behaviour)menu.AddComponent(typeof(InGameGUI))).enabled = false;
		((Behaviour)new GameObject("SaveGameManager").AddComponent(typeof(SaveGameManagerScript))).enabled = false;
		new GameObject("DialogManagerGC").AddComponent(typeof(StoredDialogs));
		((Behaviour)new GameObject("PlayerManager").AddComponent(typeof(PlayerHandler))).enabled = false;
		((FleetInventory)new GameObject("PlayerFleet").AddComponent(typeof(FleetInventory))).Money = 1000;
	}

	// A message trigger: when the player's ship comes within its distance of the sender, the message handler's window
	// opens with the sender's captain and the text and title from the scene's dialog file; Close logs the message.
	[Fact]
	public void AMessageTriggerFiresWhenThePlayerComesNear()
	{
		DialogScene();
		GameObject handlerObject = new GameObject("DialogTriggerHandler");
		DialogTriggerHndlScript handler = (DialogTriggerHndlScript)handlerObject.AddComponent(typeof(DialogTriggerHndlScript));
		GameObject sender = new GameObject("Freighter");
		sender.transform.position = new Vector3(0, 0, 600);
		Child(sender, "ExteriorModules");
		Child(sender, "InteriorModules");
		ShipStats stats = (ShipStats)sender.AddComponent(typeof(ShipStats));
		stats.enabled = false;
		stats.Name = "Ore Barge";
		((Captain)Child(sender, "Ship Captain").AddComponent(typeof(Captain))).Name = "Marcus";
		GameObject player = new GameObject("Vanguard");
		DialogTrigger trigger = (DialogTrigger)new GameObject("Distress Call").AddComponent(typeof(DialogTrigger));
		trigger.MessageOrigin = sender.transform;
		trigger.TriggerObj = new GameObject[] { player };
		trigger.MultiMessage = new Transform[0];
		trigger.TriggerObjects = new GameObject[0];
		Frames(60 * 6);
		Assert.Equal("Mayday, our reactor is failing.", trigger.MessageText);
		Assert.Equal("Distress Call", trigger.MessageTitle);
		Assert.False(handler.ShowWindow);
		player.transform.position = new Vector3(0, 0, 400);
		Frames(60 * 3);
		Assert.True(handler.ShowWindow);
		Assert.Equal("Mayday, our reactor is failing.", handler.MessageText);
		Assert.Equal("Marcus", handler.From);
		Assert.Equal("Ore Barge", handler.ShipFrom);
		Assert.Contains("Mayday, our reactor is failing.", GUI.LastFrameText);
		Click("Close");
		Frames(120);
		Assert.False(handler.ShowWindow);
		StoredDialogs log = (StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
		Assert.Equal("Marcus", (string)log.StoredDialogName[0]);
		Assert.Contains("Marcus:\nMayday, our reactor is failing.", (string)log.StoredDialogString[0]);
	}

	// Two message triggers on the same sender, the nearer one listing the farther in its MultiMessage: the farther fires
	// as the player's ship comes near, and once it has, the nearer one stays silent when the ship comes nearer still.
	[Fact]
	public void AMessageTriggerStaysSilentOnceOneOnItsMultiMessageListHasFired()
	{
		DialogScene();
		DialogTriggerHndlScript handler = (DialogTriggerHndlScript)new GameObject("DialogTriggerHandler").AddComponent(typeof(DialogTriggerHndlScript));
		GameObject sender = new GameObject("Freighter");
		sender.transform.position = new Vector3(0, 0, 600);
		Child(sender, "ExteriorModules");
		Child(sender, "InteriorModules");
		((Behaviour)sender.AddComponent(typeof(ShipStats))).enabled = false;
		((Captain)Child(sender, "Ship Captain").AddComponent(typeof(Captain))).Name = "Marcus";
		GameObject player = new GameObject("Vanguard");
		DialogTrigger[] triggers = new DialogTrigger[2];
		for (int i = 0; i < 2; i++)
		{
			triggers[i] = (DialogTrigger)new GameObject("Distress Call").AddComponent(typeof(DialogTrigger));
			triggers[i].MessageOrigin = sender.transform;
			triggers[i].TriggerObj = new GameObject[] { player };
			triggers[i].MultiMessage = i == 0 ? new Transform[0] : new Transform[] { triggers[0].transform };
			triggers[i].TriggerObjects = new GameObject[0];
			triggers[i].DistanceTrigger = 250 - 150 * i;
		}
		Frames(60 * 6);
		player.transform.position = new Vector3(0, 0, 400);
		Frames(60 * 3);
		Assert.True(handler.ShowWindow);
		Click("Close");
		Frames(120);
		player.transform.position = new Vector3(0, 0, 550);
		Frames(60 * 3);
		Assert.Equal(TriggerOn.EventTrigged, triggers[1].@event);
		Assert.False(handler.ShowWindow);
	}
}
