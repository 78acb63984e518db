// The ship GUI of an area scene, played from the start through the host: the selected ship's panel, its lasers'
// hold-fire button, its stance and its power shares.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ShipGuiTests : LoggedScene
{
	// Into Ceres' area, its talk answered, the player's ship selected (select-all).
	const string IntoCeres = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n" +
		"click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick Ceres\nframes 1\nclick Set course\nframes 420\n" +
		"click Enter\nframes 900\nclick Thank you. I am ready.\nframes 300\nkey LeftAlt\nframes 2\n";

	static GameObject Player()
	{
		return GameObject.FindWithTag("Player");
	}

	// The panel of the selected ship: LaserBtn holds its lasers' fire and LaserOffBtn releases them; the stance
	// buttons set its weapon stance; the energy menu's first slider (after its All to 100 button) sets its weapons' power share.
	[Fact]
	public void TheShipPanelHoldsTheLasersSetsTheStanceAndSharesThePower()
	{
		SpaceShip drive = null;
		RayTurret laser = null;
		Scene.Play(log, IntoCeres, (Action)(() =>
		{
			drive = (SpaceShip)Player().GetComponent(typeof(SpaceShip));
			laser = (RayTurret)Player().GetComponentInChildren(typeof(RayTurret));
			Assert.Equal(WStance.Aggressive, drive.WeaponStance);
		}), "click LaserBtn\nframes 1", (Action)(() =>
		{
			Assert.True(drive.LaserHoldF);
			Assert.True(laser.HoldFireType);
		}), "click LaserOffBtn\nframes 1", (Action)(() =>
		{
			Assert.False(drive.LaserHoldF);
			Assert.False(laser.HoldFireType);
		}), "click StanceDefBtnOff\nframes 1", (Action)(() => Assert.Equal(WStance.Defensive, drive.WeaponStance)),
			"click StanceBalBtnOff\nframes 1", (Action)(() => Assert.Equal(WStance.Neutral, drive.WeaponStance)),
			"click EnergyBtn\nframes 2\nslide 5 100EnergyTexture\nframes 10");
		Assert.Equal(50f, ((ModuleBase)laser.GetComponent(typeof(ModuleBase))).PowerPercentage);
		Assert.Contains("50%", GUI.LastFrameText);
		NoErrors("ShipGUI2", "SpaceShip", "RayTurret");
	}

	// The cargo menu's drop amount: its field emptied keeps the amount (the menu goes on drawing), and a number typed
	// in is taken.
	[Fact]
	public void TheCargoMenusDropAmountKeepsItsValueWhenEmptiedAndTakesATypedOne()
	{
		Func<string> amount = () => GUI.LastFrameText[GUI.LastFrameText.LastIndexOf("Drop amount :") + 1];
		Scene.Play(log, IntoCeres + "click CargoBtn\nframes 2\ntype\nframes 2", (Action)(() =>
		{
			Assert.Equal("25", amount());
			Assert.Contains("Nukes:", GUI.LastFrameText);
		}), "type 7\nframes 2", (Action)(() => Assert.Equal("7", amount())));
		NoErrors("ShipGUI2");
	}
}
