public partial class InventoryAndMod2 : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Draws the fleet panel: a credits label showing the FleetInventory money on PlayerFleet, then
    /// one button per child of the "PlayerModules" object. Clicking a button passes that child to
    /// SelectModule, which makes it the module shown in detail.
    /// </summary>
    public virtual void ShowFleetInventory ()
    {
        // The area is opened before the lookup, so the early return below must close it with
        // EndArea. Otherwise GUILayout's Begin/End calls would be unbalanced for this GUI pass.
        UnityEngine.GUILayout.BeginArea(this.ShowFleetRect, "", (UnityEngine.GUIStyle) "AreaBox");
        // Without a "PlayerModules" object nothing is listed and the area stays empty.
        // GameObject.Find is then called again on the next line to get the same object.
        if (!(bool)UnityEngine.GameObject.Find("PlayerModules"))
        {
            UnityEngine.GUILayout.EndArea();
            return;
        }
        UnityEngine.Transform modulesRoot = UnityEngine.GameObject.Find("PlayerModules").transform;
        // Copies the root's direct children into a list so the loop below can index them by
        // position. Only direct children are collected, not deeper descendants.
        UnityScript.Lang.Array list = new UnityScript.Lang.Array();
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(modulesRoot);
        while (enumerator.MoveNext())
        {
            list.push((UnityEngine.Transform)enumerator.Current);
        }
        UnityEngine.GUILayout.BeginVertical(new UnityEngine.GUILayoutOption[0]);
        // The money value is appended to the localized Credits_ text, for example "Credits: 1500",
        // and the label is held to MineralSize wide.
        UnityEngine.GUILayout.Label((object)this.Credits_ + ": " + ((FleetInventory)PlayerFleet.GetComponent(typeof(FleetInventory))).Money, new UnityEngine.GUILayoutOption[1]
        {
            UnityEngine.GUILayout.Width(MineralSize)
        });
        UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
        UnityEngine.GUILayout.EndHorizontal();
        for (int index = 0; index < list.length; ++index)
        {
            // Unity's bool conversion is false for null or destroyed objects, so entries that no
            // longer exist get no button.
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(list[index]))
            {
                UnityEngine.Transform module = (UnityEngine.Transform)list[index];
                UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
                // The button caption is the ModuleBase.ModuleName of the child, so each listed
                // child is expected to carry a ModuleBase component.
                if (UnityEngine.GUILayout.Button(((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleName, new UnityEngine.GUILayoutOption[0]))
                    this.SelectModule(module);
                UnityEngine.GUILayout.EndHorizontal();
            }
        }
        UnityEngine.GUILayout.EndVertical();
        UnityEngine.GUILayout.EndArea();
    }
    /// <summary>
    /// Draws the scrollable module inventory. It collects the children of "PlayerModules" the same
    /// way ShowFleetInventory does, filters them with the category flags, and hands each module
    /// that passes to ShowModuleData.
    /// </summary>
    public virtual void PlayerModules ()
    {
        UnityEngine.GUILayout.BeginArea(this.PlayerModulesRect, "", (UnityEngine.GUIStyle) "AreaBox");
        if (!(bool)UnityEngine.GameObject.Find("PlayerModules"))
        {
            UnityEngine.GUILayout.EndArea();
            return;
        }
        // The list is rebuilt on every GUI pass, so modules added to or removed from the root show
        // up on the next repaint.
        UnityEngine.Transform modulesRoot = UnityEngine.GameObject.Find("PlayerModules").transform;
        UnityScript.Lang.Array list = new UnityScript.Lang.Array();
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(modulesRoot);
        while (enumerator.MoveNext())
        {
            list.push((UnityEngine.Transform)enumerator.Current);
        }
        // The scroll offset is kept in a field between passes. ShowModuleData also reads it to
        // turn image rects into screen positions, so both methods depend on this value staying
        // current.
        this.scrollViewVectorPlayerMod = UnityEngine.GUILayout.BeginScrollView(this.scrollViewVectorPlayerMod, new UnityEngine.GUILayoutOption[0]);
        UnityEngine.GUILayout.BeginVertical(new UnityEngine.GUILayoutOption[0]);
        for (int index = 0; index < list.length; ++index)
        {
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(list[index]))
            {
                UnityEngine.Transform module = (UnityEngine.Transform)list[index];
                UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
                // Checked first: if any category flag in this test is set, only the first matching
                // branch of the else-if chain below runs, in the order Defence, Offensive,
                // StructArmor, Bridge, Power, Drones, Propulsion, Cargo, Sensors. If none is set,
                // the External/Internal test follows, and ShowAllPlayerInventory is used last.
                if (((this.ShowPropulsion || this.ShowBridge || this.ShowPower) || this.ShowDrones) || this.ShowThrusters || (this.ShowCargo || this.ShowStructArmor) || (this.ShowSensors || this.ShowDefence))
                {
                    // Point-defence view: a module qualifies if it has a GunTurret or RayTurret
                    // with PointDefence true. It must also sit at the HPInterior location.
                    if (this.ShowDefence)
                    {
                        bool ShowModule = false;
                        if ((bool)module.GetComponent("GunTurret") && ((GunTurret)module.GetComponent("GunTurret")).PointDefence)
                            ShowModule = true;
                        if ((bool)module.GetComponent("RayTurret") && ((RayTurret)module.GetComponent("RayTurret")).PointDefence)
                            ShowModule = true;
                        if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == this.HPInterior && ShowModule)
                            this.ShowModuleData(module);
                    }
                    else if (this.ShowOffensive)
                    {
                        // Offensive view is the reverse of the defence test: a turret qualifies
                        // only when PointDefence is false, and it must still match HPInterior.
                        bool ShowModule = false;
                        if ((bool)module.GetComponent("GunTurret") && !((GunTurret)module.GetComponent("GunTurret")).PointDefence)
                            ShowModule = true;
                        if ((bool)module.GetComponent("RayTurret") && !((RayTurret)module.GetComponent("RayTurret")).PointDefence)
                            ShowModule = true;
                        if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == this.HPInterior && ShowModule)
                            this.ShowModuleData(module);
                    }
                    else if (this.ShowStructArmor)
                    {
                        // A module whose type equals ModType is shown only at HPInterior. A
                        // Structure module at the fixed Interior location is shown whatever
                        // HPInterior holds. So with ModType set to Armor, interior structure
                        // modules appear next to the matching armor.
                        if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleType == this.ModType)
                        {
                            if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == this.HPInterior)
                                this.ShowModuleData(module);
                        }
                        else if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleType == ModuleTyp.Structure && ((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == ModuleLoc.Interior)
                            this.ShowModuleData(module);
                    }
                    else if (this.ShowBridge)
                    {
                        // The bridge view accepts both Bridge and AI module types, each only at
                        // HPInterior.
                        if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleType == ModuleTyp.Bridge && ((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == this.HPInterior)
                            this.ShowModuleData(module);
                        else if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleType == ModuleTyp.AI && ((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == this.HPInterior)
                            this.ShowModuleData(module);
                    }
                    else if (this.ShowPower)
                    {
                        if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleType == ModuleTyp.EnergyPlant && ((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == this.HPInterior)
                            this.ShowModuleData(module);
                    }
                    else if (this.ShowDrones)
                    {
                        if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleType == ModuleTyp.Drone && ((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == this.HPInterior)
                            this.ShowModuleData(module);
                    }
                    else if (this.ShowPropulsion)
                    {
                        if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleType == ModuleTyp.Engine && ((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == this.HPInterior)
                            this.ShowModuleData(module);
                    }
                    else if (this.ShowCargo)
                    {
                        if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleType == ModuleTyp.Cargo && ((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == this.HPInterior)
                            this.ShowModuleData(module);
                    }
                    else if (this.ShowSensors && ((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleType == ModuleTyp.Radar && ((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == this.HPInterior)
                        this.ShowModuleData(module);
                }
                else if (this.ShowExternal || this.ShowInternal)
                {
                    // With only ShowExternal or ShowInternal set, the module type is ignored and
                    // only the location is compared with HPInterior.
                    if (((ModuleBase)module.GetComponent(typeof (ModuleBase))).ModuleLocation == this.HPInterior)
                        this.ShowModuleData(module);
                }
                else if (this.ShowAllPlayerInventory)
                    this.ShowModuleData(module);
                // A horizontal row is opened and closed for every live module, even when no branch
                // draws anything into it. A filtered-out module therefore leaves an empty row.
                UnityEngine.GUILayout.EndHorizontal();
            }
        }
        UnityEngine.GUILayout.EndVertical();
        UnityEngine.GUILayout.EndScrollView();
        UnityEngine.GUILayout.EndArea();
    }
    /// <summary>
    /// Draws one module card: its image, which also serves as a hover and drag target, then its
    /// name, size and base cost, and then stats that depend on which components the module carries.
    /// Ends with a separator line.
    /// </summary>
    public virtual void ShowModuleData (UnityEngine.Transform mod)
    {
        UnityEngine.GUILayout.BeginVertical(new UnityEngine.GUILayoutOption[0]);
        UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
        UnityEngine.GUILayout.FlexibleSpace();
        // Reads the image from the module's FactoryInfo. The next check replaces a missing or
        // destroyed texture with NoImageAvailable, so the label always gets a texture to draw.
        this.ModImage = ((FactoryInfo)mod.GetComponent(typeof (FactoryInfo))).image;
        if (!(bool)ModImage)
            this.ModImage = this.NoImageAvailable;
        UnityEngine.GUILayout.Label(this.ModImage, (UnityEngine.GUIStyle) "ModuleImg", new UnityEngine.GUILayoutOption[0]);
        // GetLastRect gives the image rect in the scroll view's local layout space. Adding the
        // area origin and subtracting the vertical scroll offset puts it in screen GUI space.
        // Example: with the area at y 100, the image at local y 400 and a scroll offset of 250,
        // the screen y is 250. Only the vertical offset is taken off.
        UnityEngine.Rect last = UnityEngine.GUILayoutUtility.GetLastRect();
        last.x += this.PlayerModulesRect.x;
        last.y += this.PlayerModulesRect.y - this.scrollViewVectorPlayerMod.y;
        // Input.mousePosition measures y from the bottom of the screen, while GUI rects measure it
        // from the top, hence Screen.height minus y. For a 1080-pixel-high screen, a mouse y of
        // 100 becomes a GUI y of 980.
        if (this.PlayerModulesRect.Contains(new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y)))
        {
            // While nothing is being dragged, hovering over the image records this module as the
            // drag candidate. In ModifyShip mode it also becomes the selected module.
            if (last.Contains(new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y)) && !this.DragingObject)
            {
                if (this.ModifyShip)
                    this.SelectModule(mod);
                // Once set, MouseWithinBox stops later cards in the same pass from clearing the
                // candidate with AddItemToDrag(null). None of these methods sets it back to false.
                this.MouseWithinBox = true;
                this.AddItemToDrag(mod.gameObject);
            }
            else if (!this.MouseWithinBox)
                this.AddItemToDrag(null);
        }
        UnityEngine.GUILayout.FlexibleSpace();
        UnityEngine.GUILayout.EndHorizontal();
        UnityEngine.GUILayout.Label(((ModuleBase)mod.GetComponent(typeof (ModuleBase))).ModuleName, (UnityEngine.GUIStyle) "ModuleName", new UnityEngine.GUILayoutOption[0]);
        UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
        // The size text comes from SizeString and the cost from FactoryInfo.BaseBuyCost. Both
        // labels share one row.
        UnityEngine.GUILayout.Label((object)this.Size_ + ":" + ((ModuleBase)mod.GetComponent(typeof (ModuleBase))).SizeString, (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
        UnityEngine.GUILayout.Label((object)this.Solaris_ + ":" + ((FactoryInfo)mod.GetComponent(typeof(FactoryInfo))).BaseBuyCost, (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
        UnityEngine.GUILayout.EndHorizontal();
        // Turret modules get range, energy, damage and turret-type rows. GunTurret is tested
        // before RayTurret, so a module with both is shown with gun stats only.
        if ((bool)mod.GetComponent("GunTurret"))
        {
            UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.Label((object)this.Range_ + ": " + ((GunTurret)mod.GetComponent(typeof(GunTurret))).AttackRange, (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);

            // An energy value of zero draws no energy label. A negative value is multiplied by -1
            // before display, so -5 and 5 both read "Energy: 5". The Label call is made through
            // UnityRuntimeServices.Invoke with the text and the "Moduletext" style name.
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(((ModuleBase)mod.GetComponent("ModuleBase")).EnergyPerInterval, 0))
            {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", ((ModuleBase)mod.GetComponent("ModuleBase")).EnergyPerInterval, 0)))
                    UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Label", new object[2]
         {
           Boo.Lang.Runtime.RuntimeServices. InvokeBinaryOperator("op_Addition",  this.Energy_ + ": ",  Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply",  ((ModuleBase)  mod.GetComponent("ModuleBase")).EnergyPerInterval,  -1)),
           "Moduletext"
         }, typeof (UnityEngine.MonoBehaviour));
                else
                    UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Label", new object[2]
         {
           Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  this.Energy_ + ": ",  Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply",  ((ModuleBase)  mod.GetComponent("ModuleBase")).EnergyPerInterval,  1)),
           "Moduletext"
         }, typeof (UnityEngine.MonoBehaviour));
            }
            UnityEngine.GUILayout.EndHorizontal();

            UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
            // Shows the damage spread as "low - high" from the turret's lowDamage and highDamage
            // fields, for example "DPS: 10 - 25".
            UnityEngine.GUILayout.Label((object)this.DPS_ + ": " + ((GunTurret)mod.GetComponent(typeof(GunTurret))).lowDamage + " - " + ((GunTurret)mod.GetComponent(typeof(GunTurret))).highDamage, (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
            // Only the CannonT, Missile and Torpedo types get a type label. Any other GTType value
            // leaves the type label out of the row.
            if (((GunTurret)mod.GetComponent(typeof (GunTurret))).TurretType == GTType.CannonT)
                UnityEngine.GUILayout.Label((object) this.TypeCannon_ + "", (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
            else if (((GunTurret)mod.GetComponent(typeof (GunTurret))).TurretType == GTType.Missile)
                UnityEngine.GUILayout.Label((object) this.TypeMissile_ + "", (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
            else if (((GunTurret)mod.GetComponent(typeof (GunTurret))).TurretType == GTType.Torpedo)
                UnityEngine.GUILayout.Label((object) this.TypeTorpedo_ + "", (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.EndHorizontal();
        }

        else if ((bool)mod.GetComponent("RayTurret"))
        {
            UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.Label((object)this.Range_ + ": " + ((RayTurret)mod.GetComponent(typeof(RayTurret))).AttackRange, (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
            // Same energy display as for gun turrets: nothing at zero, and the magnitude for
            // negative values.
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(((ModuleBase)mod.GetComponent("ModuleBase")).EnergyPerInterval, 0))
            {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", ((ModuleBase)mod.GetComponent("ModuleBase")).EnergyPerInterval, 0)))
                    UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Label", new object[2]
         {
           Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  this.Energy_ + ": ",  Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply",  ((ModuleBase) mod.GetComponent("ModuleBase")).EnergyPerInterval,  -1)),
           "Moduletext"
         }, typeof (UnityEngine.MonoBehaviour));
                else
                    UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Label", new object[2]
         {
           Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  this.Energy_ + ": ",  Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply",  ((ModuleBase) mod.GetComponent("ModuleBase")).EnergyPerInterval,  1)),
           "Moduletext"
         }, typeof (UnityEngine.MonoBehaviour));
            }
            UnityEngine.GUILayout.EndHorizontal();

            UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.Label((object)this.DPS_ + ": " + ((RayTurret)mod.GetComponent(typeof(RayTurret))).lowDamage + " - " + ((RayTurret)mod.GetComponent(typeof(RayTurret))).highDamage, (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);

            // Only Laser and Plasma have a type label. Other RayTyp values show damage without a
            // type.
            if (((RayTurret)mod.GetComponent(typeof (RayTurret))).RayType == RayTyp.Laser)
                UnityEngine.GUILayout.Label((object)this.TypeLaser_ + "", (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
            else if (((RayTurret)mod.GetComponent(typeof (RayTurret))).RayType == RayTyp.Plasma)
                UnityEngine.GUILayout.Label((object)this.TypePlasma_ + "", (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.EndHorizontal();
        }
        else
        {
            UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
            // For non-turret modules the energy label starts the single stats row, and the labels
            // below are added to it one after another.
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(((ModuleBase)mod.GetComponent("ModuleBase")).EnergyPerInterval, 0))
            {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", ((ModuleBase)mod.GetComponent("ModuleBase")).EnergyPerInterval, 0)))
                    UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Label", new object[2]
         {
           Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  this.Energy_ + ": ",  Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply",  ((ModuleBase)  mod.GetComponent("ModuleBase")).EnergyPerInterval,  -1)),
           "Moduletext"
         }, typeof (UnityEngine.MonoBehaviour));
                else
                    UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Label", new object[2]
         {
           Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  this.Energy_ + ": ",  Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply",  ((ModuleBase)  mod.GetComponent("ModuleBase")).EnergyPerInterval,  1)),
           "Moduletext"
         }, typeof (UnityEngine.MonoBehaviour));
            }

            // EnergyPlant takes precedence over Cargo. A module with both components shows only
            // its capacitor value, through the same dynamic Label invoke as the energy text.
            if ((bool)mod.GetComponent("EnergyPlant"))
                UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Label", new object[2]
       {
         Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",  this.Capacitors_ + ": ",  ((EnergyPlant) mod.GetComponent("EnergyPlant")).Capacator),
         "Moduletext"
       }, typeof (UnityEngine.MonoBehaviour));
            else if ((bool) (Cargo)mod.GetComponent(typeof(Cargo)))
                UnityEngine.GUILayout.Label((object)this.Space_ + ": " + ((Cargo)mod.GetComponent(typeof(Cargo))).CargoSpace, (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);

            // The radar value is labelled with the Range_ text but shows RadarStrength.
            if ((bool) (ModuleRadar)mod.GetComponent(typeof(ModuleRadar)))
                UnityEngine.GUILayout.Label((object)this.Range_ + ": " + ((ModuleRadar)mod.GetComponent(typeof(ModuleRadar))).RadarStrength, (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);

            if ((bool) (Engine)mod.GetComponent(typeof(Engine)))
                UnityEngine.GUILayout.Label((object)this.Thrust_ + ": " + ((Engine)mod.GetComponent(typeof(Engine))).Thrust, (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
            if ((bool) (Armor)mod.GetComponent(typeof(Armor)))
            {
                int armorSum = 0;
                // Adds up every entry of MaxArmor before averaging.
                for (int index = 0; index < ((Armor)mod.GetComponent(typeof(Armor))).MaxArmor.Length; ++index)
                    armorSum += ((Armor)mod.GetComponent(typeof(Armor))).MaxArmor[index];
                // Integer division by a fixed 6, whatever the length of MaxArmor; the remainder is
                // dropped. Entries of 10, 20, 30, 40, 50 and 60 sum to 210 and show 35. Entries
                // summing to 100 show 16.
                int armorAverage = armorSum / 6;
                UnityEngine.GUILayout.Label((object)this.Armoraverage_ + ": " + armorAverage, (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
            }
            if ((bool) (DroneModule)mod.GetComponent(typeof(DroneModule)))
            {
                // Closes the current stats row and opens a new one, so the drone count appears on
                // its own line. The EndHorizontal after this block closes whichever row is open.
                UnityEngine.GUILayout.EndHorizontal();
                UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
                UnityEngine.GUILayout.Label((object)this.DroneControl_ + ": " + ((DroneModule)mod.GetComponent(typeof(DroneModule))).MaxDronesNumber, (UnityEngine.GUIStyle) "Moduletext", new UnityEngine.GUILayoutOption[0]);
            }
            UnityEngine.GUILayout.EndHorizontal();
        }
        // An empty label in the "Line" style works as a divider between module cards.
        UnityEngine.GUILayout.Label("", (UnityEngine.GUIStyle) "Line", new UnityEngine.GUILayoutOption[0]);
        UnityEngine.GUILayout.EndVertical();
    }
    /// <summary>
    /// Makes the module the one whose details are displayed and sets ShowDisplayData. WeaponScript
    /// records the weapon kind: 0 for GunTurret, 1 for RayTurret and -1 for anything else.
    /// GunTurret is checked first, so a module carrying both counts as 0.
    /// </summary>
    public virtual void SelectModule (UnityEngine.Transform module)
    {
        this.moduleShow = module.gameObject;
        this.ShowDisplayData = true;
        if ((bool)this.moduleShow.GetComponent("GunTurret"))
            this.WeaponScript = 0;
        else if ((bool)this.moduleShow.GetComponent("RayTurret"))
            this.WeaponScript = 1;
        else
            this.WeaponScript = -1;
    }
}
