using System;
using System.Collections;

[Serializable]
public class RandomShipEncounter : global::UnityEngine.MonoBehaviour
{
    public bool RunSelfDetection;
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
    public int NumberToGenerate = 10;
    public float ShipGenerationSphere = 100f;
    public float ObjectRadius = 10f;
    public bool GenerateOnStart;
    public string TagToShip = "Pirates";
    public global::UnityEngine.Texture FactionIconToShip;
    public global::UnityEngine.GameObject[] HostileShipsList;
    public global::UnityEngine.GameObject[] Neutral;
    public global::UnityEngine.GameObject[] Ships;
    public int MaxNumber = 5;
    public int MinNumber = 1;
    public int MaxTries = 10;
    public float TimeTocheckMinutes;
    public float ChanceToGenerate = 1f;
    public float CaptainMinFloat = 1f;
    public float CaptainMaxFloat = 1f;
    public global::UnityScript.Lang.Array GeneratedHostileShips = new global::UnityScript.Lang.Array();
    public int GenerateShipBubble = 100;
    public global::UnityScript.Lang.Array TempArray = new global::UnityScript.Lang.Array();
    public float CheckForPlayerTime = 30f;
    public virtual global::System.Collections.IEnumerator Start()
    {
        AddModulesToArray();
        // The module pools are built first, and detection waits 15 seconds after start.
        yield return new global::UnityEngine.WaitForSeconds(15f);
        if (RunSelfDetection) StartCoroutine_Auto(DetectIfPlayerShipWithinRange());
    }
    public virtual global::System.Collections.IEnumerator DetectIfPlayerShipWithinRange()
    {
        for (; ; )
        {
            if (DetectionAlloved && PlayerShipWithinRange())
            {
                // Spawns when the roll is below ChanceToGenerate, so 1 always spawns and 0 never
                // does.
                if (!(global::UnityEngine.Random.Range(0f, 1f) >= ChanceToGenerate))
                {
                    global::UnityEngine.MonoBehaviour.print("Random Generation");
                    StartCoroutine_Auto(Generate());
                }
                else global::UnityEngine.MonoBehaviour.print("No generation");
            }

            // TimeTocheckMinutes defaults to 0, which would make this wait zero seconds and
            // re-check every frame.
            yield return new global::UnityEngine.WaitForSeconds(TimeTocheckMinutes * 60);
        }
    }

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
        // Random.Range with ints excludes the max, so with MinNumber 1 and MaxNumber 5 this picks
        // 1 to 4 ships; if MinNumber equals MaxNumber the count is exactly MinNumber.
        NumberToGenerate = global::UnityEngine.Random.Range(MinNumber, MaxNumber);
        global::UnityEngine.Vector3 pos = GetGenerationPosition();
        int generated = 0;
        int i = 0;
        while (i < NumberToGenerate)
        {
            // The candidate spot lies on a sphere of radius GenerateShipBubble around the group
            // centre, so every ship in one wave is the same distance from pos.
            global::UnityEngine.Vector3 vPos = (global::UnityEngine.Random.onUnitSphere * GenerateShipBubble) + pos;
            int num = 0;
            bool flag = false;
            // Keeps re-rolling the spot while any collider overlaps a sphere of ObjectRadius
            // there. The yield spreads the retries over frames, one per re-roll, so a crowded area
            // delays spawning instead of stalling a single frame.
            while (global::UnityEngine.Physics.CheckSphere(vPos, ObjectRadius))
            {
                vPos = (global::UnityEngine.Random.onUnitSphere * GenerateShipBubble) + pos;
                num++;
                // After more than MaxTries re-rolls (MaxTries + 1 when MaxTries is 10) this ship
                // is skipped and not counted in generated.
                if (num > MaxTries)
                {
                    flag = true;
                    break;
                }

                yield return null;
            }

            if (!flag)
            {
                int num2 = global::UnityEngine.Random.Range(0, Ships.Length);
                global::UnityEngine.GameObject ship = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(Ships[num2], vPos, global::UnityEngine.Quaternion.identity);
                float captainLevel = global::UnityEngine.Random.Range(CaptainMinFloat, CaptainMaxFloat);
                if ((bool)ship.transform.Find("Ship Captain"))
                {
                    ship.transform.Find("Ship Captain").SendMessage("RandomlyChangeWeaponrelatedSkills", captainLevel, global::UnityEngine.SendMessageOptions.DontRequireReceiver);
                    ship.transform.Find("Ship Captain").SendMessage("SetCaptainAI", true, global::UnityEngine.SendMessageOptions.DontRequireReceiver);
                    if (ship.tag != "Monster")
                    {
                        ship.transform.Find("Ship Captain").SendMessage("RandomNameMethod", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
                    }

                    // This call also needs a receiver on the captain, since it is sent without
                    // DontRequireReceiver.
                    ship.transform.Find("Ship Captain").SendMessage("ToggleDoRandomSideMovement", true);
                }

                // The ship is recorded before its tag is replaced, so DestroyShipsChecker tracks
                // every ship this spawner creates, whatever faction it receives.
                GeneratedHostileShips.Add(ship);
                // The tag is overwritten here, after the captain block has read the prefab tag for
                // the "Monster" check. The hostility lookup below uses this new tag.
                ship.tag = TagToShip;
                if ((bool)FactionIconToShip) ((CombatLayerChanger)ship.GetComponent(typeof(CombatLayerChanger))).FactionImage = FactionIconToShip;
                ship.name = Ships[num2].name;
                if ((bool)ship.GetComponent(typeof(SaveGameID)))
                {
                    // Removing SaveGameID keeps the spawned ship from being treated as a saved
                    // scene object.
                    global::UnityEngine.Object.Destroy(ship.GetComponent(typeof(SaveGameID)));
                }

                if (DoRandomExternalModules) AddExternalModules(ship);
                global::UnityEngine.MonoBehaviour.print(ship.name + " randomly generated");
                // Only ships whose assigned faction the UnitManager reports as "Hostile" toward
                // the player turn aggressive. Other factions spawn as neutral ships.
                if (UnitManager.GetInstance().GetStatusToPlayer(ship.tag) == "Hostile")
                {
                    ship.SendMessage("SetAggressiveState", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
                    // This SendMessage has no DontRequireReceiver, so the ship prefab must have a
                    // receiver for AttackAndTrackSelectedUnit. ClosestTo may pass null when no
                    // player ship qualifies.
                    ship.SendMessage("AttackAndTrackSelectedUnit", ClosestTo(ship.transform));
                }

                ship.SendMessage("RandomizeLoot", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
                generated++;
            }

            i++;
        }

        // The builtin array is rebuilt from GeneratedHostileShips so that inspector-visible
        // HostileShipsList mirrors the tracked ships.
        HostileShipsList = (global::UnityEngine.GameObject[])GeneratedHostileShips.ToBuiltin(typeof(global::UnityEngine.GameObject));
        // Each call to Generate starts its own checker, so overlapping waves run several checkers
        // over the same shared list.
        StartCoroutine_Auto(DestroyShipsChecker());
    }

    public virtual global::UnityEngine.GameObject ClosestTo(global::UnityEngine.Transform Trans)
    {
        global::UnityEngine.GameObject gameObject = null;
        var playerUnitsList = UnitManager.GetInstance().PlayerUnitsList;
        float num = 100000f;
        if (playerUnitsList != null)
        {
            var ie = playerUnitsList.GetEnumerator();
            while (ie.MoveNext())
            {
                var gameObject2 = (global::UnityEngine.GameObject)ie.Current;
                // Only player units with ShipStats and a ShipType value above 1 count as targets.
                // The search starts at 100000, so units farther away than that are never picked.
                if ((bool)gameObject2 && (bool)gameObject2.GetComponent(typeof(ShipStats)) && global::UnityScript.Lang.UnityBuiltins.parseInt((int)((ShipStats)gameObject2.GetComponent(typeof(ShipStats))).ShipType) > 1)
                {
                    global::UnityEngine.Vector3 vector = Trans.position - gameObject2.transform.position;
                    if (!(vector.magnitude >= num))
                    {
                        gameObject = gameObject2;
                        num = vector.magnitude;
                    }
                }
            }
        }

        return gameObject;
    }

    public virtual void AddModulesToArray()
    {
        AllPrefabs allPrefabs = (AllPrefabs)global::UnityEngine.GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
        global::UnityScript.Lang.Array array = new global::UnityScript.Lang.Array();
        int num = 4000;
        // Uses the player captain's level, or 1 when there is no captain. Level 11 to 15 raises
        // the price cap to 6000, and above 15 to 300000.
        int num2 = ((!((PlayerHandler)UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCapt) ? 1 : ((PlayerHandler)global::UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCapt.level);
        if (num2 > 10)
        {
            num = 6000;
        }

        if (num2 > 15)
        {
            num = 300000;
        }

        AddTo(allPrefabs.GunTurretModules, 0, num, false);
        AddTo(allPrefabs.LaserTurretModules, 0, num, false);
        AddTo(allPrefabs.MissileTurretModules, 0, num, false);
        AddTo(allPrefabs.PlasmaTurretModules, 0, num, false);
        // TempArray gathers the results of the AddTo calls and is reset after each size and
        // fire-mode group, so each group array holds only its own matches.
        ExternalModulesSmall = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
        AddTo(allPrefabs.GunTurretModules, 1, num, false);
        AddTo(allPrefabs.LaserTurretModules, 1, num, false);
        AddTo(allPrefabs.MissileTurretModules, 1, num, false);
        AddTo(allPrefabs.PlasmaTurretModules, 1, num, false);
        ExternalModulesMedium = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
        AddTo(allPrefabs.GunTurretModules, 2, num, false);
        AddTo(allPrefabs.LaserTurretModules, 2, num, false);
        AddTo(allPrefabs.MissileTurretModules, 2, num, false);
        AddTo(allPrefabs.PlasmaTurretModules, 2, num, false);
        ExternalModulesLarge = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
        AddTo(allPrefabs.GunTurretModules, 0, num, true);
        AddTo(allPrefabs.LaserTurretModules, 0, num, true);
        AddTo(allPrefabs.MissileTurretModules, 0, num, true);
        AddTo(allPrefabs.PlasmaTurretModules, 0, num, true);
        ExternalModulesSmallFixed = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
        AddTo(allPrefabs.GunTurretModules, 1, num, true);
        AddTo(allPrefabs.LaserTurretModules, 1, num, true);
        AddTo(allPrefabs.MissileTurretModules, 1, num, true);
        AddTo(allPrefabs.PlasmaTurretModules, 1, num, true);
        ExternalModulesMediumFixed = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
        AddTo(allPrefabs.GunTurretModules, 2, num, true);
        AddTo(allPrefabs.LaserTurretModules, 2, num, true);
        AddTo(allPrefabs.MissileTurretModules, 2, num, true);
        AddTo(allPrefabs.PlasmaTurretModules, 2, num, true);
        ExternalModulesLargeFixed = (global::UnityEngine.GameObject[])TempArray.ToBuiltin(typeof(global::UnityEngine.GameObject));
        TempArray = new global::UnityScript.Lang.Array();
    }

    /// <summary>
    /// Appends the matching prefabs from AllPArray to TempArray rather than returning them, so
    /// callers read TempArray afterwards.
    /// </summary>
    public virtual void AddTo(global::UnityScript.Lang.Array AllPArray, int Size, int Prize, bool Fixed)
    {
        global::UnityScript.Lang.Array array = new global::UnityScript.Lang.Array();
        var ie = AllPArray.GetEnumerator();
        while (ie.MoveNext())
        {
            var val = (global::UnityEngine.GameObject)ie.Current;
            // A module is kept when its ModuleBase size matches, it is flagged for random sale, it
            // costs less than 75% of Prize, and it has a GunTurret or RayTurret whose FixedFire
            // equals Fixed. With Prize 4000 the cost must be below 3000. A prefab with ModuleBase
            // but no FactoryInfo would throw here.
            if ((bool)val && (bool)val.GetComponent(typeof(ModuleBase)) && (int)((ModuleBase)val.GetComponent(typeof(ModuleBase))).Size == Size && ((FactoryInfo)val.GetComponent(typeof(FactoryInfo))).AvailableforRandomSale && !(((FactoryInfo)val.GetComponent(typeof(FactoryInfo))).BaseBuyCost >= Prize * 0.75f) && ((bool)val.GetComponent(typeof(GunTurret)) ? (((GunTurret)val.GetComponent(typeof(GunTurret))).FixedFire == Fixed ? true : false) : ((bool)val.GetComponent(typeof(RayTurret)) && ((RayTurret)val.GetComponent(typeof(RayTurret))).FixedFire == Fixed)))
            {
                array.Add(val);
            }
        }

        TempArray = TempArray.concat(array);
    }

    public virtual global::UnityEngine.Vector3 GetGenerationPosition()
    {
        global::UnityEngine.Vector3 zero = default(global::UnityEngine.Vector3);
        var playerUnitsList = UnitManager.GetInstance().PlayerUnitsList;
        global::UnityScript.Lang.Array array = new global::UnityScript.Lang.Array();
        var ie = playerUnitsList.GetEnumerator();
        while (ie.MoveNext())
        {
            var gameObject = (global::UnityEngine.GameObject)ie.Current;
            if ((bool)gameObject && !(global::UnityEngine.Vector3.Distance(gameObject.transform.position, transform.position) >= ShipGenerationSphere))
            {
                array.Push(gameObject.transform);
            }
        }

        var vector = default(global::UnityEngine.Vector3);
        int num = 0;
        // Each pass picks a point on the radar-range sphere of each nearby player ship and accepts
        // it once it lies outside the radar range of some player ship in the list and inside
        // ShipGenerationSphere of this spawner. After numberOfAllowedTries + 1 passes with no
        // match, the zero vector is returned.
        while (num <= numberOfAllowedTries)
        {
            var ie2 = array.GetEnumerator();
            while (ie2.MoveNext())
            {
                var val = (global::UnityEngine.Transform)ie2.Current;
                // Every transform in the array must carry ShipStats, because RadarRange is read
                // without a null check.
                vector = ((global::UnityEngine.Random.onUnitSphere * ((ShipStats)val.GetComponent(typeof(ShipStats))).RadarRange) + val.position);
                var ie3 = array.GetEnumerator();
                while (ie3.MoveNext())
                {
                    var val2 = (global::UnityEngine.Transform)ie3.Current;
                    // The first candidate is tested against its own source ship too, where its
                    // distance equals RadarRange, so that ship never satisfies the strict
                    // "outside" test; a match needs some other ship in the list whose radar the
                    // point lies outside.
                    if (!(global::UnityEngine.Vector3.Distance(vector, val2.position) <= ((ShipStats)val2.GetComponent(typeof(ShipStats))).RadarRange) && !(global::UnityEngine.Vector3.Distance(vector, transform.position) >= ShipGenerationSphere))
                    {
                        return vector;
                    }
                }
            }

            num++;
        }

        return zero;
    }
    public virtual void AddExternalModules(global::UnityEngine.GameObject ship)
    {
        global::UnityEngine.Transform transform = ship.transform.Find("ExteriorModules").transform;
        ShipModules component = (ShipModules)transform.GetComponent(typeof(ShipModules));
        global::UnityEngine.GameObject gameObject = null;
        global::UnityEngine.MonoBehaviour.print("Random Generate for " + ship.name + "ShipM " + component);
        if (!component)
        {
            component = (ShipModules)transform.gameObject.AddComponent(typeof(ShipModules));
            var ie = transform.GetEnumerator();
            while (ie.MoveNext())
            {
                var t = (global::UnityEngine.Transform)ie.Current;
                if ((bool)t.GetComponentInChildren(typeof(ModuleBase)))
                {
                    global::UnityEngine.Object.Destroy(((ModuleBase)t.GetComponentInChildren(typeof(ModuleBase))).gameObject);
                }
            }
        }

        // This branch is always reached when component was found or just added, so the ShipModules
        // component never survives this method.
        if ((bool)component)
        {
            global::UnityEngine.Object.Destroy(component);
        }

        // Clears any module already mounted under each hardpoint before new ones are placed, so no
        // hardpoint ends up with two modules.
        var ie4 = transform.GetEnumerator();
        while (ie4.MoveNext())
        {
            var t = (global::UnityEngine.Transform)ie4.Current;
            if ((bool)t.GetComponentInChildren(typeof(ModuleBase)))
            {
                global::UnityEngine.Object.Destroy(((ModuleBase)t.GetComponentInChildren(typeof(ModuleBase))).gameObject);
            }
        }

        var ie9 = transform.GetEnumerator();
        while (ie9.MoveNext())
        {
            var val = (global::UnityEngine.Transform)ie9.Current;
            int num = 0;
            gameObject = null;
            // Hardpoint names choose the pool: "_ST", "_MT" and "_LT" draw from the turret pools,
            // and other "_S", "_M" and "_L" names draw from the Fixed pools. A name holding
            // several markers gets several modules, and only the last one is kept in gameObject.
            if (val.name.Contains("_S"))
            {
                if (val.name.Contains("_ST"))
                {
                    // Int Random.Range excludes its max, and the max here is Length, so every
                    // entry of each pool can be chosen. An empty pool throws.
                    num = global::UnityEngine.Random.Range(0, ExternalModulesSmall.Length);
                    gameObject = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesSmall[num], val.position, global::UnityEngine.Quaternion.identity);
                    gameObject.name = ExternalModulesSmall[num].name;
                }
                else
                {
                    num = global::UnityEngine.Random.Range(0, ExternalModulesSmallFixed.Length);
                    gameObject = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesSmallFixed[num], val.position, global::UnityEngine.Quaternion.identity);
                    gameObject.name = ExternalModulesSmallFixed[num].name;
                }
            }

            if (val.name.Contains("_M"))
            {
                if (val.name.Contains("_MT"))
                {
                    num = global::UnityEngine.Random.Range(0, ExternalModulesMedium.Length);
                    gameObject = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesMedium[num], val.position, global::UnityEngine.Quaternion.identity);
                    gameObject.name = ExternalModulesMedium[num].name;
                }
                else
                {
                    num = global::UnityEngine.Random.Range(0, ExternalModulesMediumFixed.Length);
                    gameObject = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesMediumFixed[num], val.position, global::UnityEngine.Quaternion.identity);
                    gameObject.name = ExternalModulesMediumFixed[num].name;
                }
            }

            if (val.name.Contains("_L"))
            {
                if (val.name.Contains("_LT"))
                {
                    num = global::UnityEngine.Random.Range(0, ExternalModulesLarge.Length);
                    gameObject = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesLarge[num], val.position, global::UnityEngine.Quaternion.identity);
                    gameObject.name = ExternalModulesLarge[num].name;
                }
                else
                {
                    num = global::UnityEngine.Random.Range(0, ExternalModulesLargeFixed.Length);
                    gameObject = (global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(ExternalModulesLargeFixed[num], val.position, global::UnityEngine.Quaternion.identity);
                    gameObject.name = ExternalModulesLargeFixed[num].name;
                }
            }

            // gameObject is reset for each hardpoint, so a hardpoint with no size marker
            // receives no module.
            if ((bool)gameObject)
            {
                gameObject.transform.position = val.position;
                gameObject.transform.parent = val;
                gameObject.transform.localRotation = global::UnityEngine.Quaternion.identity;
                // Layer 11 also turns its renderers off, except any named "MuzzleFlash".
                ChangeLayerRecursive(gameObject.transform, 11);
                if (this.transform.name == "ExteriorModules")
                    AddHoloScriptstoExternalMeshes(gameObject);
            }
        }
    }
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

            // Mymaterials must already hold at least 3 entries. Slot 0 keeps the original
            // material, slot 1 the flicker material, and slot 2 a cyan transparent copy of the
            // texture.
            switchMaterial.Mymaterials[0] = ((global::UnityEngine.MeshRenderer)components[i]).material;
            switchMaterial.Mymaterials[1] = (global::UnityEngine.Material)global::UnityEngine.Resources.Load("Materials/HologramFlicker");
            global::UnityEngine.Material material = new global::UnityEngine.Material(global::UnityEngine.Shader.Find("Transparent/Diffuse"));
            material.mainTexture = ((global::UnityEngine.MeshRenderer)components[i]).material.mainTexture;
            material.color = new global::UnityEngine.Color32(0, 213, 255, 255);
            switchMaterial.Mymaterials[2] = material;
        }
    }
    public virtual void ChangeLayerRecursive(global::UnityEngine.Transform root, int newLayer)
    {
        root.gameObject.layer = newLayer;
        // Renderers are only switched for layers 0 (shown) and 11 (hidden). Other layers change
        // the layer and leave visibility as it is.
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
            var obj = (global::UnityEngine.Transform)ie.Current;
            ChangeLayerRecursive(obj, newLayer);
        }
    }
    public virtual global::System.Collections.IEnumerator DestroyShipsChecker()
    {
        yield return new global::UnityEngine.WaitForSeconds(15);
        bool ShipExists = false;
        global::UnityEngine.GameObject ship = null;
        while (true)
        {
            ShipExists = false;
            int i = 0;
            // When an entry is removed, i is stepped back so the next entry, which shifts into
            // slot i, is not skipped.
            while (i < GeneratedHostileShips.length)
            {
                object val = GeneratedHostileShips[i];
                ship = (global::UnityEngine.GameObject)val;
                if ((bool)ship)
                {
                    // A ship with neither Enemy nor TargetGameObject is treated as out of combat.
                    // It is cleared from UnitManager before being destroyed so no list keeps a
                    // dead reference.
                    if (!((SpaceShip)ship.GetComponent(typeof(SpaceShip))).Enemy && !((SpaceShip)ship.GetComponent(typeof(SpaceShip))).TargetGameObject)
                    {
                        UnitManager.GetInstance().ClearUnitFromListALL(ship);
                        global::UnityEngine.Object.Destroy(ship);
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
            // The checker stops once no tracked ship is still fighting, and checks again every
            // CheckForPlayerTime seconds until then.
            if (!ShipExists) yield break;
            yield return new global::UnityEngine.WaitForSeconds(CheckForPlayerTime);
        }
    }
    public virtual void ToggleDetectionAlloved(bool @bool)
    {
        DetectionAlloved = @bool;
    }

    public virtual void SetShipGenerationSphere(float val)
    {
        ShipGenerationSphere = val;
    }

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
