/*
 * Draws a detail panel for the selected ship module using Unity's immediate-mode GUILayout, and
 * acts on its power and repair buttons. DisplayModuleInfo reads the ModuleBase on SelectedHPModule
 * and draws, in order: power controls, then type, location, size and energy lines. Next it shows
 * either per-location armor and resistances for an Armor module, or structure and armor with a
 * repair button. Last come extra lines for each other component found on the same transform.
 * Repair clicks go to RepairModule, which starts a coroutine from SelectedShipStats, or to
 * RepairModuleFleet, which repairs at once and takes 20 from the player fleet's money.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class FleetView1 : MonoBehaviour {

    /// <summary>
    /// GUILayout calls only work while Unity is processing a GUI event, so this must run inside
    /// that pass; the horizontal and vertical groups opened here are closed at the end whether or
    /// not a module is selected, which keeps Begin/End calls paired.
    /// </summary>
    public virtual void DisplayModuleInfo() {
        // Stays null when nothing is selected or the transform has no ModuleBase, so the
        // description at the end is skipped in that case.
        var sHPM = default(ModuleBase);
        GUILayout.BeginHorizontal(GUILayout.Width(ModuleInfoWidth));
        GUILayout.BeginVertical();
        // A UnityEngine.Object converts to false when it is null or has been destroyed, so this
        // skips the whole detail block for a missing selection.
        if (SelectedHPModule) {
            sHPM = (ModuleBase)SelectedHPModule.GetComponent(typeof(ModuleBase));
            if (sHPM) {
                // Only modules that are currently ON or Off get the slider and toggle; armor,
                // energy plants and modules in any other state get a button labelled with the
                // state, and clicking it does nothing.
                if ((sHPM.PowerState == PowerSt.ON || sHPM.PowerState == PowerSt.Off) &&
                    sHPM.ModuleType != ModuleTyp.Armor && sHPM.ModuleType != ModuleTyp.EnergyPlant) {
                    GUILayout.BeginHorizontal(GUILayout.Width(200));
                    GUILayout.Label("Energy Level ", "ShipDetailLabelEnergyLevel");
                    // The slider works in tenths: the stored percentage is divided by 10 into a
                    // 0–20 range and multiplied back, so 100% shows as 10 and values run 0–200%.
                    // The result is written back on every GUI event, not only when dragged.
                    sHPM.PowerPercentage = GUILayout.HorizontalSlider(sHPM.PowerPercentage / 10, 0, 20, GUILayout.Width(120)) * 10;
                    // The "0" format rounds to a whole number, so 47.6 shows as "48%".
                    GUILayout.Label(RuntimeServices.op_Addition(sHPM.PowerPercentage.ToString("0"), "%"), "ShipDetailLabel");
                    GUILayout.EndHorizontal();
                    // TogglePower is left to switch the state; this only picks the button text
                    // from the current state.
                    if (sHPM.PowerState == PowerSt.ON) {
                        if (GUILayout.Button("Turn off", "ModuleButton"))
                            sHPM.TogglePower();
                    } else if (sHPM.PowerState == PowerSt.Off) if (GUILayout.Button("Turn on", "ModuleButton"))
                            sHPM.TogglePower();
                } else
                    GUILayout.Button(RuntimeServices.op_Addition(sHPM.PowerState, string.Empty), "ModuleButton");
                GUILayout.Label(sHPM.ModuleName, "ModuleDesc");
                if (sHPM.ModuleType != ModuleTyp.GunTurret && sHPM.ModuleType != ModuleTyp.RayTurret)
                    GUILayout.Label(RuntimeServices.op_Addition("Type: ", sHPM.ModuleType), "ShipDetailLabel");
                else {
                    // For turret modules the generic type line is replaced by a label taken from
                    // whichever turret component is actually attached.
                    if ((bool)((RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret))))
                        GUILayout.Label("Type: Laser", "ShipDetailLabel");
                    if ((bool)((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret)))) {
                        var Gttype = ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).TurretType;
                        if (Gttype == GTType.CannonT)
                            GUILayout.Label("Type: Cannon", "ShipDetailLabel");
                        if (Gttype == GTType.Missile)
                            GUILayout.Label("Type: Missile", "ShipDetailLabel");
                        if (Gttype == GTType.Torpedo)
                            GUILayout.Label("Type: Torpedo", "ShipDetailLabel");
                    }

                }
                GUILayout.Label(RuntimeServices.op_Addition("Location: ", sHPM.ModuleLocation), "ShipDetailLabel");
                GUILayout.Label(RuntimeServices.op_Addition("Size: ", sHPM.Size), "ShipDetailLabel");
                // A zero value prints nothing; a negative value is a draw and is shown as a
                // positive cost, e.g. -5 becomes "Energy cost: 5", while +5 becomes "Energy
                // provided: 5".
                if (sHPM.EnergyPerInterval != 0)
                    if (sHPM.EnergyPerInterval < 0)
                        GUILayout.Label(RuntimeServices.op_Addition("Energy cost: ", sHPM.EnergyPerInterval * -1), "ShipDetailLabel");
                    else
                        GUILayout.Label(RuntimeServices.op_Addition("Energy provided: ", sHPM.EnergyPerInterval * 1), "ShipDetailLabel");
                if (sHPM.PowerUpTime != 0)
                    GUILayout.Label(RuntimeServices.op_Addition("Power up time: ", sHPM.PowerUpTime), "ShipDetailLabel");
            }
            // The Armor check runs even when sHPM was null; only when no Armor component exists
            // does the structure/armor branch below need a ModuleBase.
            if ((bool)((Armor)SelectedHPModule.GetComponent(typeof(Armor)))) {
                // Walks the ship's TotalArmor length and indexes ArmorLocation, cen and MaxArmor
                // with the same i, so each of those arrays must be at least that long.
                for (int i = 0; i < SelectedShipStats.TotalArmor.Length; i++) {
                    GUILayout.BeginHorizontal();
                    // The label text is built and the Label call made through runtime late
                    // binding, since ArmorLocation's element is added to a string dynamically.
                    UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", ArmorLocation[i], string.Empty), "ShipDetailLabel" }, typeof(MonoBehaviour));
                    // Shows current over maximum for one location, e.g. cen 40 and MaxArmor 100
                    // gives "40/100".
                    GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((Armor)SelectedHPModule.GetComponent(typeof(Armor))).cen[i], "/"), ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).MaxArmor[i]), string.Empty), "ShipDetailLabel");
                    GUILayout.EndHorizontal();
                }
                GUILayout.Label("Resistances");
                GUILayout.BeginHorizontal();
                GUILayout.Label(RuntimeServices.op_Addition("Kinetic    : ", ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).KineticResistance), "ShipDetailLabel");
                GUILayout.Label(RuntimeServices.op_Addition("Explosive : ", ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).ExplosiveResistance), "ShipDetailLabel");
                GUILayout.Label(RuntimeServices.op_Addition("Energy    : ", ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).EnergyResistance), "ShipDetailLabel");
                GUILayout.Label(RuntimeServices.op_Addition("Corrosive : ", ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).CorrosiveResistance), "ShipDetailLabel");
                GUILayout.EndHorizontal();
            } else if ((bool)sHPM) {
                GUILayout.BeginHorizontal();
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Structure: ", sHPM.Structure), "/"), sHPM.MaxStructure), "ShipDetailLabel");
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Armor: ", sHPM.Armor), "/"), sHPM.MaxArmor), "ShipDetailLabel");
                GUILayout.EndHorizontal();
                // A damaged module whose parent is named PlayerModules gets the paid fleet repair;
                // any other module, damaged or not, gets the plain Repair button.
                if ((sHPM.MaxArmor > sHPM.Armor || sHPM.Structure < sHPM.MaxStructure) &&
                    SelectedHPModule.parent.name == "PlayerModules") {
                    if (GUILayout.Button("Repair: 20")) {
                        this.RepairModuleFleet(SelectedHPModule);
                    }
                }
                else
                    if (GUILayout.Button("Repair"))
                        this.RepairModule(SelectedHPModule);
            }
            // Both turret lookups are done once here and reused in the stat blocks below; each is
            // null when that component is absent.
            var turr = (GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret));
            var rayturret = (RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret));
            // The "#.000" format gives three decimals and drops a zero integer part, so 0.5 shows
            // as ".500".
            if ((bool)((Repair)SelectedHPModule.GetComponent(typeof(Repair))))
                GUILayout.Label(RuntimeServices.op_Addition("Repair amount per mineral : ", ((Repair)SelectedHPModule.GetComponent(typeof(Repair))).RepairPerMineral.ToString("#.000")), "ShipDetailLabel");
            if ((bool)((Repair)SelectedHPModule.GetComponent(typeof(Repair))))
                GUILayout.Label(RuntimeServices.op_Addition("Repair Armor Rate : ", ((Repair)SelectedHPModule.GetComponent(typeof(Repair))).ArmorRegenRateSec.ToString("#.000")), "ShipDetailLabel");
            if ((bool)((Repair)SelectedHPModule.GetComponent(typeof(Repair))))
                GUILayout.Label(RuntimeServices.op_Addition("Repair structure Rate : ", ((Repair)SelectedHPModule.GetComponent(typeof(Repair))).StructRegenRateSec.ToString("#.000")), "ShipDetailLabel");
            // Drone, cargo, radar and engine lines are independent checks, so a transform carrying
            // several of these components lists all of them.
            if ((bool)((DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule))))
                GUILayout.Label(RuntimeServices.op_Addition("Drone limit: ", ((DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule))).MaxDronesNumber), "ShipDetailLabel");
            if ((bool)((DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule))))
                GUILayout.Label(RuntimeServices.op_Addition("Release interval: ", ((DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule))).ReleaseSpeedMod), "ShipDetailLabel");
            if ((bool)((Cargo)SelectedHPModule.GetComponent(typeof(Cargo))))
                GUILayout.Label(RuntimeServices.op_Addition("Cargo Space: ", ((Cargo)SelectedHPModule.GetComponent(typeof(Cargo))).CargoSpace), "ShipDetailLabel");
            if ((bool)((ModuleRadar)SelectedHPModule.GetComponent(typeof(ModuleRadar))))
                GUILayout.Label(RuntimeServices.op_Addition("Radar Strength: ", ((ModuleRadar)SelectedHPModule.GetComponent(typeof(ModuleRadar))).RadarStrength), "ShipDetailLabel");
            if ((bool)((Engine)SelectedHPModule.GetComponent(typeof(Engine))))
                GUILayout.Label(RuntimeServices.op_Addition("Engine Power: ", ((Engine)SelectedHPModule.GetComponent(typeof(Engine))).Thrust), "ShipDetailLabel");
            if ((bool)rayturret) {
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Fire time : ", rayturret.FireTime.ToString("#.000")), " sec"), "ShipDetailLabel");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Cooldown time: ", rayturret.CoolDown.ToString("#.000")), " sec"), "ShipDetailLabel");
                // The high-damage figure is read by property name from HPSelectedScript through
                // late binding, not from rayturret itself.
                UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Dmg Low/High : ", rayturret.lowDamage), "/"), UnityRuntimeServices.GetProperty(this.HPSelectedScript, "highDamage")), "ShipDetailLabel" }, typeof(MonoBehaviour));
                GUILayout.Label(RuntimeServices.op_Addition("Base Rotate speed : ", rayturret.CannonRotateSpeed.ToString("#.000")), "ShipDetailLabel");
                GUILayout.Label(RuntimeServices.op_Addition("Cannon Rotate speed : ", rayturret.BaseRotateSpeed.ToString("#.000")), "ShipDetailLabel");
                GUILayout.Label(RuntimeServices.op_Addition("Range : ", rayturret.AttackRange), "ShipDetailLabel");
            }
            if ((bool)turr) {
                GUILayout.Label(RuntimeServices.op_Addition("Reload time : ", turr.reloadTime.ToString("#.000")), "ShipDetailLabel");
                UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Dmg Low/High : ", turr.lowDamage.ToString("#.000")), "/"), UnityRuntimeServices.GetProperty(this.HPSelectedScript, "highDamage")), "ShipDetailLabel" }, typeof(MonoBehaviour));
                GUILayout.Label(RuntimeServices.op_Addition("Base Rotate speed : ", turr.CannonRotateSpeed.ToString("#.000")), "ShipDetailLabel");
                GUILayout.Label(RuntimeServices.op_Addition("Cannon Rotate speed : ", turr.BaseRotateSpeed.ToString("#.000")), "ShipDetailLabel");
                GUILayout.Label(RuntimeServices.op_Addition("Range : ", turr.AttackRange), "ShipDetailLabel");
            }

        }
        // The spacing and description sit outside the selection block, so they are drawn after any
        // of the sections above.
        GUILayout.Space(5);
        if (sHPM)
            GUILayout.Label(sHPM.ModuleDescription, "ModuleDescription", GUILayout.Width(DescriptionSize));
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Hands the repair to SelectedShipStats as a coroutine run by this behaviour, so it can span
    /// frames and stops if this object is deactivated or destroyed.
    /// </summary>
    public virtual void RepairModule(Transform SHPM) {
        StartCoroutine(this.SelectedShipStats.RepairModuleBy(SHPM));
    }

    /// <summary>
    /// Repairs by 10 through the module's own RepairModule and charges 20 to the FleetInventory on
    /// the GameObject named PlayerFleet, found by name on each call. Example: structure 30 + armor
    /// 20 against maxima 50 + 50 passes the check, and money goes from 500 to 480.
    /// </summary>
    public virtual void RepairModuleFleet(Transform SHPM) {
        var Module = (ModuleBase)SHPM.GetComponent(typeof(ModuleBase));
        if (Module.Structure + Module.Armor <= Module.MaxStructure + Module.MaxArmor) {
            Module.RepairModule(10);
            var fi = (FleetInventory)GameObject.Find("PlayerFleet").transform.GetComponent(typeof(FleetInventory));
            fi.Money = fi.Money - 20;
        }
    }
}
