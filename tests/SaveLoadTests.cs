// Saving and loading beside the load itself: save ids, what a save keeps of the free-standing objects, autosave,
// deleting a save, the save window's rules, the player's ship hand-over, the prefab lists and the small helpers.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class SaveLoadTests
{
	const string IntoTheSolarSystem = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\n";

	static SaveGameManagerScript Saves()
	{
		return (SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript));
	}

	// A save's index file and its "-Data" folder, as NewSaveGame writes them.
	static string WriteSave(string stamp, string name, bool auto)
	{
		ES2.Save("Solar System", stamp + "?tag=ScenePlayerIn");
		ES2.Save(stamp + "-Data", stamp + "?tag=FolderPath");
		ES2.Save(name, stamp + "?tag=FileSaveName");
		ES2.Save(auto ? "True" : "False", stamp + "?tag=AutoSave");
		ES2.Save("Nova", Application.persistentDataPath + "/" + stamp + "-Data/PlayerData?tag=MainPlayerName");
		return Application.persistentDataPath + "/" + stamp;
	}

	static void ClearSaves()
	{
		foreach (string file in Directory.GetFiles(Application.persistentDataPath))
		{
			File.Delete(file);
		}
		foreach (string folder in Directory.GetDirectories(Application.persistentDataPath))
		{
			Directory.Delete(folder, true);
		}
	}

	// Each object with a SaveGameID draws the next number from the game's counter; a number on the do-not-load
	// list (a saved object that must not come back) is passed over for a free one in the scene's million.
	[Fact]
	public void EachObjectGetsItsOwnSaveIdAndTakenNumbersAreSkipped()
	{
		Begin();
		GameSettings game = (GameSettings)Make("Game", "GameController", typeof(GameSettings)).GetComponent(typeof(GameSettings));
		game.SceneNumber = 3;
		Make("UnitManager", "", typeof(UnitManager));
		UnitManager.GetInstance().DoNotLoadList.Add(3);
		SaveGameID first = (SaveGameID)Make("Beacon", "", typeof(SaveGameID)).GetComponent(typeof(SaveGameID));
		SaveGameID second = (SaveGameID)Make("Relay", "", typeof(SaveGameID)).GetComponent(typeof(SaveGameID));
		SaveGameID third = (SaveGameID)Make("Outpost", "", typeof(SaveGameID)).GetComponent(typeof(SaveGameID));
		Frames(3);
		Assert.Equal(new int[] { 1, 2, 3000000 }, new int[] { first.SaveGID, second.SaveGID, third.SaveGID });
		Assert.Equal(first.gameObject, first.FindObjectFromSaveGID(1));
		Assert.Null(first.FindObjectFromSaveGID(-1));
		// The replacement id is reported to the counter, so later objects count on from above it; a loaded object
		// keeps its own id.
		GameObject loaded = new GameObject("Station");
		loaded.SetActive(false);
		SaveGameID station = (SaveGameID)loaded.AddComponent(typeof(SaveGameID));
		station.SaveGID = 40;
		station.Added = true;
		loaded.SetActive(true);
		Frames(1);
		Assert.Equal(40, station.SaveGID);
		SaveGameID depot = (SaveGameID)Make("Depot", "", typeof(SaveGameID)).GetComponent(typeof(SaveGameID));
		Frames(1);
		Assert.Equal(3000001, depot.SaveGID);
	}

	// A save keeps the free-standing objects (CheckSaveGameIDs: not ships, wrecks, loot or mission objects): each one's
	// prefab name, transform, motion and script fields under its save id; on the next load the object with that id
	// takes them back in its Awake. The coroutine form of the pass writes the same list.
	[Fact]
	public void ASaveKeepsTheFreeStandingObjectsAndEachTakesItsStateBack()
	{
		Begin();
		SaveGameManagerScript saves = (SaveGameManagerScript)Make("SaveGameManager", "", typeof(SaveGameManagerScript)).GetComponent(typeof(SaveGameManagerScript));
		saves.filename = Application.persistentDataPath + "/misc-test/Solar System";
		GameObject relay = Make("Relay", "", typeof(Rigidbody), typeof(SimpleRotate), typeof(DataRecorder), typeof(SaveGameID));
		relay.GetComponent<SaveGameID>().SaveGID = 5;
		relay.transform.position = new Vector3(10, 20, 30);
		relay.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 4);
		relay.GetComponent<SimpleRotate>().RotateSpeed = new Vector3(0, 45, 0);
		DataRecorder recorder = relay.GetComponent<DataRecorder>();
		recorder.PosName = "Pirate base";
		recorder.MissionID = 12;
		recorder.OpenWindowOnDiscovery = false;
		Make("Wreck", "Wreck", typeof(SaveGameID)).GetComponent<SaveGameID>().SaveGID = 6;
		GameObject handler = Make("MissionHandler", "");
		GameObject mission = Make("Find the carrier", "", typeof(SaveGameID));
		mission.transform.parent = handler.transform;
		mission.GetComponent<SaveGameID>().SaveGID = 7;
		saves.CheckSaveGameIDs();
		Assert.Equal(1, ES2.Load<int>(saves.filename + "?tag=MiscellaneousCount"));
		Assert.Equal(new int[] { 5 }, ES2.LoadArray<int>(saves.filename + "?tag=MiscellaneousIds"));
		ES2.Save(0, saves.filename + "?tag=MiscellaneousCount");
		saves.StartCoroutine(saves.CheckSaveGameIDsAuto());
		Frames(5);
		Assert.Equal(1, ES2.Load<int>(saves.filename + "?tag=MiscellaneousCount"));
		Assert.Equal(new int[] { 5 }, ES2.LoadArray<int>(saves.filename + "?tag=MiscellaneousIds"));

		// The next load: the scene's copy of the object, with its id, wakes after the save manager names the file.
		Begin();
		saves = (SaveGameManagerScript)Make("SaveGameManager", "", typeof(SaveGameManagerScript)).GetComponent(typeof(SaveGameManagerScript));
		saves.MiscFilename = Application.persistentDataPath + "/misc-test/Solar System";
		relay = new GameObject("Relay");
		relay.SetActive(false);
		relay.AddComponent(typeof(Rigidbody));
		relay.AddComponent(typeof(SimpleRotate));
		relay.AddComponent(typeof(DataRecorder));
		relay.AddComponent(typeof(SaveGameID));
		relay.GetComponent<SaveGameID>().SaveGID = 5;
		relay.SetActive(true);
		recorder = relay.GetComponent<DataRecorder>();
		Assert.Equal(new Vector3(10, 20, 30), relay.transform.position);
		Assert.Equal(new Vector3(0, 45, 0), relay.GetComponent<SimpleRotate>().RotateSpeed);
		Assert.Equal("Pirate base", recorder.PosName);
		Assert.Equal(12, recorder.MissionID);
		Assert.False(recorder.OpenWindowOnDiscovery);
		Assert.Equal(new Vector3(0, 0, 4), relay.GetComponent<Rigidbody>().velocity);
	}

	// A station's captains for hire, the first with Cannon Frenzy taken, the second without: each captain's perk is
	// saved under the id that the list of hireable captains holds for him, the one the load reads his perks by
	// (LoadPrefab), so the first keeps his perk and the second does not get it.
	[Fact]
	public void EachHireableCaptainKeepsHisOwnPerks()
	{
		Begin();
		SaveGameManagerScript saves = (SaveGameManagerScript)Make("SaveGameManager", "", typeof(SaveGameManagerScript)).GetComponent(typeof(SaveGameManagerScript));
		saves.filename = Application.persistentDataPath + "/perks-test/StationTrade";
		saves.ObjIds = new int[1];
		GameObject station = Make("Station", "Independent", typeof(SaveGameID));
		station.GetComponent<SaveGameID>().SaveGID = 40;
		GameObject hire = Child(station, "CaptainsForHire");
		((CaptainListToLoad)hire.AddComponent(typeof(CaptainListToLoad))).Hired = new bool[2];
		foreach (bool taken in new bool[] { true, false })
		{
			GameObject captain = Child(hire, "Captain");
			captain.AddComponent(typeof(Captain));
			((CannonFrenzy)Child(Child(captain, "Perks"), "Cannon Frenzy").AddComponent(typeof(CannonFrenzy))).PerkActive = taken;
		}
		saves.SaveSpaceShip(station.transform, "");
		string[] ids = ES2.LoadArray<string>(saves.filename + "?tag=40:StoredHireAbleCaptains");
		Assert.Equal(2, ids.Length);
		for (int i = 0; i < ids.Length; i++)
		{
			CannonFrenzy perk = (CannonFrenzy)new GameObject("Cannon Frenzy").AddComponent(typeof(CannonFrenzy));
			saves.LoadScript(int.Parse(ids[i]), perk, "Cannon Frenzy:CannonFrenzyScript");
			Assert.Equal(i == 0, perk.PerkActive);
		}
	}

	// Autosave (SaveSceneState): the old autosave is deleted with its folder, a new one is written, other saves stay.
	[Fact]
	public void AnAutosaveReplacesTheLastAutosaveOnly()
	{
		Play(IntoTheSolarSystem);
		ClearSaves();
		string oldAuto = WriteSave("2100-01-01 00-00-00", "AutoSave", true);
		string kept = WriteSave("2100-01-02 00-00-00", "Before the jump", false);
		SaveGameManagerScript saves = Saves();
		saves.UpdateSaveGameList();
		saves.SaveSceneState();
		Assert.False(File.Exists(oldAuto));
		Assert.False(Directory.Exists(oldAuto + "-Data"));
		Assert.True(File.Exists(kept) && Directory.Exists(kept + "-Data"));
		string[] autos = Array.FindAll(Directory.GetFiles(Application.persistentDataPath), f => ES2.Exists(f + "?tag=AutoSave") && ES2.Load<string>(f + "?tag=AutoSave") == "True");
		Assert.Single(autos);
		Assert.Equal("AutoSave", ES2.Load<string>(autos[0] + "?tag=FileSaveName"));
		Assert.Equal("Solar System", ES2.Load<string>(autos[0] + "-Data/Solar System?tag=CurrentSceneSaved"));
	}

	// The load window's Delete asks first; Yes removes the save file and its folder and takes it off the list.
	[Fact]
	public void DeletingASaveRemovesItsFileAndFolder()
	{
		Begin();
		ClearSaves();
		string save = WriteSave("2100-03-04 05-06-07", "Old run", false);
		string kept = WriteSave("2100-03-05 05-06-07", "New run", false);
		string window = Play("frames 3\nclick Start\nclick Load Game\nframes 3\nclick Old run\nframes 1\nclick Delete\nframes 1\nscreen\nclick No\nframes 1\n");
		Assert.Contains("Delete Save?", window);
		Assert.True(File.Exists(save));
		window = Play("frames 3\nclick Start\nclick Load Game\nframes 3\nclick Old run\nframes 1\nclick Delete\nframes 1\nclick Yes\nframes 3\nscreen\n");
		Assert.False(File.Exists(save));
		Assert.False(Directory.Exists(save + "-Data"));
		Assert.True(File.Exists(kept));
		Assert.DoesNotContain("Old run", window);
		Assert.Contains("New run", window);
	}

	// The save window: New Save opens the name window with the time as the name (no ":" for a file name); Cancel
	// closes it without saving; while hostiles are near there is no New Save and the window says why.
	[Fact]
	public void TheSaveWindowNamesANewSaveAndRefusesWhileHostilesAreNear()
	{
		string window = Play(IntoTheSolarSystem + "key Escape\nframes 30\nclick Save Game\nframes 5\nclick New Save\nframes 2\nscreen\n");
		SaveGameManagerScript saves = Saves();
		Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d-\d\d-\d\d$", saves.SaveGameNameStr);
		Assert.Contains(saves.SaveGameNameStr, window);
		Assert.True(saves.ShowSaveGameNameWindow);
		int files = Directory.GetFiles(Application.persistentDataPath).Length;
		Click("Cancel");
		Frames(60);
		Assert.False(saves.ShowSaveGameNameWindow);
		Assert.Equal(files, Directory.GetFiles(Application.persistentDataPath).Length);
		UnitManager.GetInstance().PlayerHostileUnitsList.Add(new GameObject("Raider"));
		Frames(2);
		Assert.Contains("Unable to save while hostiles are near", GUI.LastFrameText);
		Assert.DoesNotContain("New Save", GUI.LastFrameText);
	}

	// Two saves on the map with a ship in reserve: each writes the reserve with the fleet's ships, and the fleet on
	// the map keeps its own ships (the reserves are pushed onto a copy of ShipsInFleet).
	[Fact]
	public void TwoSavesOnTheMapLeaveTheReserveShipOutOfTheFleet()
	{
		SolarFleet fleet = null;
		int ships = 0;
		StringWriter log = new StringWriter();
		const string Save = "click New Save\nframes 2\nclick Save game\nframes 60\n";
		Play(log, IntoTheSolarSystem, (Action)(() =>
		{
			fleet = (SolarFleet)GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet));
			ships = fleet.ShipsInFleet.length;
			GameObject spare = (GameObject)UnityEngine.Object.Instantiate(GameObject.Find("Leaf on the Wind"));
			spare.name = "Spare";
			spare.transform.parent = GameObject.Find("ShipReserves").transform;
		}), "key Escape\nframes 30\nclick Save Game\nframes 5\n" + Save + Save);
		Assert.Equal(ships, fleet.ShipsInFleet.length);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// A save made docked at the trade station, its menu closed: the station's list of the player's ships and modules and
	// its own (SpaceStationEncounter.AllModules, game objects) is written with each object as its save id, as a
	// GameObject field is (the station's own id among them), not as the objects' names.
	[Fact]
	public void ADockedSaveWritesTheStationsModuleListAsSaveIds()
	{
		Play(DockedAtTheStation + "key Escape\nframes 30\nclick Save Game\nframes 5\nclick New Save\nframes 2\nclick Save game\n");
		SpaceStationEncounter station = (SpaceStationEncounter)UnityEngine.Object.FindObjectOfType(typeof(SpaceStationEncounter));
		int id = ((SaveGameID)station.GetComponent(typeof(SaveGameID))).SaveGID;
		string tag = Application.persistentDataPath + "/CurrentGameSession/StationTrade?tag=" + id + "SpaceStationEncounterScript";
		string modules = "AllModules:";
		for (int i = 0; i < 10 && modules == "AllModules:"; i++)
		{
			Frames(60);
			modules = Array.Find(ES2.LoadArray<string>(tag), field => field.StartsWith("AllModules:"));
		}
		Assert.Contains(":" + id + ":", modules);
		Assert.DoesNotContain("UnityEngine.GameObject", modules);
	}

	// A ship as the player's fleet holds it: its captain and its AI slot with an AI, scripts off (no frame runs them).
	static Transform Flagship(string name, bool ceresAI)
	{
		GameObject ship = new GameObject(name);
		GameObject captain = new GameObject("Ship Captain");
		captain.transform.parent = ship.transform;
		((Behaviour)captain.AddComponent(typeof(Captain))).enabled = false;
		GameObject slot = new GameObject("Ship AI");
		slot.transform.parent = ship.transform;
		GameObject ai = new GameObject(name + " AI");
		ai.transform.parent = slot.transform;
		ShipAI script = (ShipAI)ai.AddComponent(typeof(ShipAI));
		script.enabled = false;
		script.CeresAI = ceresAI;
		return ship.transform;
	}

	// The player's flagship hand-over (SetPlayerShip): the new ship's captain becomes the player's; once the player
	// has Ceres, the Ceres AI moves from the old flagship into the new one's AI slot and the new ship's own AI is
	// parked, off, under PlayerModules; a hired captain stops being for hire. The menus drop the player.
	[Fact]
	public void TheFlagshipHandOverMovesTheCeresAIAndTheCaptain()
	{
		Begin();
		Make("PlayerModules", "PlayerModules");
		((CeresAIManager)Make("CeresAIManager", "", typeof(CeresAIManager)).GetComponent(typeof(CeresAIManager))).enabled = false;
		PlayerHandler player = (PlayerHandler)Make("PlayerManager", "", typeof(PlayerHandler)).GetComponent(typeof(PlayerHandler));
		player.enabled = false;
		Transform vanguard = Flagship("Vanguard", true);
		Transform falcon = Flagship("Falcon", false);
		((Behaviour)falcon.Find("Ship Captain").gameObject.AddComponent(typeof(CaptainForHire))).enabled = false;
		player.SetPlayerShip(vanguard);
		Assert.Equal(vanguard, player.PlayerShip);
		Assert.Equal(vanguard.Find("Ship Captain"), player.PlayerCharacter);
		player.PlayerHasCeres = true;
		player.SetPlayerShip(falcon);
		Frames(1);
		Assert.Equal(falcon, player.PlayerShip);
		Assert.Equal(falcon.Find("Ship Captain").GetComponent(typeof(Captain)), player.PlayerCapt);
		Transform ceres = falcon.Find("Ship AI/Ship AI");
		Assert.True(ceres && ((ShipAI)ceres.GetComponent(typeof(ShipAI))).CeresAI && ceres.gameObject.activeSelf);
		Transform parked = GameObject.Find("PlayerModules").transform.Find("Falcon AI");
		Assert.True(parked && !parked.gameObject.activeSelf);
		Assert.Equal(0, vanguard.Find("Ship AI").childCount);
		Assert.Null(falcon.Find("Ship Captain").GetComponent(typeof(CaptainForHire)));
		player.SetPlayerShip(falcon);
		Assert.Equal(ceres, falcon.Find("Ship AI/Ship AI"));
		player.OnLevelWasLoaded(1);
		Assert.Null(player.PlayerShip);
		Assert.False(player.GameStarted);
	}

	static GameObject Prefab(string path, params System.Type[] components)
	{
		GameObject prefab = UnityEngine.Engine.CreatePrefab(path.Substring(path.LastIndexOf('/') + 1));
		foreach (System.Type t in components)
		{
			prefab.AddComponent(t);
		}
		UnityEngine.Engine.RegisterResource(path, prefab);
		return prefab;
	}

	// The prefab lists: a fitted module is saved as its list's code and position ("GTM#1") and read back to the same
	// prefab; a code out of range, or without its '#', gives nothing; projectiles and modules are found by name.
	[Fact]
	public void AModuleIsSavedAsItsPrefabCodeAndFoundAgain()
	{
		Begin();
		Prefab("Modules/Turrets/GunTurret/Gun Mk1", typeof(ModuleBase));
		GameObject mk2 = Prefab("Modules/Turrets/GunTurret/Gun Mk2", typeof(ModuleBase));
		GameObject armor = Prefab("Modules/Armor/Plate", typeof(ModuleBase));
		armor.GetComponent<ModuleBase>().ModuleLocation = ModuleLoc.Armor;
		AllPrefabs prefabs = (AllPrefabs)Make("HeadshotList", "", typeof(AllPrefabs)).GetComponent(typeof(AllPrefabs));
		prefabs.LoadData();
		GameObject fitted = (GameObject)UnityEngine.Object.Instantiate(mk2);
		fitted.name = "Gun Mk2";
		string code = prefabs.FindMe(fitted);
		Assert.Equal("GTM#1", code);
		Assert.Equal(mk2, prefabs.ReturnObj(code));
		Assert.Equal("ArmM#0", prefabs.FindMe(armor));
		Assert.Null(prefabs.ReturnObj("GTM#2"));
		Assert.Null(prefabs.ReturnObj("GTM"));
		Assert.Equal(mk2, prefabs.ReturnObjByName("Gun Mk2"));
		prefabs.Slug = Prefab("Projectiles/Slug");
		Assert.Equal(prefabs.Slug, prefabs.ReturnObjByName("Bullet"));
	}

	// Ship names by faction, hull and language (as the captain and the traders draw them); Hydra ships get serials.
	[Fact]
	public void ShipsAreNamedFromTheirFactionsList()
	{
		Begin();
		RandomShipNames names = (RandomShipNames)Make("Raider", "", typeof(RandomShipNames)).GetComponent(typeof(RandomShipNames));
		Assert.Contains(names.GetRandomName(FactionOpt.Pirates.ToString(), Type.Frigate.ToString(), 0), RandomShipNames.RandomPirateFrigateNames);
		Assert.Contains(names.GetRandomName(FactionOpt.TerranAlliance.ToString(), Type.Destroyer.ToString(), 2), RandomShipNames.RandomTADestroyerNames3);
		Assert.Contains(names.GetRandomName("Civilian", Type.Cruiser.ToString(), 1), RandomShipNames.RandomIndieAndCivieNames);
		for (int i = 0; i < 20; i++)
		{
			Assert.Matches(@"^H\d-[A-Z]\d-[A-Z]\d-\d$", names.GetRandomName("Hydra", "Cruiser", 0));
		}
		Assert.Null(names.GetRandomName("Pirates", "Corvette", 0));
		Assert.Null(names.GetRandomName("Pirates", "Frigate", 5));
	}

	// A flight recorder found in loot: its position target is found again after a load by its save id; picked up,
	// it hands a copy to the ship that opens its window, and Close starts its mission.
	[Fact]
	public void AFlightRecorderFindsItsTargetAndOpensOnDiscovery()
	{
		Begin();
		Make("Game", "GameController", typeof(GameSettings));
		GameObject carrier = Make("Pirate Carrier", "", typeof(SaveGameID));
		Frames(1);
		GameObject debris = new GameObject("Debris");
		debris.SetActive(false);
		DataRecorder recorder = (DataRecorder)debris.AddComponent(typeof(DataRecorder));
		recorder.PosSaveGameID = carrier.GetComponent<SaveGameID>().SaveGID;
		recorder.MissionID = 4;
		debris.SetActive(true);
		Frames(70);
		Assert.Equal(carrier.transform, recorder.Pos);
		Make("MissionHandler", "MissionHandler");
		Transform ship = new GameObject("Vanguard").transform;
		recorder.DiscoverToggle(ship);
		Frames(1);
		Assert.False(debris);
		DataRecorder copy = (DataRecorder)ship.Find("Data").GetComponent(typeof(DataRecorder));
		Assert.True(copy.ShowWindow);
		Assert.Equal(carrier.transform, copy.Pos);
		Assert.Contains("An item of interest was dicovered among the loot!", GUI.LastFrameText);
		Click("Close");
		Frames(1);
		Assert.Null(ship.Find("Data"));
	}
}
