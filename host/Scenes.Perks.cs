// The perks a player's captain can take (PerkHandler adds the ones he lacks from Resources "Perks").
using UnityEngine;

public static partial class Scenes
{
	// Each perk the code holds a script for, by its name (its line in "TextFiles/Perks", the name PerkHandler and the
	// ship GUI find it by): a prefab with its BasePerkScript (its level, its availability, its bonuses) and its own script
	// (what it does once taken: PerkHandler's flags, Nuclear Codes' nuke, Speed Demon's boost), named as the perk. Raider is
	// left out: under the captain its name would answer GameObject.Find (and a click) for the pirate Raider.
	static readonly string[] PerkNames =
	{
		"Bounty Hunter", "Speed Demon", "Material Expert", "Nuclear Codes", "Drone Expert", "Cannon Frenzy", "Missile Barrage",
		"AI Expert", "Data Analyst", "Looter", "Laser Overload", "Plasma Burner", "Explorer", "Trader"
	};

	static void RegisterPerks()
	{
		foreach (string name in PerkNames)
		{
			GameObject perk = UnityEngine.Engine.CreatePrefab(name);
			// Its name and description as the perk list shows them, which PerkHandler copies from here onto the captain's.
			((BasePerkScript)Add(perk, "BasePerkScript")).SetLanguage(0);
			Add(perk, name.Replace(" ", ""));
			UnityEngine.Engine.RegisterResource("Perks/" + name, perk);
		}
	}

	// The ship panel's buttons of the perks taken (ShipGUI2.SpecialButtonsBottom: Cannon Frenzy, Missile Barrage, Laser
	// Overload, each on and off): blank pictures named as the buttons, which `click` names them by.
	static void WirePerkButtons()
	{
		ShipGUI2 panel = (ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2));
		panel.CannonFrenzyOn = Picture("CannonFrenzyOn");
		panel.CannonFrenzyOff = Picture("CannonFrenzyOff");
		panel.MissileBarrageOn = Picture("MissileBarrageOn");
		panel.MissileBarrageOff = Picture("MissileBarrageOff");
		panel.PowerLaser = Picture("PowerLaser");
		panel.PowerLaserOff = Picture("PowerLaserOff");
	}

	static Texture Picture(string name)
	{
		Texture2D picture = new Texture2D(1, 1);
		picture.name = name;
		return picture;
	}
}
