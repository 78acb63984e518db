/*
 * Sets up a space station's localized labels and drives its timed behaviour through hand-built
 * coroutine state machines that share state only through fields of the owning station. SetLanguage
 * loads three label files, copies fixed line positions of the chosen one into label fields and
 * toolbar arrays, and takes armor side names, skills, drone texts and trade names from
 * TradeStuff's per-language lists. The start sequence starts the per-frame Looper, waits, applies
 * the saved language, caches scene objects, spawns stock once, and finally launches the 1-second
 * range check, the restock countdown and the docking loop. The departure loop launches bought
 * ships one at a time through the release point. A station flag stops a second copy of the
 * departure loop from running while one is active.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

public partial class SpaceStationEncounter : MonoBehaviour
{
    public virtual void SetLanguage(int val)
    {
        Language = val;
        // A new array is made on every call; slot 0 holds the file without a suffix, slots 1 and 2
        // the files whose names end in "1" and "2" (op_Addition on two strings concatenates them).
        LanguageFiles = new TextAsset[3];
        string labelsPath = "TextFiles/Buttons & Labels";
        LanguageFiles[0] = (TextAsset)Resources.Load(labelsPath, typeof(TextAsset));
        LanguageFiles[1] = (TextAsset)Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(labelsPath, "1"), typeof(TextAsset));
        LanguageFiles[2] = (TextAsset)Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(labelsPath, "2"), typeof(TextAsset));
        // Unity runs the started coroutine up to its first yield before returning here, so
        // ExtractData's first part runs before the labels below are read.
        StartCoroutine_Auto(ExtractData());
        // val indexes the three-element LanguageFiles array, so only 0, 1 and 2 are valid; any
        // other value throws here before the branches below are reached.
        string labelsText = LanguageFiles[val].text;
        Language = val;
        string[] lines = null;
        // "\n"[0] is the newline character, so each text line becomes one entry. The indices below
        // are zero-based line positions, and the highest one read is 735, so the chosen file needs
        // at least 736 lines.
        lines = labelsText.Split("\n"[0]);
        string[] armorLocations = null;
        // Because the array access above already rejects other values, exactly one of these three
        // branches runs and armorLocations is set before it is used at the end.
        if (Language == 0)
        {
            droneTextList = TradeStuff.droneTextList;
            armorLocations = TradeStuff.ArmorLocations;
            SkillNames = TradeStuff.Skills;
            TradeName = TradeStuff.TradeName;
        }
        if (Language == 1)
        {
            droneTextList = TradeStuff.droneTextList1;
            armorLocations = TradeStuff.ArmorLocations1;
            SkillNames = TradeStuff.Skills1;
            TradeName = TradeStuff.TradeName1;
        }
        if (Language == 2)
        {
            droneTextList = TradeStuff.droneTextList2;
            armorLocations = TradeStuff.ArmorLocations2;
            SkillNames = TradeStuff.Skills2;
            TradeName = TradeStuff.TradeName2;
        }
        // Each label field takes the whole text of one fixed line. The order of these assignments
        // does not matter, except that the six armor side fields are overwritten again at the end
        // of the method.
        Above_ = lines[3];
        AI_ = lines[1];
        Armormodifications_ = lines[15];
        Armor_ = lines[12];
        Availablemissions_ = lines[25];
        BaseCargoSpace_ = lines[28];
        Below_ = lines[34];
        Burst_ = lines[44];
        Buytoreserves_ = lines[47];
        Buy_ = lines[46];
        Cannonrotationspeed_ = lines[60];
        Cantafford_ = lines[52];
        Cantbesold_ = lines[53];
        Captains_ = lines[68];
        CargoSpace_ = lines[70];
        Close_ = lines[79];
        Cooldowntime_ = lines[95];
        Corrosive_ = lines[96];
        Cost_ = lines[99];
        CrewCaptains_ = lines[108];
        Crewinjured_ = lines[110];
        Crewnumber_ = lines[111];
        CrewXP_ = lines[112];
        Crew_ = lines[106];
        CyberAttackingAI_ = lines[118];
        CyberDefendingAI_ = lines[119];
        Damageresistance_ = lines[123];
        Damage_ = lines[121];
        Description_ = lines[135];
        Dronelimit_ = lines[152];
        DronesAmmo_ = lines[155];
        Energycost_ = lines[167];
        Energyprovided_ = lines[171];
        Energy_ = lines[165];
        EnginePower_ = lines[177];
        Explosive_ = lines[183];
        Externalhardpoints_ = lines[185];
        Firetime_ = lines[192];
        Front_ = lines[208];
        GoodsMarket_ = lines[218];
        Healcrew_ = lines[230];
        Hire_ = lines[231];
        Info_ = lines[241];
        InStock_ = lines[238];
        Intelligence_ = lines[245];
        Internalhardpoints_ = lines[247];
        Internals_ = lines[249];
        Kinetic_ = lines[257];
        Left_ = lines[270];
        Level_ = lines[271];
        Location_ = lines[275];
        Mass_ = lines[283];
        Maxcrew_ = lines[284];
        Maximumrange_ = lines[286];
        Mercantile_ = lines[288];
        Missiles_ = lines[297];
        Missionmarket_ = lines[303];
        Modulemarket_ = lines[309];
        Name_ = lines[318];
        NoAIsavailable_ = lines[327];
        NoCaptainsavailableforhire_ = lines[331];
        NoShipsavailableforhire_ = lines[339];
        Noshipselected_ = lines[337];
        Noshipsforsale_ = lines[340];
        NoShipwithinrange_ = lines[338];
        Nukes_ = lines[350];
        Operations_ = lines[355];
        OtherAwards_ = lines[357];
        Playershipcantbesold_ = lines[373];
        Poweruptime_ = lines[375];
        Radarrange_ = lines[383];
        RadarStrength_ = lines[384];
        Rear_ = lines[387];
        Refitship_ = lines[393];
        Releaseinterval_ = lines[395];
        Reloadtime_ = lines[396];
        Repairamountpermineral_ = lines[403];
        RepairArmorRate_ = lines[404];
        RepairstructureRate_ = lines[405];
        Resistances_ = lines[412];
        Right_ = lines[414];
        Sell_ = lines[434];
        ShipAis_ = lines[438];
        ShipCrew_ = lines[441];
        Shipmarket_ = lines[444];
        Shipsforhirecomewithacaptain_ = lines[451];
        Shipsforhire_ = lines[450];
        Size_ = lines[456];
        Skeletoncrew_ = lines[457];
        SKILLSMODIFIER_ = lines[460];
        Skills_ = lines[459];
        Slugs_ = lines[461];
        Solaris_ = lines[462];
        Speed_ = lines[465];
        StationCommander_ = lines[473];
        StationSolaris_ = lines[474];
        Station_ = lines[472];
        Structure_ = lines[476];
        TakeMission_ = lines[480];
        Thrusters_ = lines[492];
        Torpedoes_ = lines[500];
        Tradeamount_ = lines[502];
        TrainCrew_ = lines[503];
        Turretrotationspeed_ = lines[509];
        TypeCannon_ = lines[512];
        TypeLaser_ = lines[513];
        TypeMissile_ = lines[514];
        TypeTorpedo_ = lines[516];
        TypePlasma_ = lines[515];
        Type_ = lines[511];
        Weapons_ = lines[533];
        Weapon_ = lines[530];
        Turret_ = lines[652];
        Fixed_ = lines[651];
        Performance_ = lines[360];
        Difficultylevel_ = lines[714];
        // These tab captions are only needed to build the toolbar arrays below, so they stay local
        // instead of becoming fields.
        string firstTabLabel = lines[715];
        string weaponTab2Label = lines[258];
        string weaponTab3Label = lines[369];
        string weaponTab4Label = lines[56];
        string weaponTab5Label = lines[293];
        string weaponTab6Label = lines[499];
        string internalTab2Label = lines[583];
        string internalTab3Label = lines[716];
        string internalTab4Label = lines[576];
        string internalTab5Label = lines[717];
        string internalTab6Label = lines[399];
        string internalTab8Label = lines[154];
        string internalTab9Label = lines[187];
        string internalTab10Label = lines[575];
        string sizeTab2Label = lines[718];
        string sizeTab3Label = lines[719];
        string sizeTab4Label = lines[720];
        string shipTabLabel = lines[449];
        Fleet_ = lines[735];
        // The position in each toolbar array is the tab index; here 0 is Weapons, 1 Internals, 2
        // Armor and 3 AI.
        toolbarStrings = new string[4] { Weapons_, Internals_, Armor_, AI_ };
        toolbarStringsWeapons = new string[6] { firstTabLabel, weaponTab2Label, weaponTab3Label, weaponTab4Label, weaponTab5Label, weaponTab6Label };
        // The first tab of the weapon, internal and size toolbars shares firstTabLabel, and index
        // 6 of this toolbar reuses Structure_ rather than a caption of its own.
        toolbarStringsInternals = new string[10]
        {
        firstTabLabel,
        internalTab2Label,
        internalTab3Label,
        internalTab4Label,
        internalTab5Label,
        internalTab6Label,
        Structure_,
        internalTab8Label,
        internalTab9Label,
        internalTab10Label
        };
        toolbarStringsSize = new string[4] { firstTabLabel, sizeTab2Label, sizeTab3Label, sizeTab4Label };
        toolbarStringsFleetShip = new string[2] { shipTabLabel, Fleet_ };
        // Replaces the Front_, Rear_, Left_, Right_, Above_ and Below_ text read from the label
        // file with TradeStuff's per-language armor names; the selected list needs at least six
        // entries.
        Front_ = armorLocations[0];
        Rear_ = armorLocations[1];
        Left_ = armorLocations[2];
        Right_ = armorLocations[3];
        Above_ = armorLocations[4];
        Below_ = armorLocations[5];
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// Coroutine that runs the station's start-up in timed steps. The generator only holds the
    /// station, and each GetEnumerator call creates a fresh enumerator starting in its initial
    /// state.
    /// </summary>
    [System.Serializable]
    internal sealed class StartGenerator : GenericGenerator<WaitForSeconds>
    {
        internal SpaceStationEncounter station;

        public StartGenerator(SpaceStationEncounter _self_)
        {
            station = _self_;
        }

        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new StartEnumerator(station);
        }

        [System.Serializable]
        internal sealed class StartEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal SpaceStationEncounter station;

            public StartEnumerator(SpaceStationEncounter _self_)
            {
                station = _self_;
            }

            /// <summary>
            /// Steps run in order: the initial state, then 2, 3 and 4, each separated by the
            /// yielded WaitForSeconds. State 1 marks a finished run, and returning false tells
            /// Unity the coroutine is over.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;

                    case 2:
                        // The saved preference wins; if the key was never stored, the station's
                        // current Language is kept as the default.
                        station.Language = PlayerPrefs.GetInt("Language", station.Language);
                        station.SetLanguage(station.Language);
                        station.NormalizeMercantileMaxMinNumber();
                        station.ReleasePoint = station.transform.Find("ReleasePoint");
                        station.TradeImages = TradeStuff.GetInstance().TradeImage;
                        station.TradeResources = ((ShipCargo)station.transform.GetComponent(typeof(ShipCargo))).TradeAmount;
                        station.TradeVal = TradeStuff.TradeValue;
                        station.MyTransform = station.transform;
                        station.Station = station.gameObject;
                        station.Player = GameObject.FindGameObjectWithTag("PlayerFleet");
                        SpaceStationEncounter.FleetV = (FleetView)station.Player.GetComponent(typeof(FleetView));
                        SpaceStationEncounter.PlayerModules = GameObject.FindGameObjectWithTag("PlayerModules");
                        // A fixed capacity of 300 slots is allocated.
                        station.ShipsInRange = new GameObject[300];
                        station.transID = station.transform.GetInstanceID();
                        // The scene lookup only happens when no background was assigned. A
                        // background that was found is then detached from its parent and put on
                        // layer 0, Unity's Default layer.
                        if (!station.StationBackground && GameObject.Find("StationBackground")) { station.StationBackground = GameObject.Find("StationBackground").transform; }
                        if (station.StationBackground)
                        {
                            station.StationBackground.parent = null;
                            station.StationBackground.gameObject.layer = 0;
                        }
                        station.GatherShipsForHire();
                        station.SetWindows();
                        SpaceStationEncounter.CCam = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
                        SpaceStationEncounter.InputC = (CameraClickLookAt2)GameObject.Find("CombatCamera").transform.GetComponent(typeof(CameraClickLookAt2));
                        station.DisableShipsAndModuleForSale();
                        // A captain already assigned is kept; otherwise the component of the "Ship
                        // Captain" child is used if that child exists.
                        if (!station.StationCaptain && station.transform.Find("Ship Captain"))
                        {
                            station.StationCaptain = (Captain)station.transform.Find("Ship Captain").GetComponent(typeof(Captain));
                        }
                        // Yielding WaitForSeconds pauses this coroutine for 2 seconds before state
                        // 3 runs.
                        this._current = new WaitForSeconds(2f);
                        this._state = 3;
                        return true;

                    case 3:
                        // FirstSpawn makes the initial stock spawn and ChangeAvailableMercantile
                        // run only once per station, even if this start sequence runs again; both
                        // branches log the flag's value.
                        if (!station.FirstSpawn)
                        {
                            MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("First Spawn ", station.FirstSpawn));
                            if (station.transform.Find("TradeModules")) { station.transform.Find("TradeModules").SendMessage("SpawnStuff", SendMessageOptions.DontRequireReceiver); }
                            if (station.transform.Find("TradeShips")) { station.transform.Find("TradeShips").SendMessage("SpawnStuff", SendMessageOptions.DontRequireReceiver); }
                            station.ChangeAvailableMercantile();
                            station.FirstSpawn = true;
                        }
                        else { MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("First Spawn ", station.FirstSpawn)); }
                        // The two named coroutines are stopped here, one second before state 4
                        // starts them again.
                        station.StopCoroutine("TradeStuffTicker");
                        station.StopCoroutine("HandleShipDock");
                        this._current = new WaitForSeconds(1f);
                        this._state = 4;
                        return true;

                    case 4:
                        // TickTock runs the 1 s range check, TradeStuffTicker the restock
                        // countdown, and HandleShipDock the ships' docking.
                        station.StartCoroutine_Auto(station.TickTock());
                        station.StartCoroutine_Auto(station.TradeStuffTicker());
                        station.StartCoroutine_Auto(station.HandleShipDock());
                        this._current = null;
                        this._state = 1;
                        return false;

                    // First MoveNext: the per-frame Looper is started before the 3-second wait, so
                    // it is already running when the language and cached references are set up in
                    // state 2.
                    default:
                        station.StartCoroutine_Auto(station.Looper());
                        this._current = new WaitForSeconds(3f);
                        this._state = 2;
                        return true;
                }
            }
        }
    }

    /// <summary>
    /// Restock countdown coroutine that ticks once per second and respawns the station's trade
    /// stock whenever the timer runs out.
    /// </summary>
    [System.Serializable]
    internal sealed class TradeStuffTickerGenerator : GenericGenerator<WaitForSeconds>
    {
        internal SpaceStationEncounter station;

        public TradeStuffTickerGenerator(SpaceStationEncounter _self_)
        {
            station = _self_;
        }

        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TradeStuffTickerEnumerator(station);
        }

        [System.Serializable]
        internal sealed class TradeStuffTickerEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// minutes and seconds hold the split of the last tick's remaining time and are used to
            /// build niceTime.
            /// </summary>
            internal int minutes;
            internal int seconds;
            internal SpaceStationEncounter station;

            public TradeStuffTickerEnumerator(SpaceStationEncounter _self_)
            {
                station = _self_;
            }

            public override bool MoveNext()
            {
                if (this._state == 1)
                {
                    return false;
                }
                // State 2 is only entered after a deferred respawn, so a respawn that was
                // postponed is retried even though the timer is no longer counting down.
                if (this._state == 2 || station.CurrentTimeLeft <= 0)
                {
                    // While the station menu is open, no respawn happens and the countdown stays
                    // frozen; the coroutine rechecks every 10 seconds.
                    if (station.ShowStationMenu)
                    {
                        this._current = new WaitForSeconds(10f);
                        this._state = 2;
                        return true;
                    }
                    // A respawn resends RespawnObjects to the TradeModules and TradeShips children
                    // if present, resets the timer, reshuffles mercantile availability and may top
                    // up the station's money.
                    MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition(station.transform.name, " Respawning "));
                    if (station.transform.Find("TradeModules")) { station.transform.Find("TradeModules").SendMessage("RespawnObjects", SendMessageOptions.DontRequireReceiver); }
                    if (station.transform.Find("TradeShips")) { station.transform.Find("TradeShips").SendMessage("RespawnObjects", SendMessageOptions.DontRequireReceiver); }
                    station.CurrentTimeLeft = (int)SpaceStationEncounter.RespawnEveryMin;
                    station.ChangeAvailableMercantile();
                    // Money is only replaced when it has fallen below half of StartMoney; for
                    // example, with StartMoney 10000 and Money 4000 it becomes a random value from
                    // 6000 to 10000.
                    if (!(station.Money >= station.StartMoney * 0.5f))
                    {
                        station.Money = (int)(station.StartMoney * Random.Range(0.6f, 1f));
                    }
                }
                // Example: a value of 300 becomes 299, so minutes = 4 and seconds = 299 - 240 =
                // 59, giving "4:59". Seconds are not zero-padded, so 64 shows as "1:4".
                station.CurrentTimeLeft -= 1;
                minutes = Mathf.FloorToInt(station.CurrentTimeLeft / 60);
                seconds = Mathf.FloorToInt(station.CurrentTimeLeft - minutes * 60);
                station.niceTime = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(minutes, ":"), seconds);
                this._current = new WaitForSeconds(1f);
                this._state = 3;
                return true;
            }
        }
    }

    /// <summary>
    /// Per-frame coroutine for the open station menu and the trader price modifier.
    /// </summary>
    [System.Serializable]
    internal sealed class LooperGenerator : GenericGenerator<object>
    {
        internal SpaceStationEncounter station;

        public LooperGenerator(SpaceStationEncounter _self_)
        {
            station = _self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new LooperEnumerator(station);
        }

        [System.Serializable]
        internal sealed class LooperEnumerator : GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Loop variables are enumerator fields so they survive between MoveNext calls; each
            /// frame reassigns them before use.
            /// </summary>
            internal Transform playerModules;
            internal GameObject unit;
            internal ModuleBase module;
            internal System.Collections.IEnumerator unitEnumerator;
            internal Transform moduleTransform;
            internal System.Collections.IEnumerator moduleEnumerator;
            internal int index;
            internal Component[] unitModules;
            internal int moduleCount;
            internal SpaceStationEncounter station;

            public LooperEnumerator(SpaceStationEncounter _self_)
            {
                station = _self_;
            }

            /// <summary>
            /// Each frame yields null and sets state 2, never 1, so this loop runs for the
            /// station's whole lifetime.
            /// </summary>
            public override bool MoveNext()
            {
                if (this._state == 1)
                {
                    return false;
                }
                if (station.ShowStationMenu)
                {
                    // In debug builds or the editor, holding Right Shift and pressing O asks the
                    // trade children to add every module and ship.
                    if (Debug.isDebugBuild || Application.isEditor)
                    {
                        if (Input.GetKey(KeyCode.RightShift) && Input.GetKeyDown(KeyCode.O))
                        {
                            station.transform.Find("TradeModules").SendMessage("AddAllModules", SendMessageOptions.DontRequireReceiver);
                            station.transform.Find("TradeShips").SendMessage("AddAllShips", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    SpaceStationEncounter.InputC.MouseOver2dGUI();
                    // Escape closes the menu. It restores camera input, tells the camera the shop
                    // closed, updates the station background, closes all inventories and
                    // re-enables the main GUI.
                    if (Input.GetKeyDown("escape"))
                    {
                        station.ShowStationMenu = false;
                        if (GameObject.Find("StationAmbience")) { GameObject.Find("StationAmbience").SendMessage("StopAudio", SendMessageOptions.DontRequireReceiver); }
                        GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
                        GameObject.Find("CombatCamera").SendMessage("ShopClosed");
                        station.setStationBackground(station.ShowStationMenu);
                        station.transform.SendMessage("CloseAllInventory", SendMessageOptions.DontRequireReceiver);
                        GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
                        GameObject.Find("Gui").transform.SendMessage("EnableGUI");
                    }
                    // PlayerModules is the static object found by the start sequence; its children
                    // are the player's stored modules.
                    playerModules = PlayerModules.transform;
                    if (playerModules)
                    {
                        // Both lists are rebuilt from scratch every frame while the menu is open.
                        station.AllModules = new UnityScript.Lang.Array();
                        station.AllShipModules = new UnityScript.Lang.Array();
                        unitEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
                        while (unitEnumerator.MoveNext())
                        {
                            unit = (GameObject)unitEnumerator.Current;
                            // Only units whose ShipType value is above 2 are listed. Each one is
                            // followed by the game objects of all ModuleBase components found in
                            // it or its children.
                            if ((int)((ShipStats)unit.GetComponent(typeof(ShipStats))).ShipType > 2)
                            {
                                station.AllShipModules.push(unit);
                                UnityScript.Lang.UnityRuntimeServices.Update(unitEnumerator, unit);
                                index = 0;
                                unitModules = unit.GetComponentsInChildren(typeof(ModuleBase));
                                moduleCount = unitModules.Length;
                                for (; index < moduleCount; index++)
                                {
                                    station.AllShipModules.push(((ModuleBase)unitModules[index]).gameObject);
                                }
                            }
                        }
                        // Both fields now refer to the same array, so the station and stored
                        // modules pushed below also appear through AllShipModules.
                        station.AllModules = station.AllShipModules;
                        station.AllModules.push(station.gameObject);
                        moduleEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(playerModules);
                        while (moduleEnumerator.MoveNext())
                        {
                            moduleTransform = (Transform)moduleEnumerator.Current;
                            station.AllModules.push(moduleTransform.gameObject);
                            UnityScript.Lang.UnityRuntimeServices.Update(moduleEnumerator, moduleTransform);
                        }
                    }
                }
                // Runs whether or not the menu is open, as long as the player is in range.
                if (station.PlayerWithinRangeBool)
                {
                    station.CalcGuiPos();
                    if (GameObject.Find("PlayerManager"))
                    {
                        if ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)))
                        {
                            station.PlayerCaptain = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCapt;
                            if (station.PlayerCaptain)
                            {
                                // Each Trader point lowers prices by 0.5 percent; for example,
                                // Trader 20 gives 1 - 20 * 0.5 / 100 = 0.9. When no PlayerManager
                                // exists, PriceMod keeps its last value.
                                station.PriceMod = 1f - station.PlayerCaptain.Trader * 0.5f / 100;
                            }
                            else { station.PriceMod = 1f; }
                        }
                        else { station.PriceMod = 1f; }
                    }
                }
                this._current = null;
                this._state = 2;
                return true;
            }
        }
    }

    /// <summary>
    /// Range check coroutine that runs once per second.
    /// </summary>
    [System.Serializable]
    internal sealed class TickTockGenerator : GenericGenerator<WaitForSeconds>
    {
        internal SpaceStationEncounter station;

        public TickTockGenerator(SpaceStationEncounter _self_)
        {
            station = _self_;
        }

        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TickTockEnumerator(station);
        }

        [System.Serializable]
        internal sealed class TickTockEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal SpaceStationEncounter station;

            public TickTockEnumerator(SpaceStationEncounter _self_)
            {
                station = _self_;
            }

            /// <summary>
            /// Repeats every second with no end state: it yields a 1-second wait and sets state 2
            /// each time.
            /// </summary>
            public override bool MoveNext()
            {
                if (this._state == 1)
                {
                    return false;
                }
                if (station.StationActive)
                {
                    // The in-range flag read here is still the one from the previous tick, because
                    // PlayerWithinRange only refreshes it below.
                    if (station.PlayerWithinRangeBool) { station.ModdableShipsWithinRange(); }
                    // Cargo amounts are re-read from the ShipCargo component each second while the
                    // station is active.
                    station.TradeResources = ((ShipCargo)station.transform.GetComponent(typeof(ShipCargo))).TradeAmount;
                }
                station.PlayerWithinRange();
                this._current = new WaitForSeconds(1f);
                this._state = 2;
                return true;
            }
        }
    }

    /// <summary>
    /// Departure coroutine that flies each bought ship in BuyShipArray out through ReleasePoint and
    /// hands it to the player's fleet.
    /// </summary>
    [System.Serializable]
    internal sealed class HandleDepartGenerator : GenericGenerator<object>
    {
        internal SpaceStationEncounter station;

        public HandleDepartGenerator(SpaceStationEncounter _self_)
        {
            station = _self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new HandleDepartEnumerator(station);
        }

        [System.Serializable]
        internal sealed class HandleDepartEnumerator : GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// originalSpeedModifier and speedStored remember a ship's speed modifier before the
            /// 3.5 boost so it can be restored. departurePoint, proximityRadius and departureTarget
            /// are working values for choosing where the ship goes next.
            /// </summary>
            internal float originalSpeedModifier;
            internal bool speedStored;
            internal Vector3 departurePoint;
            internal float proximityRadius;
            internal Vector3 departureTarget;
            internal SpaceStationEncounter station;

            public HandleDepartEnumerator(SpaceStationEncounter _self_)
            {
                station = _self_;
            }

            /// <summary>
            /// Advances once per frame by yielding null. It ends only when nothing is left to
            /// launch.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;

                    case 2:
                        break;

                    default:
                        // HandleDepartBool means another departure loop is already active, so a
                        // second start exits at once without touching any state.
                        if (station.HandleDepartBool)
                        {
                            return false;
                        }
                        originalSpeedModifier = 1f;
                        speedStored = false;
                        station.HandleDepartBool = true;
                        // The save manager's temp-save flag is set to true for the whole run and
                        // set back to false when the queue empties.
                        GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", true);
                        break;
                }
                // The loop continues while ships are queued or one is still on its way out.
                if (station.BuyShipArray.length > 0 || station.TheDeparted)
                {
                    // A new ship is only taken when none is departing and the launch step has not
                    // run; Pop takes the last element of the queue.
                    if (!station.TheDeparted && !station.OutStep1)
                    {
                        station.TheDeparted = station.BuyShipArray.Pop() as GameObject;
                        station.BuyShipFunc(station.TheDeparted);
                        ((SpaceShip)station.TheDeparted.GetComponent(typeof(SpaceShip))).CurrentState = State.Neutral;
                        ((SpaceShip)station.TheDeparted.GetComponent(typeof(SpaceShip))).BehavioralState = State.Neutral;
                        ((SpaceShip)station.TheDeparted.GetComponent(typeof(SpaceShip))).AutomaticTargeting = false;
                        // The ship is made a neutral, non-auto-targeting player unit, gets the
                        // "Player" tag and is registered with UnitManager before it moves.
                        station.TheDeparted.SendMessage("AddMovePlane", "Player");
                        station.TheDeparted.SendMessage("CicleStance", WStance.Neutral);
                        station.TheDeparted.tag = "Player";
                        station.TheDeparted.SendMessage("SetTag", "Player");
                        UnitManager.GetInstance().AddShipUnit(station.TheDeparted);
                        // OpenDoorFunc2 is called with true at launch and with false once the ship
                        // is within 40 units; OutStep1 and OutStep2 make each call happen once per
                        // ship.
                        station.OpenDoorFunc2(true);
                        station.OutStep1 = true;
                    }
                    if (station.TheDeparted)
                    {
                        // The ship is turned to face ReleasePoint every frame until it is handed
                        // off.
                        station.TheDeparted.transform.LookAt(station.ReleasePoint);
                        if (Vector3.Distance(station.TheDeparted.transform.position, station.ReleasePoint.position) < 40 && !station.OutStep2)
                        {
                            station.OpenDoorFunc2(false);
                            station.OutStep2 = true;
                        }
                        // Farther than 20 units away, the ship keeps flying toward the release
                        // point; within 20 it is released.
                        if (Vector3.Distance(station.TheDeparted.transform.position, station.ReleasePoint.position) >= 20)
                        {
                            // A ship that was deactivated on the way is dropped, and the launch
                            // flags are reset so the next queued ship can go.
                            if (!station.TheDeparted.activeSelf)
                            {
                                station.TheDeparted = null;
                            }
                            if (station.TheDeparted)
                            {
                                station.TheDeparted.SendMessage("SetTargetDirection", station.ReleasePoint.position);
                                // The ship's own speed modifier is saved only on the first boosted
                                // frame, so the 3.5 boost is never saved as the original.
                                if (!speedStored)
                                {
                                    originalSpeedModifier = ((ShipStats)station.TheDeparted.GetComponent(typeof(ShipStats))).SpeedModifer;
                                    speedStored = true;
                                }
                                ((ShipStats)station.TheDeparted.GetComponent(typeof(ShipStats))).SpeedModifer = 3.5f;
                            }
                            else
                            {
                                station.OutStep1 = false;
                                station.OutStep2 = false;
                            }
                        }
                        else
                        {
                            ((ShipStats)station.TheDeparted.GetComponent(typeof(ShipStats))).SpeedModifer = originalSpeedModifier;
                            speedStored = false;
                            ((SpaceShip)station.TheDeparted.GetComponent(typeof(SpaceShip))).ToggleColliders(true);
                            ((SpaceShip)station.TheDeparted.GetComponent(typeof(SpaceShip))).CheckForProximityTrigger(true);
                            // The target is a random point on a sphere of radius 150 centred 200
                            // units ahead of the ship, so it lies between 50 and 350 units away.
                            departurePoint = station.TheDeparted.transform.position + station.TheDeparted.transform.forward * 200f;
                            proximityRadius = ((SpaceShip)station.TheDeparted.GetComponent(typeof(SpaceShip))).ProxSphereSize;
                            departureTarget = Random.onUnitSphere * 150f + departurePoint;
                            // New points are drawn for as long as any collider overlaps a sphere
                            // of the ship's proximity radius at that point.
                            while (Physics.CheckSphere(departureTarget, proximityRadius))
                            {
                                departureTarget = Random.onUnitSphere * 150f + departurePoint;
                            }
                            station.TheDeparted.SendMessage("SetDepartueTargetDirection", departureTarget);
                            station.TheDeparted = null;
                            station.OutStep1 = false;
                            station.OutStep2 = false;
                        }
                        // A ship still in flight is dropped early if it was moved under
                        // "ShipReserves" or lost its "Player" tag; in both cases its speed is
                        // restored first.
                        if (station.TheDeparted)
                        {
                            if (station.TheDeparted.transform.parent && station.TheDeparted.transform.parent.name == "ShipReserves")
                            {
                                ((ShipStats)station.TheDeparted.GetComponent(typeof(ShipStats))).SpeedModifer = originalSpeedModifier;
                                speedStored = false;
                                ((SpaceShip)station.TheDeparted.GetComponent(typeof(SpaceShip))).ToggleColliders(true);
                                ((SpaceShip)station.TheDeparted.GetComponent(typeof(SpaceShip))).CheckForProximityTrigger(true);
                                station.TheDeparted = null;
                                station.OutStep1 = false;
                                station.OutStep2 = false;
                            }
                            if (station.TheDeparted && station.TheDeparted.tag != "Player")
                            {
                                ((ShipStats)station.TheDeparted.GetComponent(typeof(ShipStats))).SpeedModifer = originalSpeedModifier;
                                speedStored = false;
                                station.TheDeparted = null;
                                station.OutStep1 = false;
                                station.OutStep2 = false;
                            }
                        }
                    }
                    // Once no ship is in flight, the flags are cleared so the next frame can take
                    // a new ship from the queue.
                    if (!station.TheDeparted)
                    {
                        speedStored = false;
                        station.OutStep1 = false;
                        station.OutStep2 = false;
                    }
                }
                else
                {
                    // Queue empty and no ship in flight: the temp-save flag is set to false, the
                    // guard flag is cleared so a later start can run, and the coroutine ends.
                    GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", false);
                    station.HandleDepartBool = false;
                    return false;
                }
                this._current = null;
                this._state = 2;
                return true;
            }
        }
    }

    [System.Serializable]
    internal sealed partial class HandleShipDockGenerator : GenericGenerator<object>
    {
        internal SpaceStationEncounter station;

        public HandleShipDockGenerator(SpaceStationEncounter _self_)
        {
            station = _self_;
        }

        /// <summary>
        /// Each start gets a new enumerator, so step1 and step2 begin as false every time.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new HandleShipDockEnumerator(station);
        }

        [System.Serializable]
        internal sealed partial class HandleShipDockEnumerator : GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal bool step1;
            internal bool step2;
            internal SpaceStationEncounter station;

            public HandleShipDockEnumerator(SpaceStationEncounter _self_)
            {
                station = _self_;
            }
        }
    }
}
