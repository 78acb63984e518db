/*
 * Draws the module-details panel and the ship-skin picker for the fitting screen with Unity's
 * immediate-mode GUILayout, so both methods only work when called during GUI events such as OnGUI.
 * DisplayModuleData reads the module held in moduleShow and checks it against the hardpoint in
 * HPSelected to decide whether it fits. It then lists the stats carried by that module's
 * components and offers repair buttons that spend fleet money. Its weapon rows depend on the
 * shared ShowRay/ShowGun flags and on properties read by name from ModuleScript. DisplayColorBox
 * steps the SelectedShip's material index up or down and broadcasts it to the ship's mesh and
 * exterior modules.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class InventoryAndMod2 : MonoBehaviour
{
    /// <summary>
    /// Lays out a box at the bottom of the screen describing moduleShow, re-evaluated every GUI
    /// pass. Every Begin call here must be matched by an End call on every path, or GUILayout
    /// reports mismatched groups; that is why both branches of the moduleShow check below close the
    /// vertical group, the scroll view and the area.
    /// </summary>
    public virtual void DisplayModuleData()
    {
      // Nothing is drawn unless the shown object carries a ModuleBase, because every later line
      // reads moduleBase.
      if (moduleShow == null || this.moduleShow.GetComponent(typeof (ModuleBase)) == null)
        return;
      // Modules with a ShipAI get a taller box because they add one skill-modifier row per skill
      // at the end.
      if (this.moduleShow.GetComponent(typeof (ShipAI)) != null)
        this.DisplayModuleDataRect.height = 300f;
      else
        this.DisplayModuleDataRect.height = 200f;
      // Anchors the box 30 pixels above the bottom edge; for example, a 1080-pixel screen with a
      // 300-high ShipAI box gives y = 1080 - 300 - 30 = 750.
      this.DisplayModuleDataRect.y = Screen.height - this.DisplayModuleDataRect.height - 30f;
      GUILayout.BeginArea(this.DisplayModuleDataRect, string.Empty, "AreaBox");
      ModuleBase moduleBase = (ModuleBase) this.moduleShow.GetComponent(typeof (ModuleBase));
      // fits records whether the shown module fits the selected hardpoint. It stays false when no
      // hardpoint is selected.
      bool fits = false;
      if (HPSelected != null)
      {
        string name = this.HPSelected.name;
        // Names of 11 or more characters are cut to their first 11, so a hardpoint named
        // "ExtModPlace (3)" becomes "ExtModPlace" and matches the exact-name tests below, while
        // "ExtModPlace" itself (11 characters) is unchanged.
        if (name.Length > 10)
          name = name.Substring(0, 11);
        // Armor modules rename the slot to "Armor", so none of the later name tests can match them
        // and only the size test decides.
        if (moduleBase.ModuleLocation == ModuleLoc.Armor && moduleBase.ModuleLocation == ModuleLoc.Armor)
        {
          name = "Armor";
          // The hardpoint size must be at least the module size: a size-2 hardpoint with a size-3
          // module gives false, and equal sizes give true.
          fits = this.HPSelectedSizeValue < (int) moduleBase.Size ? false : true;
        }
        // The tests run in order and each can overwrite fits, so the last matching test decides
        // the result.
        if (name.Contains("Bridge") && moduleBase.ModuleType == ModuleTyp.Bridge)
          fits = true;
        if (name.Contains("Ship AI") && moduleBase.ModuleType == ModuleTyp.AI)
          fits = true;
        if (name == "IntModPlace")
          fits = this.HPSelectedSizeValue >= (int) moduleBase.Size && moduleBase.ModuleLocation == ModuleLoc.Interior ? true : false;
        // Exterior slots also need the hardpoint type to equal the module's FixedExternal value. A
        // mismatch in any of the three tests leaves fits false.
        if (name == "ExtModPlace")
          fits = this.HPSelectedSizeValue < (int) moduleBase.Size || this.HPSelectedType != ((ModuleBase) this.moduleShow.GetComponent(typeof (ModuleBase))).FixedExternal || moduleBase.ModuleLocation != ModuleLoc.Exterior ? false : true;
        // The module type is turned into its string and compared with "Ceres", and the untruncated
        // hardpoint name must also be "Ceres". Because of short-circuiting, the button is only
        // laid out when every earlier test passes.
        if (fits && Boo.Lang.Runtime.RuntimeServices.op_Addition(moduleBase.ModuleType, string.Empty) == "Ceres" && this.HPSelected.name == "Ceres" && GUILayout.Button("Install Ceres"))
        {
          // PlaceModule runs as a coroutine over later frames. moduleShow is cleared at once,
          // which sends this same pass into the early-close branch below.
          this.StartCoroutine_Auto(this.PlaceModule(this.HPSelected, this.moduleShow.transform));
          this.moduleShow = null;
        }
      }
      this.scrollViewVectorDMD = GUILayout.BeginScrollView(this.scrollViewVectorDMD);
      GUILayout.BeginVertical();
      // Reached when the Ceres install just cleared moduleShow; moduleBase still refers to the
      // module, but nothing more is drawn.
      if (moduleShow == null)
      {
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
      }
      else
      {
        GUILayout.Label(moduleBase.ModuleName, "Label3");
        // Non-turret modules show their TypeString. Turrets instead show the weapon kind followed
        // by "Turret_" or, for fixed mounts, "Fixed_".
        if (moduleBase.ModuleType != ModuleTyp.GunTurret && moduleBase.ModuleType != ModuleTyp.RayTurret)
        {
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Type_, ": "), (object) ((ModuleBase) this.moduleShow.GetComponent(typeof (ModuleBase))).TypeString), "Label3");
        }
        else
        {
          string message = this.Turret_;
          if (((ModuleBase) moduleBase.GetComponent(typeof (ModuleBase))).FixedExternal)
            message = this.Fixed_;
          if (moduleBase.GetComponent(typeof(RayTurret)) != null)
            GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.TypeLaser_, (object) " - "), (object) message), "Label3");
          // Only the Cannon, Missile and Torpedo turret types get a row; any other GTType value
          // adds no type line.
          if (this.moduleShow.GetComponent(typeof(GunTurret)) != null)
          {
            GTType turretType = ((GunTurret) this.moduleShow.GetComponent(typeof (GunTurret))).TurretType;
            if (turretType == GTType.CannonT)
              GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.TypeCannon_, (object) " - "), (object) message), "Label3");
            if (turretType == GTType.Missile)
              GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.TypeMissile_, (object) " - "), (object) message), "Label3");
            if (turretType == GTType.Torpedo)
              GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.TypeTorpedo_, (object) " - "), (object) message), "Label3");
          }
        }
        GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Location_, (object) ": "), moduleBase.ModuleLocation), "Label3");
        GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Size_, (object) ": "), (object) moduleBase.SizeString), "Label3");
        if (this.moduleShow.GetComponent(typeof(Armor)) != null)
        {
          // Draws one row per armor section, such as "40/50". ArmorLocation and MaxArmor are
          // indexed in step with cen, so they need at least as many entries as cen.
          int index = 0;
          while (index < Extensions.get_length(((Armor)moduleShow.GetComponent(typeof(Armor))).cen))
          {
            GUILayout.BeginHorizontal();
            // The section name gets a fixed 60-pixel width so the value column lines up across
            // rows.
            UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[3]
            {
              Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", this.ArmorLocation[index],  string.Empty),
              "Label3",
              GUILayout.Width(60f)
            }, typeof (MonoBehaviour));
            GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(((Armor)this.moduleShow.GetComponent(typeof(Armor))).cen[index], "/"), ((Armor)this.moduleShow.GetComponent(typeof(Armor))).MaxArmor[index]), string.Empty), "Label3");
            GUILayout.EndHorizontal();
            ++index;
          }
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Resistances_, string.Empty), "Label3");
          GUILayout.BeginVertical();
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Kinetic_, "    : "), ((Armor)moduleShow.GetComponent(typeof(Armor))).KineticResistance), "Label3");
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Explosive_, " : "), ((Armor)moduleShow.GetComponent(typeof(Armor))).ExplosiveResistance), "Label3");
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Energy_, "    : "), ((Armor)moduleShow.GetComponent(typeof(Armor))).EnergyResistance), "Label3");
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Corrosive_, " : "), ((Armor)moduleShow.GetComponent(typeof(Armor))).CorrosiveResistance), "Label3");
          GUILayout.EndVertical();
        }
        else
        {
          // Modules without Armor get structure and armor rows, each with a "Repair 10" button.
          GUILayout.BeginHorizontal();
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Structure_, (object) ": "), moduleBase.Structure), (object) "/"), moduleBase.MaxStructure), "Label3");
          // The repair button is only laid out while structure is below its maximum, because &&
          // stops before GUILayout.Button otherwise.
          if (moduleBase.Structure < (double) moduleBase.MaxStructure && GUILayout.Button(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Repair_, " 10"), "Button1"))
          {
            // Needs scene objects named "PlayerFleet" (with a FleetInventory) and
            // "FailureClickSound". Each click costs 10: money 25 becomes 15 and structure rises by
            // 10, while money 9 only plays the failure sound and changes nothing.
            if (((FleetInventory) UnityEngine.GameObject.Find("PlayerFleet").GetComponent(typeof (FleetInventory))).Money >= 10)
            {
              moduleBase.ChangeStructure(10);
              ((FleetInventory) UnityEngine.GameObject.Find("PlayerFleet").GetComponent(typeof (FleetInventory))).Money = ((FleetInventory) UnityEngine.GameObject.Find("PlayerFleet").GetComponent(typeof (FleetInventory))).Money - 10;
              // DontRequireReceiver means nothing fails if no component on this object handles
              // ChangeMoney.
              this.transform.SendMessage("ChangeMoney", 10, SendMessageOptions.DontRequireReceiver);
            }
            else
              UnityEngine.GameObject.Find("FailureClickSound").SendMessage("PlayAudio");
          }
          GUILayout.EndHorizontal();
          GUILayout.BeginHorizontal();
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Armor_, (object) ": "), moduleBase.Armor), (object) "/"), moduleBase.MaxArmor), "Label3");
          // Same pricing and failure handling as the structure repair, applied to armor through
          // ChangeArmor.
          if (moduleBase.Armor < (double) moduleBase.MaxArmor && GUILayout.Button(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Repair_, " 10"), "Button1"))
          {
            if (((FleetInventory) UnityEngine.GameObject.Find("PlayerFleet").GetComponent(typeof (FleetInventory))).Money >= 10)
            {
              moduleBase.ChangeArmor(10);
              ((FleetInventory) UnityEngine.GameObject.Find("PlayerFleet").GetComponent(typeof (FleetInventory))).Money = ((FleetInventory) UnityEngine.GameObject.Find("PlayerFleet").GetComponent(typeof (FleetInventory))).Money - 10;
              this.transform.SendMessage("ChangeMoney", 10, SendMessageOptions.DontRequireReceiver);
            }
            else
              UnityEngine.GameObject.Find("FailureClickSound").SendMessage("PlayAudio");
          }
          GUILayout.EndHorizontal();
        }
        // The energy value is shown only when nonzero and always as a magnitude, so -5 and 5 both
        // display as 5.
        if (moduleBase.EnergyPerInterval != 0)
        {
          if (moduleBase.EnergyPerInterval < 0)
            GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Energy_, (object) ": "), moduleBase.EnergyPerInterval * -1), "Label3");
          else
            GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Energy_, (object) ": "), moduleBase.EnergyPerInterval), "Label3");
        }
        // EnergyPlant is found by its type name and its Capacator property is read late-bound, by
        // name, at run time.
        if (moduleBase.GetComponent("EnergyPlant") != null)
          UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[2]
          {
            Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Capacitors_, (object) ": "), UnityRuntimeServices.GetProperty( moduleBase.GetComponent("EnergyPlant"), "Capacator")),
            "Label3"
          }, typeof (MonoBehaviour));
        // Power-up time is hidden when zero.
        if (moduleBase.PowerUpTime != 0)
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Poweruptime_, (object) ": "), moduleBase.PowerUpTime), "Label3");
        if (this.moduleShow.GetComponent(typeof(Cargo)) != null)
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.CargoSpace_, (object) ": "), ((Cargo)moduleShow.GetComponent(typeof(Cargo))).CargoSpace), "Label3");
        if (this.moduleShow.GetComponent(typeof(ModuleRadar)) != null)
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.RadarStrength_, (object) ": "), ((ModuleRadar)moduleShow.GetComponent(typeof(ModuleRadar))).RadarStrength), "Label3");
        if (this.moduleShow.GetComponent(typeof(Engine)) != null)
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.EnginePower_, (object) ": "), ((Engine)moduleShow.GetComponent(typeof(Engine))).Thrust), "Label3");
        if (this.moduleShow.GetComponent(typeof(BridgeModule)) != null)
        {
          // These bridge rows and the structure row below pass no style and so use the default
          // label style instead of "Label3".
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Performance_, (object) " : "), ((BridgeModule)moduleShow.GetComponent(typeof(BridgeModule))).OperationMod));
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Maxcrew_, (object) ": "), ((BridgeModule)moduleShow.GetComponent(typeof(BridgeModule))).MaxCrewMod));
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Skeletoncrew_, (object) ": "), ((BridgeModule)moduleShow.GetComponent(typeof(BridgeModule))).SkeletonCrewMod));
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Damageresistance_, (object) ": "), ((BridgeModule)moduleShow.GetComponent(typeof(BridgeModule))).DamageResistance));
        }
        if (this.moduleShow.GetComponent(typeof(Structure)) != null)
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Structure_, (object) " : "), ((Structure)moduleShow.GetComponent(typeof(Structure))).StructureIncrease));
        if (this.moduleShow.GetComponent(typeof(Repair)) != null)
        {
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Repairamountpermineral_, (object) " : "), ((Repair)moduleShow.GetComponent(typeof(Repair))).RepairPerMineral), "Label3");
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.RepairArmorRate_, (object) " : "), ((Repair)moduleShow.GetComponent(typeof(Repair))).ArmorRegenRateSec), "Label3");
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.RepairstructureRate_, (object) " : "), ((Repair)moduleShow.GetComponent(typeof(Repair))).StructRegenRateSec), "Label3");
        }
        if (this.ShowRay)
        {
          UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[2]
          {
            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Firetime_, " : "), UnityRuntimeServices.GetProperty(this.ModuleScript, "FireTime")),  " sec"),
            "Label3"
          }, typeof (MonoBehaviour));
          UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[2]
          {
            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Cooldowntime_, ": "), UnityRuntimeServices.GetProperty(this.ModuleScript, "CoolDown")),  " sec"),
            "Label3"
          }, typeof (MonoBehaviour));
          UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[2]
          {
            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Fireenergycost_, " : "), UnityRuntimeServices.GetProperty(this.ModuleScript, "EnergyCostFirePerSec")),
            "Label3"
          }, typeof (MonoBehaviour));
          this.ShowGun = false;
        }
        // Clearing ShowRay here keeps the two flags exclusive when only the gun flag was set.
        if (this.ShowGun)
        {
          UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[2]
          {
            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Reloadtime_, " : "), UnityRuntimeServices.GetProperty(this.ModuleScript, "reloadTime")),
            "Label3"
          }, typeof (MonoBehaviour));
          // BurstNumber is compared with 0 at run time, and the burst row appears only for
          // positive values.
          if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(this.ModuleScript, "BurstNumber"), 0)))
            UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[2]
            {
              Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Burst_, " : "), UnityRuntimeServices.GetProperty(this.ModuleScript, "BurstNumber")),
              "Label3"
            }, typeof (MonoBehaviour));
          this.ShowRay = false;
        }
        // Rows shared by both weapon kinds: damage as "low/high", rotation speeds, range, and a
        // missile count for launchers.
        if (this.ShowGun || this.ShowRay)
        {
          UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[2]
          {
            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  Boo.Lang.Runtime.RuntimeServices.op_Addition(this.DmgLowHigh_, " : "), UnityRuntimeServices.GetProperty(this.ModuleScript, "lowDamage")),  "/"), UnityRuntimeServices.GetProperty(this.ModuleScript, "highDamage")),
            "Label3"
          }, typeof (MonoBehaviour));
          // TurretType is converted to its string and matched by substring; the missile count
          // shown is the length of Firepoints.
          if (this.ShowGun && (UnityRuntimeServices.GetProperty(this.ModuleScript, "TurretType").ToString().Contains("Missile") || UnityRuntimeServices.GetProperty(this.ModuleScript, "TurretType").ToString().Contains("Torpedo")))
            UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[2]
            {
              Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Missiles_, " : "), UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.ModuleScript, "Firepoints"), "length")),
              "Label3"
            }, typeof (MonoBehaviour));
          // Both rotation rows use the Rotatespeed_ label: the first shows BaseRotateSpeed and the
          // second CannonRotateSpeed.
          UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[2]
          {
            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Rotatespeed_, " : "), UnityRuntimeServices.GetProperty(this.ModuleScript, "BaseRotateSpeed")),
            "Label3"
          }, typeof (MonoBehaviour));
          UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[2]
          {
            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Rotatespeed_, " : "), UnityRuntimeServices.GetProperty(this.ModuleScript, "CannonRotateSpeed")),
            "Label3"
          }, typeof (MonoBehaviour));
          UnityRuntimeServices.Invoke(typeof (GUILayout), "Label", new object[2]
          {
            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Range_, " : "), UnityRuntimeServices.GetProperty(this.ModuleScript, "AttackRange")),
            "Label3"
          }, typeof (MonoBehaviour));
        }
        if (this.moduleShow.GetComponent(typeof(ShipAI)) != null)
        {
          ShipAI shipAi = (ShipAI) this.moduleShow.GetComponent(typeof (ShipAI));
          GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.SKILLSMODIFIER_, string.Empty), "Label3");
          // Skips the first two and the last entry of the static SkillArray; with 10 entries,
          // indexes 2 through 8 give 7 rows. SkillValues on the instance is read with the same
          // index, so it needs at least as many entries.
          int index = 2;
          while (index < Extensions.get_length(ShipAI.SkillArray) - 1)
          {
            GUILayout.BeginHorizontal();
            GUILayout.Label(ShipAI.SkillArray[index]);
            GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", shipAi.SkillValues[index]));
            GUILayout.EndHorizontal();
            ++index;
          }
        }
        // Closes the groups in reverse order of opening: vertical, then scroll view, then area.
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
      }
    }

    /// <summary>
    /// Draws two rows of "&lt;" and "&gt;" buttons inside ColorChangeBox. SelectedShip needs
    /// children named "Mesh" and "ExteriorModules". Each click first reads the current index from
    /// the first SwitchMaterial found under Mesh, so AllSkins always follows the mesh's material
    /// rather than counting on its own. No bound is applied here: an index of 0 with "&lt;" sends
    /// -1.
    /// </summary>
    public virtual void DisplayColorBox()
    {
      GUILayout.BeginArea(this.ColorChangeBox);
      GUILayout.Label(this.Switchallskins_);
      GUILayout.BeginHorizontal();
      if (GUILayout.Button("<", "ModButton2"))
      {
        this.AllSkins = ((SwitchMaterial)this.SelectedShip.transform.Find("Mesh").GetComponentInChildren(typeof (SwitchMaterial))).SelectedMaterial;
        --this.AllSkins;
        // BroadcastMessage calls SetCustomMaterial on every component of the object and its
        // descendants. The top row sends the new index to the exterior modules and the mesh, so
        // the whole ship changes together.
        this.SelectedShip.transform.Find("ExteriorModules").BroadcastMessage("SetCustomMaterial", AllSkins, SendMessageOptions.DontRequireReceiver);
        this.SelectedShip.transform.Find("Mesh").BroadcastMessage("SetCustomMaterial", AllSkins, SendMessageOptions.DontRequireReceiver);
      }
      if (GUILayout.Button(">", "ModButton2"))
      {
        this.AllSkins = ((SwitchMaterial)this.SelectedShip.transform.Find("Mesh").GetComponentInChildren(typeof (SwitchMaterial))).SelectedMaterial;
        ++this.AllSkins;
        this.SelectedShip.transform.Find("ExteriorModules").BroadcastMessage("SetCustomMaterial", AllSkins, SendMessageOptions.DontRequireReceiver);
        this.SelectedShip.transform.Find("Mesh").BroadcastMessage("SetCustomMaterial", AllSkins, SendMessageOptions.DontRequireReceiver);
      }
      GUILayout.EndHorizontal();
      GUILayout.Label(this.Shiptexture_);
      GUILayout.BeginHorizontal();
      // The second row sends the index only to Mesh, leaving exterior modules on their current
      // material.
      if (GUILayout.Button("<", "ModButton2"))
      {
        this.AllSkins = ((SwitchMaterial)this.SelectedShip.transform.Find("Mesh").GetComponentInChildren(typeof (SwitchMaterial))).SelectedMaterial;
        --this.AllSkins;
        this.SelectedShip.transform.Find("Mesh").BroadcastMessage("SetCustomMaterial", AllSkins, SendMessageOptions.DontRequireReceiver);
      }
      if (GUILayout.Button(">", "ModButton2"))
      {
        this.AllSkins = ((SwitchMaterial)this.SelectedShip.transform.Find("Mesh").GetComponentInChildren(typeof (SwitchMaterial))).SelectedMaterial;
        ++this.AllSkins;
        this.SelectedShip.transform.Find("Mesh").BroadcastMessage("SetCustomMaterial", AllSkins, SendMessageOptions.DontRequireReceiver);
      }
      GUILayout.EndHorizontal();
      GUILayout.EndArea();
    }
}
