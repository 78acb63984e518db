/*
 * Draws a detail panel for the module selected on a ship (SelectedHPModule) using Unity's
 * immediate-mode GUILayout, so the whole layout is rebuilt on every GUI pass. It reads the
 * module's ModuleBase and any specialised components (armor, repair, drone, cargo, radar, engine,
 * turrets) and shows their stats. It writes back only the power slider value and power toggles.
 * The shared ShowDescription flag switches between the description text and the stat rows. Repair
 * buttons lead either to a coroutine on SelectedShipStats or to a flat-rate fleet repair that
 * charges the FleetInventory on the "PlayerFleet" object.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class FleetView : MonoBehaviour
{
	public virtual void DisplayModuleInfo()
	{
		// Every Begin call here is closed by the End calls at the bottom, outside the selection
		// checks, so the layout groups stay balanced even when nothing is selected.
		GUILayout.BeginHorizontal(GUILayout.Width(ModuleInfoWidth));
		GUILayout.BeginVertical();
		if (this.SelectedHPModule) {
			ModuleBase moduleBase = (ModuleBase)this.SelectedHPModule.GetComponent(typeof(ModuleBase));
			if (moduleBase) {
				// The power slider and toggle are drawn only in the ON and Off states; any other
				// PowerSt value skips them, and armor modules never get them.
				if (moduleBase.PowerState == PowerSt.ON || moduleBase.PowerState == PowerSt.Off) {
					if (moduleBase.ModuleType != ModuleTyp.Armor) {
						GUILayout.BeginHorizontal(GUILayout.Width(200));
						GUILayout.Label(this.EnergyLevel_, "ShipDetailLabelEnergyLevel", null);
						// The slider runs over 0..20 on a tenth of the stored value, and its
						// result is scaled back by ten, so PowerPercentage spans 0..200. For
						// example, 150 shows the slider at 15, and dragging it to 12 stores 120.
						moduleBase.PowerPercentage = GUILayout.HorizontalSlider(moduleBase.PowerPercentage / 10, 0, 20f, GUILayout.Width(120)) * 10;
						// The "0" format rounds to a whole number, so 87.6 is shown as "88%".
						GUILayout.Label(RuntimeServices.op_Addition(moduleBase.PowerPercentage.ToString("0"), "%"), "ShipDetailLabel", null);
						GUILayout.EndHorizontal();
						// The button label follows the current state, and a click calls
						// TogglePower; the new state is only reflected on the next GUI pass.
						if (moduleBase.PowerState == PowerSt.ON) {
							if (GUILayout.Button(this.Turnoff_, "ModuleButton", null)) {
								moduleBase.TogglePower();
							}
						} else if (moduleBase.PowerState == PowerSt.Off) {
							if (GUILayout.Button(this.Turnon_, "ModuleButton", null)) {
								moduleBase.TogglePower();
							}
						}
					}
				}
				GUILayout.Label(moduleBase.ModuleName, "ModuleDesc", null);
				if (GUILayout.Button(string.Empty, "Question", null)) {
					this.ShowDescription = !this.ShowDescription;
				}
				// Turrets replace the generic TypeString with a label picked from their concrete
				// component and, for gun turrets, from their GTType.
				if (moduleBase.ModuleType != ModuleTyp.GunTurret && moduleBase.ModuleType != ModuleTyp.RayTurret) {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Type_, ": "), moduleBase.TypeString), "ShipDetailLabel", null);
				} else {
					if (this.SelectedHPModule.GetComponent(typeof(RayTurret))) {
						GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Type_, ": "), this.TypeLaser_), "ShipDetailLabel", null);
					}
					if (this.SelectedHPModule.GetComponent(typeof(GunTurret))) {
						GTType turretType = ((GunTurret)this.SelectedHPModule.GetComponent(typeof(GunTurret))).TurretType;
						if (turretType == GTType.CannonT) {
							GUILayout.Label(this.TypeCannon_, "ShipDetailLabel", null);
						}
						if (turretType == GTType.Missile) {
							GUILayout.Label(this.TypeMissile_, "ShipDetailLabel", null);
						}
						if (turretType == GTType.Torpedo) {
							GUILayout.Label(this.TypeTorpedo_, "ShipDetailLabel", null);
						}
					}
				}
				// The question button flips ShowDescription, which swaps the description block for
				// the location, size, energy and power-up rows.
				if (this.ShowDescription) {
					GUILayout.Label(moduleBase.ModuleDescription, "ModuleDescription", new GUILayoutOption[] {
						GUILayout.Height(DescriptionHeight),
						GUILayout.Width(DescriptionSize)
					});
				} else {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Location_, ": "), moduleBase.ModuleLocationString), "ShipDetailLabel", null);
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Size_, ": "), moduleBase.SizeString), "ShipDetailLabel", null);
					// The sign of EnergyPerInterval picks the row. A value of -5 is shown as a
					// cost of 5, a value of 3 as energy provided, and 0 shows neither row.
					if (moduleBase.EnergyPerInterval != 0) {
						if (moduleBase.EnergyPerInterval < 0) {
							GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Energycost_, ": "), (moduleBase.EnergyPerInterval * -1)), "ShipDetailLabel", null);
						} else {
							GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.EnergyProvided_, ": "), (moduleBase.EnergyPerInterval * 1)), "ShipDetailLabel", null);
						}
					}
					if (moduleBase.PowerUpTime != 0) {
						GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Poweruptime_, ": "), moduleBase.PowerUpTime), "ShipDetailLabel", null);
					}
				}
				// Armor modules list one row per entry of SelectedShipStats.TotalArmor.
				// ArmorLocation, cen and MaxArmor are indexed with the same i, so each must be at
				// least that long.
				if (this.SelectedHPModule.GetComponent(typeof(Armor))) {
					int i = 0;
					for (; i < Extensions.get_length(this.SelectedShipStats.TotalArmor); i++) {
						GUILayout.BeginHorizontal();
						GUILayout.Label(this.ArmorLocation[i] + string.Empty, "ShipDetailLabel", null);
						GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((Armor)this.SelectedHPModule.GetComponent(typeof(Armor))).cen[i], "/"), ((Armor)this.SelectedHPModule.GetComponent(typeof(Armor))).MaxArmor[i]), string.Empty), "ShipDetailLabel", null);
						GUILayout.EndHorizontal();
					}
					GUILayout.Label(this.Resistances_, "ShipDetailLabel", null);
					// When the ship has the material-expert perk, PerkBonusString[0] cast to int
					// is added to all four resistances. For example, KineticResistance 10 with a
					// bonus of 5 is shown as 15; without the perk the bonus stays 0.
					int resistanceBonus = 0;
					if (this.SelectedShipStats.Perks.MaterialExpertBool) {
						resistanceBonus = (int)PerkHandler.PerkBonusString[0];
					}
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Kinetic_, "    : "), (((Armor)this.SelectedHPModule.GetComponent(typeof(Armor))).KineticResistance + resistanceBonus)), "ShipDetailLabel", null);
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Explosive_, " : "), (((Armor)this.SelectedHPModule.GetComponent(typeof(Armor))).ExplosiveResistance + resistanceBonus)), "ShipDetailLabel", null);
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Energy_, "    : "), (((Armor)this.SelectedHPModule.GetComponent(typeof(Armor))).EnergyResistance + resistanceBonus)), "ShipDetailLabel", null);
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Corrosive_, " : "), (((Armor)this.SelectedHPModule.GetComponent(typeof(Armor))).CorrosiveResistance + resistanceBonus)), "ShipDetailLabel", null);
				} else if (moduleBase) {
					// Non-armor modules show their current/maximum structure and armor, for
					// example "Structure_ : 40/60".
					GUILayout.BeginHorizontal();
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Structure_, " : "), moduleBase.Structure), "/"), moduleBase.MaxStructure), "ShipDetailLabel", null);
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Armor_, " : "), moduleBase.Armor), "/"), moduleBase.MaxArmor), "ShipDetailLabel", null);
					GUILayout.EndHorizontal();
					// When the module is damaged and its parent transform is named
					// "PlayerModules", the Repair20_ button calls RepairModuleFleet directly. In
					// every other case the Repair_ button goes through RepairModule, which prefers
					// the ship's own repair coroutine.
					if ((moduleBase.MaxArmor > moduleBase.Armor || moduleBase.Structure < moduleBase.MaxStructure) && this.SelectedHPModule.parent.name == "PlayerModules") {
						if (GUILayout.Button(this.Repair20_)) {
							this.RepairModuleFleet(this.SelectedHPModule);
						}
					} else if (GUILayout.Button(this.Repair_)) {
						this.RepairModule(this.SelectedHPModule);
					}
				}
				// Both turret components are fetched once and tested with Unity's object-to-bool
				// conversion further down; whichever is absent is null and its block is skipped.
				GunTurret gunTurret = (GunTurret)this.SelectedHPModule.GetComponent(typeof(GunTurret));
				RayTurret rayTurret = (RayTurret)this.SelectedHPModule.GetComponent(typeof(RayTurret));
				// The "#.000" format always prints three decimals but drops a leading zero, so 0.5
				// is shown as ".500".
				if (this.SelectedHPModule.GetComponent(typeof(Repair))) {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Repairamountpermineral_, " : "), ((Repair)this.SelectedHPModule.GetComponent(typeof(Repair))).RepairPerMineral.ToString("#.000")), "ShipDetailLabel", null);
				}
				if (this.SelectedHPModule.GetComponent(typeof(Repair))) {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.RepairArmorRate_, " : "), ((Repair)this.SelectedHPModule.GetComponent(typeof(Repair))).ArmorRegenRateSec.ToString("#.000")), "ShipDetailLabel", null);
				}
				if (this.SelectedHPModule.GetComponent(typeof(Repair))) {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.RepairstructureRate_, " : "), ((Repair)this.SelectedHPModule.GetComponent(typeof(Repair))).StructRegenRateSec.ToString("#.000")), "ShipDetailLabel", null);
				}
				// Drone modules show their drone limit and the release speed modifier as stored,
				// with no formatting.
				if (this.SelectedHPModule.GetComponent(typeof(DroneModule))) {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Dronelimit_, ": "), ((DroneModule)this.SelectedHPModule.GetComponent(typeof(DroneModule))).MaxDronesNumber), "ShipDetailLabel", null);
				}
				if (this.SelectedHPModule.GetComponent(typeof(DroneModule))) {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Releaseinterval_, ": "), ((DroneModule)this.SelectedHPModule.GetComponent(typeof(DroneModule))).ReleaseSpeedMod), "ShipDetailLabel", null);
				}
				if (this.SelectedHPModule.GetComponent(typeof(Cargo))) {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.CargoSpace_, ": "), ((Cargo)this.SelectedHPModule.GetComponent(typeof(Cargo))).CargoSpace), "ShipDetailLabel", null);
				}
				if (this.SelectedHPModule.GetComponent(typeof(ModuleRadar))) {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.RadarStrength_, ": "), ((ModuleRadar)this.SelectedHPModule.GetComponent(typeof(ModuleRadar))).RadarStrength), "ShipDetailLabel", null);
				}
				if (this.SelectedHPModule.GetComponent(typeof(Engine))) {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.EnginePower_, ": "), ((Engine)this.SelectedHPModule.GetComponent(typeof(Engine))).Thrust), "ShipDetailLabel", null);
				}
				// The ray turret's fire and cooldown times get a " sec" suffix.
				if (rayTurret) {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Firetime_, " : "), rayTurret.FireTime.ToString("#.000")), " sec"), "ShipDetailLabel", null);
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Cooldowntime_, ": "), rayTurret.CoolDown.ToString("#.000")), " sec"), "ShipDetailLabel", null);
					// Low damage comes from rayTurret, while high damage is read by late-bound
					// property lookup on HPSelectedScript. Both are multiplied by DamageMod and
					// rounded up, so lowDamage 7 with DamageMod 1.5 gives 10.5 and is shown as 11.
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.DmgLowHigh_, " : "), Mathf.CeilToInt(rayTurret.lowDamage * rayTurret.DamageMod)), "/"), Mathf.CeilToInt(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.HPSelectedScript, "highDamage"), rayTurret.DamageMod)))), "ShipDetailLabel", null);
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.BaseRotatespeed_, " : "), rayTurret.CannonRotateSpeed.ToString("#.000")), "ShipDetailLabel", null);
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.CannonRotatespeed_, " : "), rayTurret.BaseRotateSpeed.ToString("#.000")), "ShipDetailLabel", null);
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Range_, " : "), rayTurret.AttackRange), "ShipDetailLabel", null);
				}
				if (gunTurret) {
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Reloadtime_, " : "), gunTurret.reloadTime.ToString("#.000")), "ShipDetailLabel", null);
					// Gun turret damage is shown without a DamageMod factor. Its high value is
					// again looked up by name on HPSelectedScript.
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.DmgLowHigh_, " : "), gunTurret.lowDamage), "/"), UnityRuntimeServices.GetProperty(this.HPSelectedScript, "highDamage")), "ShipDetailLabel", null);
					// The missile row appears when the text of HPSelectedScript's TurretType
					// contains "Missile" or "Torpedo". The count shown is the length of that
					// script's Firepoints.
					if (UnityRuntimeServices.GetProperty(this.HPSelectedScript, "TurretType").ToString().Contains("Missile") || UnityRuntimeServices.GetProperty(this.HPSelectedScript, "TurretType").ToString().Contains("Torpedo")) {
						GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Missiles_, " : "), UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.HPSelectedScript, "Firepoints"), "length")), "ShipDetailLabel", null);
					}
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.BaseRotatespeed_, " : "), gunTurret.CannonRotateSpeed.ToString("#.000")), "ShipDetailLabel", null);
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.CannonRotatespeed_, " : "), gunTurret.BaseRotateSpeed.ToString("#.000")), "ShipDetailLabel", null);
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Range_, " : "), gunTurret.AttackRange), "ShipDetailLabel", null);
				}
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
	}
	
	/// <summary>
	/// RepairModule uses the selected ship's RepairModuleBy as a coroutine when SelectedShipStats
	/// exists, and otherwise falls back to the flat-rate fleet repair.
	/// </summary>
	public virtual void RepairModule(Transform SHPM)
	{
		if (this.SelectedShipStats) {
			this.StartCoroutine_Auto(this.SelectedShipStats.RepairModuleBy(SHPM));
		} else {
			this.RepairModuleFleet(SHPM);
		}
	}
	
	/// <summary>
	/// RepairModuleFleet expects SHPM to carry a ModuleBase; the cast result is used without a null
	/// check.
	/// </summary>
	public virtual void RepairModuleFleet(Transform SHPM)
	{
		ModuleBase moduleBase = (ModuleBase)SHPM.GetComponent(typeof(ModuleBase));
		// The check compares summed current structure and armor against the summed maximums. For
		// example, 30+20=50 against 60+40=100 passes, repairs by 10 and takes 20 from Money, so
		// 500 becomes 480.
		if (moduleBase.Structure + moduleBase.Armor <= moduleBase.MaxStructure + moduleBase.MaxArmor) {
			// The fleet inventory is found by the object name "PlayerFleet" on each call, once for
			// the read and once for the write of Money.
			moduleBase.RepairModule(10);
			((FleetInventory)GameObject.Find("PlayerFleet").transform.GetComponent(typeof(FleetInventory))).Money = ((FleetInventory)GameObject.Find("PlayerFleet").transform.GetComponent(typeof(FleetInventory))).Money - 20;
		}
	}
}
