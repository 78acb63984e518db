// The game's windows and awards: the database, an event message window, a kill's XP, a ship's repair module, the end of
// the game back to the start menu, and the captain's voice chosen in a new game.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class GameWindowsTests : LoggedScene
{
	static string Screen()
	{
		return string.Join("\n", GUI.LastFrameText);
	}

	// In Ceres' area (its talk answered) the top bar's DatabaseBtn opens the database window, which lists only the
	// articles the player has come upon: a new game's none; once Ceres' articles are found (ToggleCeres: no script
	// sends it) Sol is listed, its button shows its text, and Close closes it.
	[Fact]
	public void TheDatabaseShowsTheArticlesFoundAndTheirText()
	{
		DataBaseScript data = null;
		string screen = Play(log, "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick Domitianus\n" +
			"frames 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 900\n" +
			"click Thank you. I am ready.\nframes 300\nclick DatabaseBtn\nframes 2\nclick Database\nframes 2", (Action)(() =>
			{
				data = (DataBaseScript)UnityEngine.Object.FindObjectOfType(typeof(DataBaseScript));
				Assert.True(data.ShowDataBaseData);
				Assert.DoesNotContain("Sol", GUI.LastFrameText);
				data.ToggleCeres();
			}), "frames 1\nclick Sol\nframes 1\nscreen\nclick Close\nframes 1");
		Assert.Contains("The star of the solar system.", screen);
		Assert.False(data.ShowInfo);
		NoErrors("DataBaseScript");
	}

	// An event message window opens on its number with its scene's text, hides under the in-game menu and closes.
	[Fact]
	public void AnEventMessageWindowOpensOnItsNumberAndCloses()
	{
		Begin();
		LoadEmpty("Level1");
		InGameGUI menu = (InGameGUI)Make("GUIInGameMenu", "GUIInGameMenu", typeof(AudioSource), typeof(InGameGUI)).GetComponent(typeof(InGameGUI));
		messageWindow window = (messageWindow)Make("Wreck", "", typeof(messageWindow)).GetComponent(typeof(messageWindow));
		Frames(2);
		window.ShowWindow(29);
		Frames(1);
		Assert.False(window.ShowMessage);
		window.ShowWindow(30);
		Frames(1);
		Assert.Contains("Wreck.", Screen());
		menu.showGUI = true;
		Frames(2);
		Assert.DoesNotContain("Wreck.", Screen());
		menu.showGUI = false;
		Frames(2);
		Click("Close");
		Assert.False(window.ShowMessage);
		NoErrors("messageWindow");
	}

	// A kill shares its XP, cut to the player's share of the damage, among the player's ships above type 3.
	[Fact]
	public void AKillSharesItsXPAmongThePlayersShips()
	{
		Begin();
		UnitManager units = (UnitManager)Make("UnitManager", "", typeof(UnitManager)).GetComponent(typeof(UnitManager));
		Make("Game", "GameController", typeof(GameSettings));
		Make("GameControl", "", typeof(GameControlSolarM));
		GameObject raider = Make("Raider", "Enemy", typeof(ShipStats), typeof(XPAward));
		ShipStats stats = (ShipStats)raider.GetComponent(typeof(ShipStats));
		stats.enabled = false;
		stats.TotalThreatScore = 100;
		stats.DamageByFaction = new int[12];
		stats.DamageByFaction[0] = 300;
		stats.TotalRecievedDamage = 400;
		Captain[] captains = new Captain[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject ship = Make("Frigate" + i, "Player", typeof(ShipStats), typeof(SpaceShip));
			((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType = (Type)4;
			((ShipStats)ship.GetComponent(typeof(ShipStats))).enabled = false;
			((SpaceShip)ship.GetComponent(typeof(SpaceShip))).enabled = false;
			GameObject captain = Make("Ship Captain", "", typeof(Captain));
			captain.transform.parent = ship.transform;
			captains[i] = (Captain)captain.GetComponent(typeof(Captain));
			captains[i].enabled = false;
			units.PlayerUnitsList.Add(ship);
		}
		Frames(360);
		int before = captains[0].Experience;
		((XPAward)raider.GetComponent(typeof(XPAward))).AwardXP();
		((XPAward)raider.GetComponent(typeof(XPAward))).AwardXP();
		Assert.Equal(before + 37, captains[0].Experience);
		Assert.Equal(before + 37, captains[1].Experience);
		NoErrors("XPAward");
	}

	// A repair module draws a mineral from its ship's cargo for each hull or armor point it mends, takes energy while it
	// works, and stops its hull repair when the minerals run out.
	[Fact]
	public void ARepairModuleMendsHullAndArmorForMinerals()
	{
		Begin();
		GameObject ship = Make("Frigate", "Player", typeof(ShipStats), typeof(ShipCargo));
		ShipStats stats = (ShipStats)ship.GetComponent(typeof(ShipStats));
		ShipCargo cargo = (ShipCargo)ship.GetComponent(typeof(ShipCargo));
		stats.enabled = false;
		cargo.enabled = false;
		stats.HitPoints = 90;
		stats.MaxHitpoints = 100;
		stats.CurrentEnergy = 100;
		cargo.TradeAmount = new int[4];
		cargo.TradeAmount[1] = 5;
		GameObject interior = Make("InteriorModules", "");
		interior.transform.parent = ship.transform;
		GameObject slot = Make("Slot1", "");
		slot.transform.parent = interior.transform;
		Make("RepairModule", "", typeof(AudioSource), typeof(Repair)).transform.parent = slot.transform;
		GameObject armorSlots = Make("ArmorSlots", "");
		armorSlots.transform.parent = ship.transform;
		GameObject armorSlot = Make("Slot0", "");
		armorSlot.transform.parent = armorSlots.transform;
		GameObject plate = Make("Plate", "", typeof(Armor));
		plate.transform.parent = armorSlot.transform;
		Armor armor = (Armor)plate.GetComponent(typeof(Armor));
		armor.cen = new int[] { 40, 50, 50, 50, 50, 50 };
		armor.MaxArmor = new int[] { 50, 50, 50, 50, 50, 50 };
		Frames(120);
		Assert.Equal(90, stats.HitPoints);
		Assert.Equal(40, armor.cen[0]);
		// The armor loop draws its first mineral before it looks at its toggles: one is held, paid for, while it idles.
		Assert.Equal(4, cargo.TradeAmount[1]);
		interior.BroadcastMessage("ToggleRepairOn", 0);
		interior.BroadcastMessage("ToggleRepairStructure", true);
		Frames(900);
		Assert.Equal(0, cargo.TradeAmount[1]);
		Assert.True(stats.HitPoints > 90 && armor.cen[0] > 40);
		Assert.Equal(5, stats.HitPoints - 90 + armor.cen[0] - 40);
		Assert.True(stats.CurrentEnergy < 100);
		Assert.False(((Repair)slot.GetComponentInChildren(typeof(Repair))).Regen);
		NoErrors("Repair");
	}
}
