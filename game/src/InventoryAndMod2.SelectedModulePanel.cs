/*
 * Draws a scrollable panel at the bottom of the screen listing the stats of the module held in
 * SelectedHPModule, using Unity's immediate-mode GUILayout, so it must run inside an OnGUI pass
 * and rebuilds the whole panel on every call. It reads the module's components one kind at a time
 * and adds a block of labels for each kind present. General ModuleBase data comes first. Then come
 * either per-side armor values or structure and armor rows with paid repair buttons, then
 * component-specific stats, then skill modifiers and texture-switch buttons. The fields
 * DisplaySelModRect and scrollViewVectorDSMD keep their changes between calls, and repairs take
 * money from the FleetInventory on the object named "PlayerFleet".
 */
using System;using Boo.Lang.Runtime;using UnityEngine;using UnityEngine.Rendering;using UnityScript.Lang;
public partial class InventoryAndMod2 : MonoBehaviour
{
    public virtual void DisplaySelectedModuleData()
    {
        // Modules with a ShipAI get a taller panel (300 instead of 200) because they add the
        // skill-modifier list at the end.
        if (SelectedHPModule.GetComponent(typeof(ShipAI))) DisplaySelModRect.height = 300f; else DisplaySelModRect.height = 200f;
        // Keeps the panel's bottom edge 30 pixels above the screen bottom whatever its height; for
        // example, with a 1080-pixel screen and height 300, y becomes 750.
        DisplaySelModRect.y = Screen.height - DisplaySelModRect.height - 30f;
        // Each Begin call here must be matched by its End call in reverse order at the end of the
        // method, or GUILayout raises layout errors.
        GUILayout.BeginArea(DisplaySelModRect, string.Empty, "AreaBox");
        // The scroll position is stored back into a field so the user's scrolling survives the
        // next GUI pass.
        scrollViewVectorDSMD = GUILayout.BeginScrollView(scrollViewVectorDSMD);
        GUILayout.BeginVertical();
        // Stays null when nothing is selected or the module has no ModuleBase; the texture block
        // near the end tests it for that reason.
        ModuleBase moduleBase = default;
        if (SelectedHPModule) {
            moduleBase = (ModuleBase)SelectedHPModule.GetComponent(typeof(ModuleBase));
            if (moduleBase) GUILayout.Label(moduleBase.ModuleName, "Label3");
            string turretType;
            if (moduleBase)
            {
                // Non-turret modules show their TypeString directly, while gun and ray turrets get
                // a label made from the weapon kind and the mount kind.
                if ((moduleBase.ModuleType != ModuleTyp.GunTurret) && (moduleBase.ModuleType != ModuleTyp.RayTurret)) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Type_, ": "), moduleBase.TypeString), "Label3"); else
                {
                    turretType = Turret_;
                    // The mount label starts as Turret_ and is replaced by Fixed_ when the module
                    // is flagged FixedExternal.
                    if (((ModuleBase)moduleBase.GetComponent(typeof(ModuleBase))).FixedExternal) turretType = Fixed_;
                    if (SelectedHPModule.GetComponent(typeof(RayTurret))) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(TypeLaser_, " - "), turretType), "Label3");
                    if (SelectedHPModule.GetComponent(typeof(GunTurret)))
                    {
                        // Only CannonT, Missile and Torpedo produce a label; any other TurretType
                        // shows no type line.
                        var gTType = ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).TurretType;
                        if (gTType == GTType.CannonT) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(TypeCannon_, " - "), turretType), "Label3");
                        if (gTType == GTType.Missile) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(TypeMissile_, " - "), turretType), "Label3");
                        if (gTType == GTType.Torpedo) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(TypeTorpedo_, " - "), turretType), "Label3");
                    }
                }
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Location_, ": "), moduleBase.ModuleLocation), string.Empty), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Size_, ": "), moduleBase.SizeString), "Label3");
                // Energy is shown as a magnitude, so -5 and 5 both display 5, and a value of zero
                // hides the line entirely.
                if (moduleBase.EnergyPerInterval != 0) if (moduleBase.EnergyPerInterval < 0) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Energy_, ": "), moduleBase.EnergyPerInterval * -1), "Label3"); else GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Energy_, ": "), moduleBase.EnergyPerInterval), "Label3");
                // The EnergyPlant component is found by its type name, and its Capacator value is
                // read through the Boo runtime's property lookup rather than a typed field.
                if (moduleBase.GetComponent("EnergyPlant")) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Capacitors_, ": "), UnityRuntimeServices.GetProperty(moduleBase.GetComponent("EnergyPlant"), "Capacator")), "Label3");
                // A power-up time of zero is not shown.
                if (moduleBase.PowerUpTime != 0) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Poweruptime_, ": "), moduleBase.PowerUpTime), "Label3");
            }
            int i;
            // Modules with an Armor component show per-location armor, while the else branch shows
            // structure and armor totals with repair buttons; a module gets only one of the two.
            if (SelectedHPModule.GetComponent(typeof(Armor)))
            {
                i = 0;
                // The same index i reads ArmorLocation and MaxArmor, so both must have at least as
                // many entries as cen.
                while (i < ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).cen.Length) {
                    GUILayout.BeginHorizontal();
                    GUILayout.Label(RuntimeServices.op_Addition(ArmorLocation[i], string.Empty), "Label3");
                    // The tooltip tells the player the current value already includes skills, crew
                    // and ship AI bonuses.
                    GUILayout.Label(new GUIContent(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((Armor)SelectedHPModule.GetComponent(typeof(Armor))).cen[i], "/"), ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).MaxArmor[i]), string.Empty), "Calculated Armor Based on skills, crew and Ship A.I."), "Moduletext");
                    GUILayout.EndHorizontal();
                    i++;
                }
                GUILayout.Label(RuntimeServices.op_Addition(Resistances_, string.Empty), "Label3");
                GUILayout.BeginVertical();
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Kinetic_, "    : "), ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).KineticResistance), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Explosive_, " : "), ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).ExplosiveResistance), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Energy_, "    : "), ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).EnergyResistance), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Corrosive_, " : "), ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).CorrosiveResistance), "Label3");
                GUILayout.EndVertical();
            }
            else if (moduleBase)
            {
                GUILayout.BeginHorizontal();
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Structure_, ": "), moduleBase.Structure), "/"), moduleBase.MaxStructure), "Label3");
                // Because of the && the repair button is only drawn while Structure is below
                // MaxStructure. The else binds to the inner if, so a click with less than 10 money
                // plays the failure sound, and with 10 or more it adds 10 structure and deducts 10
                // money.
                if ((moduleBase.Structure < moduleBase.MaxStructure) && GUILayout.Button(RuntimeServices.op_Addition(Repair_, " 10"), "Button1")) if (((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money >= 10) {
                    moduleBase.ChangeStructure(10);
                    ((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = ((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money - 10;
                    // Tells this object and its components that 10 was spent; DontRequireReceiver
                    // keeps it silent when no component handles ChangeMoney.
                    transform.SendMessage("ChangeMoney", 10, SendMessageOptions.DontRequireReceiver);
                } else GameObject.Find("FailureClickSound").SendMessage("PlayAudio");
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Armor_, ": "), moduleBase.Armor), "/"), moduleBase.MaxArmor), "Label3");
                // Same rules as the structure repair above: the button appears only below
                // MaxArmor, and each click costs 10 money for 10 armor.
                if ((moduleBase.Armor < moduleBase.MaxArmor) && GUILayout.Button(RuntimeServices.op_Addition(Repair_, " 10"), "Button1")) if (((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money >= 10) {
                    moduleBase.ChangeArmor(10);
                    ((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = ((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money - 10;
                    transform.SendMessage("ChangeMoney", 10, SendMessageOptions.DontRequireReceiver);
                } else GameObject.Find("FailureClickSound").SendMessage("PlayAudio");
                GUILayout.EndHorizontal();
            }
            // Bridge stats use the default label style rather than "Label3".
            if (SelectedHPModule.GetComponent(typeof(BridgeModule))) {
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Performance_, " : "), ((BridgeModule)SelectedHPModule.GetComponent(typeof(BridgeModule))).OperationMod));
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Maxcrew_, ": "), ((BridgeModule)SelectedHPModule.GetComponent(typeof(BridgeModule))).MaxCrewMod));
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Skeletoncrew_, ": "), ((BridgeModule)SelectedHPModule.GetComponent(typeof(BridgeModule))).SkeletonCrewMod));
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Damageresistance_, ": "), ((BridgeModule)SelectedHPModule.GetComponent(typeof(BridgeModule))).DamageResistance));
            }
            // The Structure component's bonus is shown under the Structure_ caption, the same
            // caption used by the structure/armor row above.
            if (SelectedHPModule.GetComponent(typeof(Structure))) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Structure_, " : "), ((Structure)SelectedHPModule.GetComponent(typeof(Structure))).StructureIncrease));
            if (SelectedHPModule.GetComponent(typeof(Repair))) {
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Repairamountpermineral_, " : "), ((Repair)SelectedHPModule.GetComponent(typeof(Repair))).RepairPerMineral), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RepairArmorRate_, " : "), ((Repair)SelectedHPModule.GetComponent(typeof(Repair))).ArmorRegenRateSec), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RepairstructureRate_, " : "), ((Repair)SelectedHPModule.GetComponent(typeof(Repair))).StructRegenRateSec), "Label3");
            }
            if (SelectedHPModule.GetComponent(typeof(DroneModule))) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Dronelimit_, ": "), ((DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule))).MaxDronesNumber), "Label3");
            if (SelectedHPModule.GetComponent(typeof(Cargo))) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(CargoSpace_, ": "), ((Cargo)SelectedHPModule.GetComponent(typeof(Cargo))).CargoSpace), "Label3");
            // The tooltip text Calculatedradarrange_ is attached to the radar strength label.
            if (SelectedHPModule.GetComponent(typeof(ModuleRadar))) GUILayout.Label(new GUIContent(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RadarStrength_, ": "), ((ModuleRadar)SelectedHPModule.GetComponent(typeof(ModuleRadar))).RadarStrength), Calculatedradarrange_), "Label3");
            if (SelectedHPModule.GetComponent(typeof(Engine))) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(EnginePower_, ": "), ((Engine)SelectedHPModule.GetComponent(typeof(Engine))).Thrust), "Label3");
            if (SelectedHPModule.GetComponent(typeof(RayTurret)))
            {
                // Ray turrets show their fire time and cooldown in seconds, followed by the damage
                // range as low/high.
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Firetime_, " : "), ((RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret))).FireTime), " sec"), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Cooldowntime_, ": "), ((RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret))).CoolDown), " sec"), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(DmgLowHigh_, " : "), ((RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret))).lowDamage), "/"), ((RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret))).highDamage), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Rotatespeed_, " : "), ((RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret))).BaseRotateSpeed), "Label3");
                // Both rotation lines share the Rotatespeed_ caption; the first is the base rotate
                // speed and the second the cannon rotate speed.
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Rotatespeed_, " : "), ((RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret))).CannonRotateSpeed), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Range_, " : "), ((RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret))).AttackRange), "Label3");
            }
            if (SelectedHPModule.GetComponent(typeof(GunTurret)))
            {
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Reloadtime_, " : "), ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).reloadTime), "Label3");
                // The burst count appears only when BurstNumber is above zero.
                if (((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).BurstNumber > 0) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Burst_, " : "), ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).BurstNumber), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(DmgLowHigh_, " : "), ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).lowDamage), "/"), ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).highDamage), "Label3");
                // Missile and torpedo turrets are recognised by their enum name text; for them,
                // the number of Firepoints is shown as the missile count.
                if (((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).TurretType.ToString().Contains("Missile") || ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).TurretType.ToString().Contains("Torpedo")) GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Missiles_, " : "), ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).Firepoints.Length), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Rotatespeed_, " : "), ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).BaseRotateSpeed), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Rotatespeed_, " : "), ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).CannonRotateSpeed), "Label3");
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Range_, " : "), ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).AttackRange), "Label3");
            }
            if (SelectedHPModule.GetComponent(typeof(ShipAI))) {
                var shipAI = (ShipAI)SelectedHPModule.GetComponent(typeof(ShipAI));
                GUILayout.Label(RuntimeServices.op_Addition(SKILLSMODIFIER_, string.Empty), "Label3");
                // Starts at index 2, so the first two SkillArray entries are never listed;
                // SkillValues is read with the same index and must be at least as long as
                // SkillArray.
                i = 2;
                while (i < ShipAI.SkillArray.Length) {
                    GUILayout.BeginHorizontal();
                    GUILayout.Label(ShipAI.SkillArray[i]);
                    GUILayout.Label(RuntimeServices.op_Addition("+", shipAI.SkillValues[i]));
                    GUILayout.EndHorizontal();
                    i++;
                }
            }
        }
        // Only modules at location 0 offer texture cycling; moduleBase is checked first, since it
        // stays unset when no module is selected.
        if (moduleBase && UnityBuiltins.parseInt((int)moduleBase.ModuleLocation) == 0) {
            GUILayout.Label(Moduletexture_);
            GUILayout.BeginHorizontal();
            // Broadcasts to the module and all its children; true goes with the "<" button and
            // false with ">", and DontRequireReceiver ignores objects without a SwitchCustomBool
            // handler.
            if (GUILayout.Button("<", "ModButton2")) SelectedHPModule.BroadcastMessage("SwitchCustomBool", true, SendMessageOptions.DontRequireReceiver);
            if (GUILayout.Button(">", "ModButton2")) SelectedHPModule.BroadcastMessage("SwitchCustomBool", false, SendMessageOptions.DontRequireReceiver);
            GUILayout.EndHorizontal();
        }
        // Closes the vertical group, scroll view and area in the reverse of the order they were
        // opened.
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }
}
