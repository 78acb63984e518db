/*
 * Spawns groups of randomly chosen ships near player ships and despawns them once they go idle.
 * Start first builds six turret-module pools limited by the player captain's level, then waits 15
 * seconds and, if enabled, starts a detection loop. That loop checks whether any player unit is
 * inside ShipGenerationSphere and, on a chance roll, runs Generate. Generate finds a spot with
 * GetGenerationPosition, places each ship around it in free space, sets up its captain, tag, icon,
 * optional hardpoint modules and aggression, and records it in GeneratedHostileShips.
 * DestroyShipsChecker then prunes that shared list on a timer and stops once no ship stays
 * engaged.
 */
using System;
using System.Collections;

[Serializable]
public class RandomShipEncounter : global::UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Read only once, after Start's 15-second wait; setting it later does not start detection.
    /// </summary>
    public bool RunSelfDetection;
    /// <summary>
    /// Static and not serialized, so one value is shared by every instance and is not set per
    /// object in the inspector. GetGenerationPosition makes up to this many rounds plus one, 151
    /// with the default.
    /// </summary>
    [NonSerialized]
    public static int numberOfAllowedTries = 150;
    public bool DetectionAlloved = true;
    public bool DoRandomExternalModules;
    public global::UnityEngine.GameObject[] ExternalModulesSmall;
    public global::UnityEngine.GameObject[] ExternalModulesMedium;
    public global::UnityEngine.GameObject[] ExternalModulesLarge;
    public global::UnityEngine.GameObject[] ExternalModulesSmallFixed;
    public global::UnityEngine.GameObject[] ExternalModulesMediumFixed;
    public global::UnityEngine.GameObject[] ExternalModulesLargeFixed;
    /// <summary>
    /// Overwritten with a fresh random count by each Generate run, so an inspector value is not
    /// kept.
    /// </summary>
    public int NumberToGenerate = 10;
    /// <summary>
    /// Used as the detection radius, as the limit on where GetGenerationPosition may place a spawn
    /// point, and as the gizmo radius.
    /// </summary>
    public float ShipGenerationSphere = 100f;
    public float ObjectRadius = 10f;
    public bool GenerateOnStart;
    public string TagToShip = "Pirates";
    public global::UnityEngine.Texture FactionIconToShip;
    /// <summary>
    /// Array copy of GeneratedHostileShips, refreshed at the end of Generate and after each pruning
    /// pass, so between refreshes it can lag behind the list.
    /// </summary>
    public global::UnityEngine.GameObject[] HostileShipsList;
    public global::UnityEngine.GameObject[] Neutral;
    public global::UnityEngine.GameObject[] Ships;
    /// <summary>
    /// MinNumber and MaxNumber go to the int overload of Random.Range, whose upper bound is
    /// exclusive: the defaults 1 and 5 give 1 to 4 ships.
    /// </summary>
    public int MaxNumber = 5;
    public int MinNumber = 1;
    /// <summary>
    /// A ship is skipped after 11 overlapping positions with the default 10, because the last
    /// re-pick is abandoned without being tested.
    /// </summary>
    public int MaxTries = 10;
    /// <summary>
    /// Converted to seconds for the wait between detection checks; with the default 0 the loop only
    /// yields, with no real delay.
    /// </summary>
    public float TimeTocheckMinutes;
    /// <summary>
    /// The roll must land below this value, so 0 turns spawning off and 1 lets nearly every
    /// in-range check spawn.
    /// </summary>
    public float ChanceToGenerate = 1f;
    public float CaptainMinFloat = 1f;
    public float CaptainMaxFloat = 1f;
    /// <summary>
    /// Every ship from any Generate run is added here; DestroyShipsChecker removes destroyed and
    /// idle entries.
    /// </summary>
    public global::UnityScript.Lang.Array GeneratedHostileShips = new global::UnityScript.Lang.Array();
    /// <summary>
    /// Radius of the sphere around the spawn point; each ship starts on its surface.
    /// </summary>
    public int GenerateShipBubble = 100;
    /// <summary>
    /// Scratch list: AddTo appends to it, and AddModulesToArray converts it and resets it after
    /// each group of four calls.
    /// </summary>
    public global::UnityScript.Lang.Array TempArray = new global::UnityScript.Lang.Array();
    public float CheckForPlayerTime = 30f;
    /// <summary>
    /// The pools are built before the wait, so detection can never reach Generate before the module
    /// arrays exist.
    /// </summary>
    public virtual global::System.Collections.IEnumerator Start()
    {
        AddModulesToArray();
        yield return new global::UnityEngine.WaitForSeconds(15f);
        if (RunSelfDetection) StartCoroutine_Auto(DetectIfPlayerShipWithinRange());
    }
    /// <summary>
    /// Runs forever once started; DetectionAlloved only gates each check. Each success starts a new
    /// Generate even if an earlier one is still running, and all runs share GeneratedHostileShips.
    /// </summary>
    public virtual global::System.Collections.IEnumerator DetectIfPlayerShipWithinRange()
    {
        for (; ; )
        {
            if (DetectionAlloved && PlayerShipWithinRange())
            {
                if (!(global::UnityEngine.Random.Range(0f, 1f) >= ChanceToGenerate))
                {
                    global::UnityEngine.MonoBehaviour.print("Random Generation");
                    StartCoroutine_Auto(Generate());
                }
                else global::UnityEngine.MonoBehaviour.print("No generation");
            }

            yield return new global::UnityEngine.WaitForSeconds(TimeTocheckMinutes * 60);
        }
    }

    /// <summary>
    /// Returns true for the first live player unit strictly closer than ShipGenerationSphere;
    /// destroyed entries fail the bool conversion and are skipped, and an empty list gives false.
    /// </summary>
    public virtual bool PlayerShipWithinRange()
    {
        var ie = UnitManager.GetInstance().PlayerUnitsList.GetEnumerator();
        while (ie.MoveNext())
        {
            var ship = (global::UnityEngine.GameObject)ie.Current;
            if ((bool)ship && !(global::UnityEngine.Vector3.Distance(ship.transform.position, transform.position) >= ShipGenerationSphere))
            {
                return true;
            }
        }

        return false;
    }
    public virtual global::System.Collections.IEnumerator Generate()
    {
        // With the defaults this yields 1 to 4, never MaxNumber itself.
        NumberToGenerate = global::UnityEngine.Random.Range(MinNumber, MaxNumber);
        // If no spot qualifies this is the zero vector, so the ships gather around the world
        // origin.
        global::UnityEngine.Vector3 pos = GetGenerationPosition();
        int generated = 0;
        int i = 0;
        while (i < NumberToGenerate)
        {
            // onUnitSphere gives a point on the surface, so each ship starts exactly
            // GenerateShipBubble units from pos, 100 with the default.
            global::UnityEngine.Vector3 vPos = (global::UnityEngine.Random.onUnitSphere * GenerateShipBubble) + pos;
            int tries = 0;
            bool skipped = false;
            // A spot is rejected when any collider lies within ObjectRadius of it; after each
            // replacement the coroutine waits a frame before testing again.
            while (global::UnityEngine.Physics.CheckSphere(vPos, ObjectRadius))
            {
                vPos = (global::UnityEngine.Random.onUnitSphere * GenerateShipBubble) + pos;
                tries++;
                if (tries > MaxTries)
                {
                    skipped = true;
                    break;
                }

                yield return null;
            }

            // Skipped slots still advance i, so a run can spawn fewer ships than NumberToGenerate.
            if (!skipped)
            {
                // Ships must not be empty: Range(0, 0) returns 0 and indexing then throws.
                int shipIndex = global::UnityEngine.Random.Range(0, Ships.Length);
                global::UnityEngine.GameObject ship = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(Ships[shipIndex], vPos, global::UnityEngine.Quaternion.identity);
                float captainLevel = global::UnityEngine.Random.Range(CaptainMinFloat, CaptainMaxFloat);
                if ((bool)ship.transform.Find("Ship Captain"))
                {
                    ship.transform.Find("Ship Captain").SendMessage("RandomlyChangeWeaponrelatedSkills", captainLevel, global::UnityEngine.SendMessageOptions.DontRequireReceiver);
                    ship.transform.Find("Ship Captain").SendMessage("SetCaptainAI", true, global::UnityEngine.SendMessageOptions.DontRequireReceiver);
                    // This reads the tag copied from the prefab, because the faction tag is only
                    // assigned below.
                    if (ship.tag != "Monster")
                    {
                        ship.transform.Find("Ship Captain").SendMessage("RandomNameMethod", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
                    }

                    ship.transform.Find("Ship Captain").SendMessage("ToggleDoRandomSideMovement", true);
                }

                GeneratedHostileShips.Add(ship);
                // Because the retag happens before the status lookup further down, hostility is
                // judged by TagToShip rather than by the prefab's tag.
                ship.tag = TagToShip;
                // When an icon is set, every ship prefab needs CombatLayerChanger, because the
                // cast result is used without a check.
                if ((bool)FactionIconToShip) ((CombatLayerChanger)ship.GetComponent(typeof(CombatLayerChanger))).FactionImage = FactionIconToShip;
                // Replaces the clone name that Instantiate gives with the prefab's plain name.
                ship.name = Ships[shipIndex].name;
                // Object.Destroy is deferred to the end of the frame, so the component is still
                // present for the rest of this step.
                if ((bool)ship.GetComponent(typeof(SaveGameID)))
                {
                    global::UnityEngine.Object.Destroy(ship.GetComponent(typeof(SaveGameID)));
                }

                // Needs the pools that AddModulesToArray built in Start.
                if (DoRandomExternalModules) AddExternalModules(ship);
                global::UnityEngine.MonoBehaviour.print(ship.name + " randomly generated");
                // ClosestTo returns null when no player unit qualifies, and that null is still
                // sent as the target.
                if (UnitManager.GetInstance().GetStatusToPlayer(ship.tag) == "Hostile")
                {
                    ship.SendMessage("SetAggressiveState", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
                    ship.SendMessage("AttackAndTrackSelectedUnit", ClosestTo(ship.transform));
                }

                ship.SendMessage("RandomizeLoot", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
                generated++;
            }

            i++;
        }

        HostileShipsList = (global::UnityEngine.GameObject[])GeneratedHostileShips.ToBuiltin(typeof(global::UnityEngine.GameObject));
        // Each run starts its own checker, so several checkers can walk the same shared list.
        StartCoroutine_Auto(DestroyShipsChecker());
    }

    /// <summary>
    /// Only live player units that have ShipStats and a ShipType whose integer is above 1 qualify.
    /// Only a strictly nearer unit replaces the current pick, so on a tie the first one listed
    /// stays. Units 100000 or more away are never chosen, and a null list or no match returns null.
    /// </summary>
    public virtual global::UnityEngine.GameObject ClosestTo(global::UnityEngine.Transform Trans)
    {
        global::UnityEngine.GameObject closest = null;
        var playerUnitsList = UnitManager.GetInstance().PlayerUnitsList;
        float closestDistance = 100000f;
        if (playerUnitsList != null)
        {
            var ie = playerUnitsList.GetEnumerator();
            while (ie.MoveNext())
            {
                var unit = (global::UnityEngine.GameObject)ie.Current;
                if ((bool)unit && (bool)unit.GetComponent(typeof(ShipStats)) && global::UnityScript.Lang.UnityBuiltins.parseInt((int)((ShipStats)unit.GetComponent(typeof(ShipStats))).ShipType) > 1)
                {
                    global::UnityEngine.Vector3 offset = Trans.position - unit.transform.position;
                    if (!(offset.magnitude >= closestDistance))
                    {
                        closest = unit;
                        closestDistance = offset.magnitude;
                    }
                }
            }
        }

        return closest;
    }

    /// <summary>
    /// The scene objects HeadshotList and PlayerManager must exist, because the results of Find are
    /// used unchecked.
    /// </summary>
    public virtual void AddModulesToArray()
    {
        AllPrefabs allPrefabs = (AllPrefabs)global::UnityEngine.GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
        global::UnityScript.Lang.Array array = new global::UnityScript.Lang.Array();
        int priceCap = 4000;
        // With no captain assigned, the level counts as 1.
        int captainLevel = ((!((PlayerHandler)UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCapt) ? 1 : ((PlayerHandler)global::UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCapt.level);
        // Example: level 12 passes only this test, giving 6000, so AddTo admits modules costing
        // under 4500. Level 16 raises the cap to 300000 (under 225000), and level 1 keeps 4000
        // (under 3000).
        if (captainLevel > 10)
        {
            priceCap = 6000;
        }

        if (captainLevel > 15)
        {
            priceCap = 300000;
        }

        AddTo(allPrefabs.GunTurretModules, 0, priceCap, false);
        AddTo(allPrefabs.LaserTurretModules, 0, priceCap, false);
        AddTo(allPrefabs.MissileTurretModules, 0, priceCap, false);
        AddTo(allPrefabs.PlasmaTurretModules, 0, priceCap, false);
        // Each group of four AddTo calls fills one pool for one size and firing mode. TempArray
        // must be reset before the next group, or the next pool would also hold these modules.
        ExternalModulesSmall = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
        AddTo(allPrefabs.GunTurretModules, 1, priceCap, false);
        AddTo(allPrefabs.LaserTurretModules, 1, priceCap, false);
        AddTo(allPrefabs.MissileTurretModules, 1, priceCap, false);
        AddTo(allPrefabs.PlasmaTurretModules, 1, priceCap, false);
        ExternalModulesMedium = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
        AddTo(allPrefabs.GunTurretModules, 2, priceCap, false);
        AddTo(allPrefabs.LaserTurretModules, 2, priceCap, false);
        AddTo(allPrefabs.MissileTurretModules, 2, priceCap, false);
        AddTo(allPrefabs.PlasmaTurretModules, 2, priceCap, false);
        ExternalModulesLarge = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
        // The second three pools repeat sizes 0 to 2 with Fixed true.
        AddTo(allPrefabs.GunTurretModules, 0, priceCap, true);
        AddTo(allPrefabs.LaserTurretModules, 0, priceCap, true);
        AddTo(allPrefabs.MissileTurretModules, 0, priceCap, true);
        AddTo(allPrefabs.PlasmaTurretModules, 0, priceCap, true);
        ExternalModulesSmallFixed = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
        AddTo(allPrefabs.GunTurretModules, 1, priceCap, true);
        AddTo(allPrefabs.LaserTurretModules, 1, priceCap, true);
        AddTo(allPrefabs.MissileTurretModules, 1, priceCap, true);
        AddTo(allPrefabs.PlasmaTurretModules, 1, priceCap, true);
        ExternalModulesMediumFixed = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
        AddTo(allPrefabs.GunTurretModules, 2, priceCap, true);
        AddTo(allPrefabs.LaserTurretModules, 2, priceCap, true);
        AddTo(allPrefabs.MissileTurretModules, 2, priceCap, true);
        AddTo(allPrefabs.PlasmaTurretModules, 2, priceCap, true);
        ExternalModulesLargeFixed = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
    }

    /// <summary>
    /// Keeps prefabs whose ModuleBase Size equals Size, that are marked available for random sale,
    /// and whose BaseBuyCost is below 75% of Prize. Any prefab with ModuleBase must also have
    /// FactoryInfo. The firing mode comes from GunTurret when present, otherwise from RayTurret;
    /// prefabs with neither are left out.
    /// </summary>
    public virtual void AddTo(global::UnityScript.Lang.Array AllPArray, int Size, int Prize, bool Fixed)
    {
        global::UnityScript.Lang.Array matches = new global::UnityScript.Lang.Array();
        var ie = AllPArray.GetEnumerator();
        while (ie.MoveNext())
        {
            var prefab = (global::UnityEngine.GameObject)ie.Current;
            if ((bool)prefab && (bool)prefab.GetComponent(typeof(ModuleBase)) && (int)((ModuleBase)prefab.GetComponent(typeof(ModuleBase))).Size == Size && ((FactoryInfo)prefab.GetComponent(typeof(FactoryInfo))).AvailableforRandomSale && !(((FactoryInfo)prefab.GetComponent(typeof(FactoryInfo))).BaseBuyCost >= Prize * 0.75f) && ((bool)prefab.GetComponent(typeof(GunTurret)) ? (((GunTurret)prefab.GetComponent(typeof(GunTurret))).FixedFire == Fixed ? true : false) : ((bool)prefab.GetComponent(typeof(RayTurret)) && ((RayTurret)prefab.GetComponent(typeof(RayTurret))).FixedFire == Fixed)))
            {
                matches.Add(prefab);
            }
        }

        // concat returns a new array, so the result has to be assigned back to TempArray.
        TempArray = TempArray.concat(matches);
    }

    public virtual global::UnityEngine.Vector3 GetGenerationPosition()
    {
        global::UnityEngine.Vector3 zero = default(global::UnityEngine.Vector3);
        var playerUnitsList = UnitManager.GetInstance().PlayerUnitsList;
        global::UnityScript.Lang.Array nearbyShips = new global::UnityScript.Lang.Array();
        // Only player units strictly inside ShipGenerationSphere of this object serve as anchors.
        var ie = playerUnitsList.GetEnumerator();
        while (ie.MoveNext())
        {
            var unit = (global::UnityEngine.GameObject)ie.Current;
            if ((bool)unit && !(global::UnityEngine.Vector3.Distance(unit.transform.position, transform.position) >= ShipGenerationSphere))
            {
                nearbyShips.Push(unit.transform);
            }
        }

        var candidate = default(global::UnityEngine.Vector3);
        int tries = 0;
        // Each round tries one random point per anchor, at the anchor's radar range from its
        // position.
        while (tries <= numberOfAllowedTries)
        {
            var ie2 = nearbyShips.GetEnumerator();
            while (ie2.MoveNext())
            {
                var source = (global::UnityEngine.Transform)ie2.Current;
                // Every transform in nearbyShips must carry ShipStats, because RadarRange is read
                // without a null check.
                candidate = ((global::UnityEngine.Random.onUnitSphere * ((ShipStats)source.GetComponent(typeof(ShipStats))).RadarRange) + source.position);
                // The inner loop includes the source ship itself. A candidate is returned as soon
                // as any one listed ship's radar range does not reach it, compared strictly, and
                // it lies strictly inside ShipGenerationSphere.
                var ie3 = nearbyShips.GetEnumerator();
                while (ie3.MoveNext())
                {
                    var other = (global::UnityEngine.Transform)ie3.Current;
                    if (!(global::UnityEngine.Vector3.Distance(candidate, other.position) <= ((ShipStats)other.GetComponent(typeof(ShipStats))).RadarRange) && !(global::UnityEngine.Vector3.Distance(candidate, transform.position) >= ShipGenerationSphere))
                    {
                        return candidate;
                    }
                }
            }

            tries++;
        }

        // Reached when there are no anchors or no candidate qualified in any round.
        return zero;
    }
    /// <summary>
    /// The ship needs a child named ExteriorModules whose direct children act as hardpoints.
    /// Existing modules are cleared, then each hardpoint gets a random module from the pool its
    /// name selects.
    /// </summary>
    public virtual void AddExternalModules(global::UnityEngine.GameObject ship)
    {
        global::UnityEngine.Transform exteriorModules = ship.transform.Find("ExteriorModules").transform;
        ShipModules shipModules = (ShipModules)exteriorModules.GetComponent(typeof(ShipModules));
        global::UnityEngine.GameObject module = null;
        global::UnityEngine.MonoBehaviour.print("Random Generate for " + ship.name + "ShipM " + shipModules);
        // A ship without ShipModules gets one added, and the first module found under each
        // hardpoint is destroyed.
        if (!shipModules)
        {
            shipModules = (ShipModules)exteriorModules.gameObject.AddComponent(typeof(ShipModules));
            var ie = exteriorModules.GetEnumerator();
            while (ie.MoveNext())
            {
                var t = (global::UnityEngine.Transform)ie.Current;
                if ((bool)t.GetComponentInChildren(typeof(ModuleBase)))
                {
                    global::UnityEngine.Object.Destroy(((ModuleBase)t.GetComponentInChildren(typeof(ModuleBase))).gameObject);
                }
            }
        }

        // This branch is always reached when shipModules was found or just added, so the ShipModules
        // component never survives this method.
        if ((bool)shipModules)
        {
            global::UnityEngine.Object.Destroy(shipModules);
        }

        // Object.Destroy waits until the end of the frame and GetComponentInChildren returns a
        // single match. Each pass therefore removes at most one module per hardpoint, and the old
        // modules still exist while the new ones are placed.
        var ie4 = exteriorModules.GetEnumerator();
        while (ie4.MoveNext())
        {
            var t = (global::UnityEngine.Transform)ie4.Current;
            if ((bool)t.GetComponentInChildren(typeof(ModuleBase)))
            {
                global::UnityEngine.Object.Destroy(((ModuleBase)t.GetComponentInChildren(typeof(ModuleBase))).gameObject);
            }
        }

        var ie9 = exteriorModules.GetEnumerator();
        while (ie9.MoveNext())
        {
            var hardpoint = (global::UnityEngine.Transform)ie9.Current;
            int moduleIndex = 0;
            module = null;
            // Hardpoint names choose the pool: "_ST", "_MT" and "_LT" draw from the turret pools,
            // and other "_S", "_M" and "_L" names draw from the Fixed pools. A name holding
            // several markers gets several modules, and only the last one is kept in module.
            if (hardpoint.name.Contains("_S"))
            {
                if (hardpoint.name.Contains("_ST"))
                {
                    // Int Random.Range excludes its max, and the max here is Length, so every
                    // entry of each pool can be chosen. An empty pool throws.
                    moduleIndex = global::UnityEngine.Random.Range(0, ExternalModulesSmall.Length);
                    module = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesSmall[moduleIndex], hardpoint.position, global::UnityEngine.Quaternion.identity);
                    module.name = ExternalModulesSmall[moduleIndex].name;
                }
                else
                {
                    moduleIndex = global::UnityEngine.Random.Range(0, ExternalModulesSmallFixed.Length);
                    module = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesSmallFixed[moduleIndex], hardpoint.position, global::UnityEngine.Quaternion.identity);
                    module.name = ExternalModulesSmallFixed[moduleIndex].name;
                }
            }

            if (hardpoint.name.Contains("_M"))
            {
                if (hardpoint.name.Contains("_MT"))
                {
                    moduleIndex = global::UnityEngine.Random.Range(0, ExternalModulesMedium.Length);
                    module = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesMedium[moduleIndex], hardpoint.position, global::UnityEngine.Quaternion.identity);
                    module.name = ExternalModulesMedium[moduleIndex].name;
                }
                else
                {
                    moduleIndex = global::UnityEngine.Random.Range(0, ExternalModulesMediumFixed.Length);
                    module = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesMediumFixed[moduleIndex], hardpoint.position, global::UnityEngine.Quaternion.identity);
                    module.name = ExternalModulesMediumFixed[moduleIndex].name;
                }
            }

            if (hardpoint.name.Contains("_L"))
            {
                if (hardpoint.name.Contains("_LT"))
                {
                    moduleIndex = global::UnityEngine.Random.Range(0, ExternalModulesLarge.Length);
                    module = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesLarge[moduleIndex], hardpoint.position, global::UnityEngine.Quaternion.identity);
                    module.name = ExternalModulesLarge[moduleIndex].name;
                }
                else
                {
                    moduleIndex = global::UnityEngine.Random.Range(0, ExternalModulesLargeFixed.Length);
                    module = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesLargeFixed[moduleIndex], hardpoint.position, global::UnityEngine.Quaternion.identity);
                    module.name = ExternalModulesLargeFixed[moduleIndex].name;
                }
            }

            // module is reset for each hardpoint, so a hardpoint with no size marker
            // receives no module.
            if ((bool)module)
            {
                // Parented with identity local rotation, so the module follows the hardpoint's
                // orientation.
                module.transform.position = hardpoint.position;
                module.transform.parent = hardpoint;
                module.transform.localRotation = global::UnityEngine.Quaternion.identity;
                // Layer 11 also turns off the module's renderers, except those named MuzzleFlash.
                ChangeLayerRecursive(module.transform, 11);
                // This checks this component's own transform name, not the ship's.
                if (this.transform.name == "ExteriorModules")
                    AddHoloScriptstoExternalMeshes(module);
            }
        }
    }
    /// <summary>
    /// Every MeshRenderer under targ gets a SwitchMaterial, and its Mymaterials must hold at least
    /// three slots. Slot 0 takes renderer.material, which in Unity gives the renderer its own
    /// material instance. Each call loads the flicker material again and creates a new material per
    /// renderer.
    /// </summary>
    public virtual void AddHoloScriptstoExternalMeshes(global::UnityEngine.GameObject targ)
    {
        int i = 0;
        var components = targ.GetComponentsInChildren(typeof(global::UnityEngine.MeshRenderer));
        for (int length = components.Length; i < length; i++)
        {
            SwitchMaterial switchMaterial;
            if (!((global::UnityEngine.MeshRenderer)components[i]).gameObject.GetComponent(typeof(SwitchMaterial)))
            {
                switchMaterial = (SwitchMaterial)((global::UnityEngine.MeshRenderer)components[i]).gameObject.AddComponent(typeof(SwitchMaterial));
            }
            else
            {
                switchMaterial = (SwitchMaterial)((global::UnityEngine.MeshRenderer)components[i]).gameObject.GetComponent(typeof(SwitchMaterial));
            }

            switchMaterial.Mymaterials[0] = ((global::UnityEngine.MeshRenderer)components[i]).material;
            switchMaterial.Mymaterials[1] = (global::UnityEngine.Material)global::UnityEngine.Resources.Load("Materials/HologramFlicker");
            global::UnityEngine.Material material = new global::UnityEngine.Material(global::UnityEngine.Shader.Find("Transparent/Diffuse"));
            material.mainTexture = ((global::UnityEngine.MeshRenderer)components[i]).material.mainTexture;
            // As a Color this is about (0, 0.84, 1, 1).
            material.color = new global::UnityEngine.Color32(0, 213, 255, 255);
            switchMaterial.Mymaterials[2] = material;
        }
    }
    /// <summary>
    /// Sets the layer on root and every descendant. Layer 0 turns renderers on, layer 11 turns them
    /// off, and any other layer leaves them as they are. Objects named MuzzleFlash change layer but
    /// keep their renderer state.
    /// </summary>
    public virtual void ChangeLayerRecursive(global::UnityEngine.Transform root, int newLayer)
    {
        root.gameObject.layer = newLayer;
        if ((bool)root.gameObject.renderer && root.gameObject.name != "MuzzleFlash")
        {
            if (newLayer == 0)
            {
                root.gameObject.renderer.enabled = true;
            }

            if (newLayer == 11)
            {
                root.gameObject.renderer.enabled = false;
            }
        }

        var ie = root.GetEnumerator();
        while (ie.MoveNext())
        {
            var child = (global::UnityEngine.Transform)ie.Current;
            ChangeLayerRecursive(child, newLayer);
        }
    }
    /// <summary>
    /// The first pass runs 15 seconds after Generate finishes, so new ships are not pruned at once.
    /// </summary>
    public virtual global::System.Collections.IEnumerator DestroyShipsChecker()
    {
        yield return new global::UnityEngine.WaitForSeconds(15);
        bool ShipExists = false;
        global::UnityEngine.GameObject ship = null;
        while (true)
        {
            ShipExists = false;
            int i = 0;
            while (i < GeneratedHostileShips.length)
            {
                ship = (global::UnityEngine.GameObject)GeneratedHostileShips[i];
                if ((bool)ship)
                {
                    // Every live entry needs SpaceShip. A ship whose Enemy flag is false and whose
                    // TargetGameObject is unset is unregistered and destroyed.
                    if (!((SpaceShip)ship.GetComponent(typeof(SpaceShip))).Enemy && !((SpaceShip)ship.GetComponent(typeof(SpaceShip))).TargetGameObject)
                    {
                        UnitManager.GetInstance().ClearUnitFromListALL(ship);
                        global::UnityEngine.Object.Destroy(ship);
                        // RemoveAt shifts later entries down, and i-- cancels the i++ below, so
                        // the same index is tested again. Example: in [A, B], removing A at 0
                        // moves B to 0 and i stays 0.
                        GeneratedHostileShips.RemoveAt(i);
                        i--;
                    }
                    else ShipExists = true;
                }
                else
                {
                    GeneratedHostileShips.RemoveAt(i);
                    i--;
                }
                i++;
            }
            HostileShipsList = (global::UnityEngine.GameObject[])GeneratedHostileShips.ToBuiltin(typeof(global::UnityEngine.GameObject));
            // Ends once no live ship is engaged, which includes an empty list; a later Generate
            // starts a new checker.
            if (!ShipExists) yield break;
            yield return new global::UnityEngine.WaitForSeconds(CheckForPlayerTime);
        }
    }
    /// <summary>
    /// Only gates future detection checks; a Generate or checker that is already running continues.
    /// </summary>
    public virtual void ToggleDetectionAlloved(bool @bool)
    {
        DetectionAlloved = @bool;
    }

    /// <summary>
    /// Also changes where GetGenerationPosition may place a spawn point, and the gizmo size.
    /// </summary>
    public virtual void SetShipGenerationSphere(float val)
    {
        ShipGenerationSphere = val;
    }

    /// <summary>
    /// Drawn in the editor only when RunSelfDetection is set; both spheres share one radius, so the
    /// yellow one is drawn over the red.
    /// </summary>
    public virtual void OnDrawGizmos()
    {
        if (RunSelfDetection)
        {
            global::UnityEngine.Gizmos.color = global::UnityEngine.Color.red;
            global::UnityEngine.Gizmos.DrawWireSphere(transform.position, ShipGenerationSphere);
            global::UnityEngine.Gizmos.color = global::UnityEngine.Color.yellow;
            global::UnityEngine.Gizmos.DrawWireSphere(transform.position, ShipGenerationSphere);
        }
    }

    public virtual void Main()
    {
    }
}
