/*
 * Draws the hover tooltip for whatever module `DisplayModuleBoxTrans` points at, moves ships
 * between a parked reserve state and active play, draws outlined text labels, and prices a ship
 * from its damage state. The tooltip reads two fields shared across frames:
 * `DisplayModuleBoxTrans` for its target, and `ShowDescription2`, which its help button flips.
 * `DisableShip` parks a ship under the "ShipReserves" object and switches off its scripts, physics
 * and effects before deactivating it. `EnableShip` is a coroutine that undoes part of that and
 * sends `ToggleTempSaveBool` true before, and false one second after, the re-enable.
 * `GatherShipValue` adds the hull cost, scaled by hitpoints, to each module's cost, scaled by its
 * structure.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class FleetView : MonoBehaviour
{
    /// <summary>
    /// Uses GUILayout, so it may only be called during a GUI pass. The vertical group it opens is
    /// always closed at the end, whichever branch runs, so GUILayout's begin/end calls stay
    /// balanced.
    /// </summary>
    public virtual void DisplayModuleInfoMouseOver()
    {
        GUILayout.BeginVertical();
        // Unity's bool conversion is false for both null and destroyed objects, so a stale target
        // just yields an empty group.
        if ((bool)DisplayModuleBoxTrans)
        {
            ModuleBase moduleBase = (ModuleBase)DisplayModuleBoxTrans.GetComponent(typeof(ModuleBase));
            if ((bool)moduleBase)
            {
                GUILayout.Label(moduleBase.ModuleName, "ShipDetailLabel");
                // Each click flips `ShowDescription2`, and the value persists between frames. The
                // tooltip stays in description mode until the button is clicked again, and that
                // mode hides every stat line below.
                if (GUILayout.Button(string.Empty, "Question"))
                {
                    ShowDescription2 = !ShowDescription2;
                }
                if (ShowDescription2)
                {
                    if ((bool)moduleBase)
                    {
                        GUILayout.Label(moduleBase.ModuleDescription, "ModuleDescription");
                    }
                    else if ((bool)(FactoryInfo)DisplayModuleBoxTrans.GetComponent(typeof(FactoryInfo)))
                    {
                        GUILayout.Label(((FactoryInfo)DisplayModuleBoxTrans.GetComponent(typeof(FactoryInfo))).Description, "ModuleDescription");
                    }
                }
                else
                {
                    // Non-turret modules show their plain type string. Gun and ray turrets instead
                    // get a label built from the weapon kind and how it is mounted.
                    if (moduleBase.ModuleType != ModuleTyp.GunTurret && moduleBase.ModuleType != ModuleTyp.RayTurret)
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Type_, ": "), moduleBase.TypeString), "ShipDetailLabel");
                    }
                    else
                    {
                        // The mount text defaults to `Turret_` and becomes `Fixed_` when the
                        // turret has `FixedFire` set. For example, a fixed laser shows
                        // `TypeLaser_` + "-" + `Fixed_`.
                        string mountText = Turret_;
                        if ((bool)(RayTurret)DisplayModuleBoxTrans.GetComponent(typeof(RayTurret)))
                        {
                            if (((RayTurret)DisplayModuleBoxTrans.GetComponent(typeof(RayTurret))).FixedFire)
                            {
                                mountText = Fixed_;
                            }
                            RayTyp rayType = ((RayTurret)DisplayModuleBoxTrans.GetComponent(typeof(RayTurret))).RayType;
                            if (rayType == RayTyp.Laser)
                            {
                                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(TypeLaser_, "-"), mountText), "ShipDetailLabel");
                            }
                            if (rayType == RayTyp.Plasma)
                            {
                                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(TypePlasma_, "-"), mountText), "ShipDetailLabel");
                            }
                        }
                        // The ray and gun checks are independent of each other, so an object
                        // carrying both components prints two type lines. Gun labels use the
                        // default style, not "ShipDetailLabel".
                        if ((bool)(GunTurret)DisplayModuleBoxTrans.GetComponent(typeof(GunTurret)))
                        {
                            if (((GunTurret)DisplayModuleBoxTrans.GetComponent(typeof(GunTurret))).FixedFire)
                            {
                                mountText = Fixed_;
                            }
                            GTType turretType = ((GunTurret)DisplayModuleBoxTrans.GetComponent(typeof(GunTurret))).TurretType;
                            if (turretType == GTType.CannonT)
                            {
                                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(TypeCannon_, "-"), mountText));
                            }
                            if (turretType == GTType.Missile)
                            {
                                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(TypeMissile_, "-"), mountText));
                            }
                            if (turretType == GTType.Torpedo)
                            {
                                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(TypeTorpedo_, "-"), mountText));
                            }
                        }
                    }
                    GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Location_, ": "), moduleBase.ModuleLocation));
                    GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Size_, ": "), moduleBase.SizeString));
                    // A negative `EnergyPerInterval` means consumption and is shown as a positive
                    // cost: -5 prints `Energycost_`: 5, while +3 prints `EnergyProvided_`: 3. A
                    // value of zero prints no energy line.
                    if (moduleBase.EnergyPerInterval != 0)
                    {
                        if (moduleBase.EnergyPerInterval < 0)
                        {
                            GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Energycost_, ": "), moduleBase.EnergyPerInterval * -1));
                        }
                        else
                        {
                            GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(EnergyProvided_, ": "), moduleBase.EnergyPerInterval * 1));
                        }
                    }
                    // A power-up time of zero is left out.
                    if (moduleBase.PowerUpTime != 0)
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Poweruptime_, ": "), moduleBase.PowerUpTime));
                    }
                }
                // The stat block below appears only when the description is not being shown.
                if (!ShowDescription2)
                {
                    // An `Armor` component takes precedence over the generic structure/armor
                    // lines. Each index pairs `cen[i]` with `MaxArmor[i]`, so `MaxArmor` must be
                    // at least as long as `cen`.
                    if ((bool)(Armor)DisplayModuleBoxTrans.GetComponent(typeof(Armor)))
                    {
                        for (int i = 0; i < ((Armor)DisplayModuleBoxTrans.GetComponent(typeof(Armor))).cen.Length; i++)
                        {
                            GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((Armor)DisplayModuleBoxTrans.GetComponent(typeof(Armor))).cen[i], "/"), ((Armor)DisplayModuleBoxTrans.GetComponent(typeof(Armor))).MaxArmor[i]), string.Empty));
                        }
                        GUILayout.Label(Resistances_, "ShipDetailLabel");
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Kinetic_, "    : "), ((Armor)DisplayModuleBoxTrans.GetComponent(typeof(Armor))).KineticResistance));
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Explosive_, " : "), ((Armor)DisplayModuleBoxTrans.GetComponent(typeof(Armor))).ExplosiveResistance));
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Energy_, "    : "), ((Armor)DisplayModuleBoxTrans.GetComponent(typeof(Armor))).EnergyResistance));
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Corrosive_, " : "), ((Armor)DisplayModuleBoxTrans.GetComponent(typeof(Armor))).CorrosiveResistance));
                    }
                    else if ((bool)moduleBase)
                    {
                        GUILayout.BeginHorizontal();
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Structure_, ": "), moduleBase.Structure), "/"), moduleBase.MaxStructure));
                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal();
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Armor_, ": "), moduleBase.Armor), "/"), moduleBase.MaxArmor), GUILayout.Width(100f));
                        GUILayout.EndHorizontal();
                        // The repair button appears only when armor or structure is below its
                        // maximum, and passes the hovered transform to `RepairModule`.
                        if (moduleBase.MaxArmor > moduleBase.Armor || moduleBase.Structure < moduleBase.MaxStructure)
                        {
                            if (GUILayout.Button(Repair_))
                            {
                                RepairModule(DisplayModuleBoxTrans);
                            }
                        }
                    }
                    // The `Repair`, drone, cargo, radar and engine sections are independent
                    // checks, so a module with several of these components lists each one's stats.
                    if ((bool)(Repair)DisplayModuleBoxTrans.GetComponent(typeof(Repair)))
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Repairamountpermineral_, " : "), ((Repair)DisplayModuleBoxTrans.GetComponent(typeof(Repair))).RepairPerMineral));
                    }
                    if ((bool)(Repair)DisplayModuleBoxTrans.GetComponent(typeof(Repair)))
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RepairArmorRate_, " : "), ((Repair)DisplayModuleBoxTrans.GetComponent(typeof(Repair))).ArmorRegenRateSec));
                    }
                    if ((bool)(Repair)DisplayModuleBoxTrans.GetComponent(typeof(Repair)))
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RepairstructureRate_, " : "), ((Repair)DisplayModuleBoxTrans.GetComponent(typeof(Repair))).StructRegenRateSec));
                    }
                    if ((bool)(DroneModule)DisplayModuleBoxTrans.GetComponent(typeof(DroneModule)))
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Dronelimit_, ": "), ((DroneModule)DisplayModuleBoxTrans.GetComponent(typeof(DroneModule))).MaxDronesNumber));
                    }
                    if ((bool)(DroneModule)DisplayModuleBoxTrans.GetComponent(typeof(DroneModule)))
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Releaseinterval_, ": "), ((DroneModule)DisplayModuleBoxTrans.GetComponent(typeof(DroneModule))).ReleaseSpeedMod));
                    }
                    if ((bool)(Cargo)DisplayModuleBoxTrans.GetComponent(typeof(Cargo)))
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(CargoSpace_, ": "), ((Cargo)DisplayModuleBoxTrans.GetComponent(typeof(Cargo))).CargoSpace));
                    }
                    if ((bool)(ModuleRadar)DisplayModuleBoxTrans.GetComponent(typeof(ModuleRadar)))
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RadarStrength_, ": "), ((ModuleRadar)DisplayModuleBoxTrans.GetComponent(typeof(ModuleRadar))).RadarStrength));
                    }
                    if ((bool)(Engine)DisplayModuleBoxTrans.GetComponent(typeof(Engine)))
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(EnginePower_, ": "), ((Engine)DisplayModuleBoxTrans.GetComponent(typeof(Engine))).Thrust));
                    }
                    // Both turret lookups are fetched once here and reused by the stat lines
                    // below.
                    RayTurret rayTurret = (RayTurret)DisplayModuleBoxTrans.GetComponent(typeof(RayTurret));
                    GunTurret gunTurret = (GunTurret)DisplayModuleBoxTrans.GetComponent(typeof(GunTurret));
                    if ((bool)rayTurret)
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Firetime_, " : "), rayTurret.FireTime), " sec"));
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Cooldowntime_, ": "), rayTurret.CoolDown), " sec"));
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(DmgLowHigh_, " : "), rayTurret.lowDamage), "/"), rayTurret.highDamage));
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(CannonRotatespeed_, " : "), rayTurret.CannonRotateSpeed));
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(BaseRotatespeed_, " : "), rayTurret.BaseRotateSpeed));
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Range_, " : "), rayTurret.AttackRange));
                    }
                    if ((bool)gunTurret)
                    {
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Reloadtime_, " : "), gunTurret.reloadTime));
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(DmgLowHigh_, " : "), gunTurret.lowDamage), "/"), gunTurret.highDamage));
                        // Missile and torpedo launchers are recognised by their enum name. Their
                        // number of fire points is shown as the missile count.
                        if (gunTurret.TurretType.ToString().Contains("Missile") || gunTurret.TurretType.ToString().Contains("Torpedo"))
                        {
                            GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Missiles_, " : "), gunTurret.Firepoints.Length), "ShipDetailLabel");
                        }
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(CannonRotatespeed_, " : "), gunTurret.CannonRotateSpeed));
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(BaseRotatespeed_, " : "), gunTurret.BaseRotateSpeed));
                        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Range_, " : "), gunTurret.AttackRange));
                    }
                }
            }
            else if ((bool)(FactoryInfo)DisplayModuleBoxTrans.GetComponent(typeof(FactoryInfo)))
            {
                // An object with `FactoryInfo` but no `ModuleBase` shows only its description
                // text.
                GUILayout.Label(((FactoryInfo)DisplayModuleBoxTrans.GetComponent(typeof(FactoryInfo))).Description, "ModuleDescription");
            }
        }
        GUILayout.EndVertical();
        GUILayout.Space(5f);
    }

    /// <summary>
    /// Requires objects named "CombatCamera" and "ShipReserves" and a child "ExteriorModules" under
    /// the ship, plus a rigidbody on the ship; a missing one throws partway through and leaves the
    /// ship half-disabled. The camera target is cleared first so the camera does not keep tracking
    /// the parked ship.
    /// </summary>
    public virtual void DisableShip(GameObject ship)
    {
        print(RuntimeServices.op_Addition("Disabling ", ship));
        GameObject.Find("CombatCamera").SendMessage("ClearTargetIfGameObject", ship);
        ship.transform.parent = GameObject.Find("ShipReserves").transform;
        ship.transform.localPosition = Vector3.zero;
        // `GetComponentsInChildren` without the include-inactive flag finds only active objects.
        // That is why every disabling pass runs before `SetActive(false)` at the end.
        Component[] componentsInChildren = ship.GetComponentsInChildren(typeof(MonoBehaviour));
        Component[] array = componentsInChildren;
        int i = 0;
        for (int length = array.Length; i < length; i++)
        {
            ((MonoBehaviour)array[i]).enabled = false;
        }
        ship.rigidbody.isKinematic = true;
        Component[] componentsInChildren2 = ship.GetComponentsInChildren(typeof(Collider));
        Component[] array2 = componentsInChildren2;
        int j = 0;
        for (int length2 = array2.Length; j < length2; j++)
        {
            ((Collider)array2[j]).enabled = false;
        }
        Component[] componentsInChildren3 = ship.transform.Find("ExteriorModules").GetComponentsInChildren(typeof(LineRenderer));
        Component[] array3 = componentsInChildren3;
        int k = 0;
        for (int length3 = array3.Length; k < length3; k++)
        {
            ((LineRenderer)array3[k]).enabled = false;
        }
        Component[] componentsInChildren4 = ship.transform.Find("ExteriorModules").GetComponentsInChildren(typeof(ParticleEmitter));
        Component[] array4 = componentsInChildren4;
        int l = 0;
        for (int length4 = array4.Length; l < length4; l++)
        {
            ((ParticleEmitter)array4[l]).enabled = false;
        }
        Component[] componentsInChildren5 = ship.transform.Find("ExteriorModules").GetComponentsInChildren(typeof(Light));
        Component[] array5 = componentsInChildren5;
        int m = 0;
        for (int length5 = array5.Length; m < length5; m++)
        {
            ((Light)array5[m]).enabled = false;
        }
        // Muzzle flash objects are matched by exact name "MuzzleFlash", and only their renderer is
        // hidden.
        Component[] componentsInChildren6 = ship.transform.Find("ExteriorModules").GetComponentsInChildren(typeof(Transform));
        int transformIndex = 0;
        for (int length6 = componentsInChildren6.Length; transformIndex < length6; transformIndex++)
        {
            if (((Transform)componentsInChildren6[transformIndex]).name == "MuzzleFlash")
            {
                ((Transform)componentsInChildren6[transformIndex]).renderer.enabled = false;
            }
        }
        // Deactivation comes last, after all components have been switched off individually.
        ship.SetActive(false);
    }

    /// <summary>
    /// A coroutine, so it only runs when started with `StartCoroutine`. `ToggleTempSaveBool` is
    /// sent true now and false after one second. Exceptions inside the try block are swallowed, so
    /// the false toggle is still sent even if the re-enable fails.
    /// </summary>
    public virtual IEnumerator EnableShip(GameObject ship, Vector3 Position)
    {
        GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", true);
        print(ship.name);
        try
        {
            // Activating first lets the `GetComponentsInChildren` calls below find the ship's
            // children, since inactive objects are skipped by default.
            ship.SetActive(true);
            // The ship leaves `ShipsInReserve` even when it has no `SpaceShip` component.
            ShipsInReserve.Remove(ship);
            // Only `SpaceShip` objects are unparented and have their scripts, colliders and
            // physics restored. Any other object becomes active but stays under its current parent
            // with its components unchanged.
            if ((bool)(SpaceShip)ship.GetComponent(typeof(SpaceShip)))
            {
                ship.transform.parent = null;
                Component[] AllScripts = ship.gameObject.GetComponentsInChildren(typeof(MonoBehaviour));
                int i = 0;
                Component[] array = AllScripts;
                for (int length = array.Length; i < length; i++)
                {
                    ((MonoBehaviour)array[i]).enabled = true;
                }
                Component[] AllColliders = ship.GetComponentsInChildren(typeof(Collider));
                int j = 0;
                Component[] array2 = AllColliders;
                for (int length2 = array2.Length; j < length2; j++)
                {
                    ((Collider)array2[j]).enabled = true;
                }
                ship.rigidbody.isKinematic = false;
                // `BroadcastMessage("Start")` reruns every `Start` method in the hierarchy so the
                // scripts reinitialise. The ship is moved to `Position` only after that call.
                ship.BroadcastMessage("Start");
                ship.transform.position = Position;
            }
        }
        catch (Exception)
        {
        }
        // Holds the `ToggleTempSaveBool` true state for one second before clearing it.
        yield return new WaitForSeconds(1f);
        GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", false);
    }

    /// <summary>
    /// Draws the text four times in `outColor`, offset by one pixel left, right, up and down, then
    /// once at the original spot in the style's own colour. The x offset steps -1, then +2, then -1
    /// back to zero, and y does the same. The style's text colour is changed for the outline passes
    /// and restored before the final draw. `Rect` is a struct, so the caller's rectangle is
    /// unchanged.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
    {
        GUIStyle gUIStyle = style;
        Color color = style.normal.textColor;
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2f;
        GUI.Label(position, text, style);
        position.x--;
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2f;
        GUI.Label(position, text, style);
        position.y--;
        style.normal.textColor = color;
        GUI.Label(position, text, style);
        style = gUIStyle;
    }

    /// <summary>
    /// Same outline pass, but the centre is drawn in `inColor`. The style's original text colour is
    /// never restored, so the shared `GUIStyle` keeps `inColor` after the call.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
    {
        GUIStyle gUIStyle = style;
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2f;
        GUI.Label(position, text, style);
        position.x--;
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2f;
        GUI.Label(position, text, style);
        position.y--;
        style.normal.textColor = inColor;
        GUI.Label(position, text, style);
        style = gUIStyle;
    }

    /// <summary>
    /// Truncates each term to int separately. For example, a hull with `BaseBuyCost` 1000 and a
    /// hitpoint factor of 0.75 gives 750. A module with cost 200 and structure factor 0.5 adds 100,
    /// for a total of 850.
    /// </summary>
    public virtual int GatherShipValue(GameObject Ship)
    {
        int totalValue = (int)(((FactoryInfo)Ship.GetComponent(typeof(FactoryInfo))).BaseBuyCost * ((ShipStats)Ship.GetComponent(typeof(ShipStats))).GetPercentHitpoints());
        // The true argument includes inactive children. The search also includes the ship's own
        // `FactoryInfo`, which is counted again only if the root also carries a `ModuleBase`.
        Component[] componentsInChildren = Ship.GetComponentsInChildren(typeof(FactoryInfo), true);
        Component[] array = componentsInChildren;
        int i = 0;
        for (int length = array.Length; i < length; i++)
        {
            if ((bool)(ModuleBase)((FactoryInfo)array[i]).GetComponent(typeof(ModuleBase)))
            {
                totalValue += (int)(((FactoryInfo)array[i]).BaseBuyCost * ((ModuleBase)((FactoryInfo)array[i]).GetComponent(typeof(ModuleBase))).GetStructurePerc());
            }
        }
        return totalValue;
    }
}
