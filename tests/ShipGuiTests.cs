// The ship GUI of an area scene: the selected ship's panel, its weapons' hold-fire buttons, its stance and its power shares.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class ShipGuiTests : LoggedScene
{
	// A combat scene's ship GUI on its "Gui" (the camera rig's click script off), with the player's ship: its stats,
	// drive and cargo, a laser turret in its first exterior slot and an engine inside. The ship is the selected unit.
	RayTurret laser;
	ModuleBase engine;

	ShipGUI2 ShipPanel()
	{
		Begin();
		Make("CombatCamera", "MainCamera", typeof(Camera), typeof(AudioListener), typeof(CameraClickLookAt2));
		((Behaviour)Camera.main.GetComponent(typeof(CameraClickLookAt2))).enabled = false;
		Make("Notifier", "", typeof(NotifierScript));
		Make("UnitManager", "", typeof(UnitManager));
		Make("Game", "GameController", typeof(GameSettings));
		Make("PlayerManager", "", typeof(PlayerHandler));
		((Behaviour)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).enabled = false;
		GameObject ship = new GameObject("Vanguard");
		ship.SetActive(false);
		ship.tag = "Player";
		((Rigidbody)ship.AddComponent(typeof(Rigidbody))).useGravity = false;
		Transform outside = new GameObject("ExteriorModules").transform;
		outside.parent = ship.transform;
		Transform inside = new GameObject("InteriorModules").transform;
		inside.parent = ship.transform;
		Transform slot = new GameObject("Slot1").transform;
		slot.parent = outside;
		GameObject gun = new GameObject("Laser");
		gun.transform.parent = slot;
		((ModuleBase)gun.AddComponent(typeof(ModuleBase))).ModuleType = ModuleTyp.RayTurret;
		laser = (RayTurret)gun.AddComponent(typeof(RayTurret));
		laser.RayType = RayTyp.Laser;
		slot = new GameObject("Slot1").transform;
		slot.parent = inside;
		GameObject drive = new GameObject("Engine");
		drive.transform.parent = slot;
		engine = (ModuleBase)drive.AddComponent(typeof(ModuleBase));
		engine.ModuleType = ModuleTyp.Engine;
		drive.AddComponent(typeof(global::Engine));
		slot = new GameObject("Slot2").transform;
		slot.parent = inside;
		GameObject power = new GameObject("Reactor");
		power.transform.parent = slot;
		ModuleBase plant = (ModuleBase)power.AddComponent(typeof(ModuleBase));
		plant.ModuleType = ModuleTyp.EnergyPlant;
		((EnergyPlant)power.AddComponent(typeof(EnergyPlant))).Capacator = 1000;
		plant.ModuleDataArray[(int)ModuleBase.ModuleInfo.PowerCapacity] = 1000;
		plant.EnergyPerInterval = 50;
		ShipStats stats = (ShipStats)ship.AddComponent(typeof(ShipStats));
		stats.HitPoints = 100;
		stats.MaxHitpoints = 100;
		stats.ArmorModLoc = new float[] { 1, 1, 1, 1, 1, 1 };
		ship.AddComponent(typeof(SpaceShip));
		ship.AddComponent(typeof(ShipCargo));
		ship.AddComponent(typeof(ShipDamageControl));
		ship.SetActive(true);
		ShipGUI2 gui = (ShipGUI2)Make("Gui", "GUI", typeof(AudioSource), typeof(ShipGUI2)).GetComponent(typeof(ShipGUI2));
		Frames(300);
		UnitManager.GetInstance().AddSelectedPlayerUnit(ship);
		Frames(2);
		return gui;
	}

	[Fact]
	public void TheLaserButtonHoldsTheSelectedShipsLasersAndReleasesThem()
	{
		ShipGUI2 gui = ShipPanel();
		SpaceShip drive = (SpaceShip)gui.ShipSelected.GetComponent(typeof(SpaceShip));
		Assert.Contains("LaserBtn", GUI.LastFrameText);
		Click("LaserBtn");
		Assert.True(drive.LaserHoldF);
		Assert.True(laser.HoldFireType);
		Frames(1);
		Assert.Contains("LaserOffBtn", GUI.LastFrameText);
		Click("LaserOffBtn");
		Assert.False(drive.LaserHoldF);
		Assert.False(laser.HoldFireType);
		NoErrors("ShipGUI2");
	}

	[Fact]
	public void TheStanceButtonsSetTheSelectedShipsStance()
	{
		ShipGUI2 gui = ShipPanel();
		SpaceShip drive = (SpaceShip)gui.ShipSelected.GetComponent(typeof(SpaceShip));
		Assert.Equal(WStance.Aggressive, drive.WeaponStance);
		Click("StanceDefBtnOff");
		Assert.Equal(WStance.Defensive, drive.WeaponStance);
		Frames(1);
		Assert.Contains("StanceDefBtn", GUI.LastFrameText);
		Click("StanceBalBtnOff");
		Assert.Equal(WStance.Neutral, drive.WeaponStance);
		Click("StanceAggBtnOff");
		Assert.Equal(WStance.Aggressive, drive.WeaponStance);
		NoErrors("ShipGUI2");
	}

	[Fact]
	public void TheEnergyMenuSharesPowerOutToTheShipsModules()
	{
		ShipGUI2 gui = ShipPanel();
		ModuleBase gun = (ModuleBase)laser.GetComponent(typeof(ModuleBase));
		Click("EnergyBtn");
		Assert.True(gui.ShowEnergyShipMenu);
		Frames(1);
		Assert.Contains("100%", GUI.LastFrameText);
		// The sliders write the shares (0 to 200 percent, in tens).
		gui.WeaponPower = 50;
		gui.EnginePower = 150;
		Frames(10);
		Assert.Equal(50f, gun.PowerPercentage);
		Assert.Equal(150f, engine.PowerPercentage);
		Assert.Contains("50%", GUI.LastFrameText);
		NoErrors("ShipGUI2");
	}
}
