/*
 * Runs the station's ship market: two immediate-mode GUI panels list the ships the player can sell
 * and the ships the station offers, and the other methods carry out those trades. Buying either
 * queues a ship in BuyShipArray for the HandleDepart coroutine, or, when the fleet is at its cap,
 * parks it disabled under the ShipReserves holder. HandleDepart launches queued ships one at a
 * time through the spawn and release points. Selling moves money from the station's Money to the
 * player's FleetInventory and returns the ship to the station's TradeShips holder, either whole
 * from reserves or as a fresh prefab copy fitted by PrepShip. Both panels share the selected-ship
 * fields that drive the detail view, and both open and close GUILayout areas, so they must be
 * called from OnGUI.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public partial class SpaceStationEncounter : MonoBehaviour
{
    public virtual void  ShipPlayerTrade ()
    {
        // Draws the player-side list: the ships in range plus the children of the ShipReserves
        // holder, each with name, type, an Info toggle, a price and, where allowed, a Sell button.
        GUILayout.BeginArea(TradeShipPwindowRect, string.Empty, "AreaBack");
        GameObject station = Station;
        int inventoryMoney = ((FleetInventory) Player.GetComponent(typeof(FleetInventory))).Money;
        Array list = new Array();
        // ShipsInRange is copied first and reserve ships are appended, so ships in space are
        // listed above reserve ships.
        System.Array.ForEach(ShipsInRange, delegate(GameObject o) { list.push(o); });
        foreach ( Transform reserveShip in GameObject.Find("ShipReserves").transform)
        {
            list.push(reserveShip.gameObject);
        }
        // The scroll position is kept in a field so it persists between OnGUI calls.
        scrollViewVectorSpaceShipSSPT = GUILayout.BeginScrollView(scrollViewVectorSpaceShipSSPT);
        GUILayout.BeginVertical();
        for(int i = 0; i < list.length; i++)
        {
           // Entries that test false, such as null, get no row.
           if (Boo.Lang.Runtime.RuntimeServices.ToBool(list[i]))
           {
            GUILayout.BeginHorizontal();
            GameObject ship = (list[i] as GameObject);
            GUILayout.BeginVertical();
            GUILayout.Label(((ShipStats) ship.transform.GetComponent(typeof(ShipStats))).Name, "Label1");
            GUILayout.Label(((ShipStats) ship.transform.GetComponent(typeof(ShipStats))).ShipTypeString + string.Empty);
            GUILayout.Label(((ShipStats) ship.transform.GetComponent(typeof(ShipStats))).TypeName);
            GUILayout.EndVertical();
            GUILayout.BeginVertical();
            // Pressing Info on the ship that is already selected flips the detail view and clears
            // the selection; pressing it on another ship selects that ship's stats, cargo and
            // image and forces the view on.
            if (GUILayout.Button(Info_ ))
            {
                if (SelectedTradeShipStats == (ship.GetComponent(typeof(ShipStats)) as ShipStats))
                {
                    ShowStationShipDetail = ShowStationShipDetail == false;
                    SelectedTradeShipStats = null;
                    SelectedTradeShipCargo = null;
                    SelectedShipImage = null;
                }
                else
                {
                    SelectedTradeShipStats = ((ship.transform.GetComponent(typeof(ShipStats)) as ShipStats));
                    SelectedTradeShipCargo = ((ship.transform.GetComponent(typeof(ShipCargo)) as ShipCargo));
                    ShowStationShipDetail = true;
                    SelectedShipImage = (ship.transform.GetComponent(typeof(FactoryInfo)) as FactoryInfo).image;
                }
            }
            // Sale price is the hull cost scaled by the hull's hitpoint factor, plus each module's
            // cost scaled by its structure factor, then the station modifiers. Example: a hull of
            // 1000 at factor 0.5 gives 500, one module of 200 at 0.75 adds 150, and modifiers of
            // 1.2 × 0.5 turn 650 into 390. Each (int) cast truncates, so fractions are dropped at
            // every step.
            int Price = 0;
            if (((ship.GetComponent(typeof(SpaceShip)) as SpaceShip).Sellable))
            {
                Price = (int) ((ship.GetComponent(typeof(FactoryInfo)) as FactoryInfo).BaseBuyCost * (ship.GetComponent(typeof(ShipStats)) as ShipStats).GetPercentHitpoints());
                // The true argument includes inactive children; only entries whose object also
                // carries a ModuleBase add to the price.
                foreach(FactoryInfo module in ship.GetComponentsInChildren(typeof(FactoryInfo ),true))
                {
                    if (module.GetComponent(typeof(ModuleBase)))
                    {
                        Price = (int) ( Price + module.BaseBuyCost * (module.GetComponent(typeof(ModuleBase)) as ModuleBase).GetStructurePerc() );
                    }
                }
                Price = (int) ( Price * (PriceMod * ModuleAndShipPriceModBuy ) );
                GUILayout.Label(Cost_ + ": " + Price);
            }
            else
            {
                GUILayout.Label(Cantbesold_ );
            }
            GUILayout.EndVertical();
            // The Sell button is hidden for unsellable ships and for the ship PlayerHandler holds
            // as PlayerShip.
            if (((ship.GetComponent(typeof(SpaceShip)) as SpaceShip).Sellable) && ship != (GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)) as PlayerHandler).PlayerShip.gameObject)
            {
                    if (GUILayout.Button(Sell_))
                    {
                        GameObject BuyShip2 = list[i] as GameObject;
                        // The station's own Money must cover the price; if it doesn't, the click
                        // does nothing.
                        if (Money >= Price)
                        {
                            // A captain is moved under the fleet's Captains holder before the
                            // sale, so it stays with the fleet while the ship goes to the station.
                            if (BuyShip2.transform.Find("Ship Captain"))
                            {
                                Transform captain = BuyShip2.transform.Find("Ship Captain");
                                captain.parent = (GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains").transform);
                            }
                            SellShipFunc(BuyShip2, Price);
                        }
                    }
            }
            GUILayout.EndHorizontal();
           }
        }
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    public virtual void  SpaceShipSpaceStationTrade ()
    {
        // Draws the station-side list from the children of the TradeShips holder, with Info, price
        // and a Buy or Buy-to-reserves button for each ship.
        GUILayout.BeginArea(TradeShipSwindowRect, string.Empty, "AreaBack");;
        GameObject station = Station;
        if (!station.transform.Find("TradeShips"))
        {
            GUILayout.Label(Noshipsforsale_ );
        }
        else
        {
            Transform tradeshipsTransform = station.transform.Find("TradeShips");
            Array list = new Array();
            foreach (Transform tradeShip in tradeshipsTransform)
            {
                list.push(tradeShip.gameObject);
            }
            scrollViewVectorSpaceShipSST = GUILayout.BeginScrollView(scrollViewVectorSpaceShipSST);
            GUILayout.BeginVertical();
            for(int i = 0; i < list.length; i++)
            {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(list[i]))
                {
                    GUILayout.BeginHorizontal();
                    GameObject ship = (list[i] as GameObject);
                    GUILayout.BeginVertical();
                    GUILayout.Label(((ShipStats) ship.GetComponent(typeof(ShipStats))).Name, "Label1");
                    GUILayout.Label(((ShipStats) ship.GetComponent(typeof(ShipStats))).ShipTypeString + string.Empty);
                    GUILayout.Label(((ShipStats) ship.GetComponent(typeof(ShipStats))).TypeName);
                    GUILayout.EndVertical();
                    GUILayout.BeginVertical();
                    if (GUILayout.Button(Info_ ))
                    {
                        // LocalizationID is read by name through the runtime helper and unboxed to
                        // an int. SetLanguageForShips returns an array whose first element becomes
                        // the ship's FactoryInfo name and whose second becomes its description.
                        object LocalizationIDunity = UnityRuntimeServices.GetProperty(ship.transform.GetComponent("FactoryInfo"), "LocalizationID");
                        var LocalizationID = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(LocalizationIDunity);
                        Array LanguageStrings = SetLanguageForShips( LocalizationID);
                        (ship.transform.GetComponent(typeof(FactoryInfo)) as FactoryInfo).Name = LanguageStrings[0] as string;
                        (ship.transform.GetComponent(typeof(FactoryInfo)) as FactoryInfo).Description = LanguageStrings[1] as string;
                        if (SelectedTradeShipStats == (ship.GetComponent(typeof(ShipStats)) as ShipStats))
                        {
                            ShowStationShipDetail = ShowStationShipDetail == false;
                            SelectedTradeShipStats = null;
                            SelectedTradeShipCargo = null;
                            SelectedShipImage = null;
                        }
                        else
                        {
                            SelectedTradeShipStats = (ship.GetComponent(typeof(ShipStats)) as ShipStats);
                            SelectedTradeShipCargo = (ship.GetComponent(typeof(ShipCargo)) as ShipCargo);
                            ShowStationShipDetail = true;
                            SelectedShipImage = (ship.GetComponent(typeof(FactoryInfo)) as FactoryInfo).image;
                        }
                    }
                    int Price2 = 0;
                    
                    if (((ship.GetComponent(typeof(SpaceShip)) as SpaceShip).Sellable))
                    {
                        // Station ships are priced at full cost with no condition factor. Example:
                        // a hull costing 1000 with one module costing 200 gives 1200 before the
                        // modifiers. GetComponentsInChildren also returns the ship's own
                        // FactoryInfo, which is skipped so the hull is counted once.
                        Price2 = (ship.GetComponent(typeof(FactoryInfo)) as FactoryInfo).BaseBuyCost;
                        foreach(FactoryInfo module2 in ship.GetComponentsInChildren(typeof(FactoryInfo ),true))
                        if (module2.gameObject != ship)
                        Price2 = Price2 + module2.BaseBuyCost;
                         
                        // Example: 1200 with modifiers of 1.5 × 0.8 becomes 1440; the cast drops
                        // any fraction.
                        Price2 = (int) (  Price2 * ( PriceMod * ModuleAndShipPriceModBuy ) );
                        GUILayout.Label(Cost_ + ": " + Price2);
                    }
                    else
                    {
                        GUILayout.Label(Cantbesold_ );
                    }
                    GUILayout.EndVertical();
                    GameObject BuyShip3;
                    // Ships already queued in BuyShipArray but not yet launched count against the
                    // cap. Example: with a cap of 10, 8 ships in the fleet and 1 queued give 9 <
                    // 10, so a normal Buy is offered; with 2 queued the sum is 10 and only Buy to
                    // reserves is offered.
                    if (UnitManager.GetInstance().GetPlayerShipsnumber() + BuyShipArray.length < GameSettings.GetInstance().MaxPlayerShipNumber)
                    {
                        // When the player's FleetInventory can't pay, a Cantafford button is drawn
                        // and its click is ignored.
                        if (((Player.GetComponent(typeof(FleetInventory)) as FleetInventory)).Money >= Price2)
                        {
                            if (GUILayout.Button(Buy_ ))
                            {
                                BuyShip3 = list[i] as GameObject;
                                // Funds are checked again on the click before money moves from the
                                // player's FleetInventory to the station's Money.
                                if (((Player.GetComponent(typeof(FleetInventory)) as FleetInventory)).Money >= Price2)
                                {
                                    Money += Price2;
                                    ((Player.GetComponent(typeof(FleetInventory)) as FleetInventory)).Money = ((Player.GetComponent(typeof(FleetInventory)) as FleetInventory)).Money - Price2;
                                    if (BuyShip3.transform.Find("Ship Captain"))
                                    {
                                        // Any captain aboard the bought ship is destroyed rather
                                        // than carried into the player's fleet.
                                        Destroy(BuyShip3.transform.Find("Ship Captain").gameObject);
                                    }
                                    // The ship is queued and HandleDepart is started; if the
                                    // coroutine is already running, this call returns at once and
                                    // the running loop picks the ship up.
                                    BuyShipArray.Add(BuyShip3);
                                    StartCoroutine(HandleDepart());
                                    // Detaching the ship from TradeShips keeps it off this list
                                    // from the next frame on while it waits in the queue.
                                    BuyShip3.transform.parent = null;
                                }
                            }
                        }
                        else
                        {
                            GUILayout.Button(Cantafford_);
                        }
                    }
                    else
                    {
                        if (((Player.GetComponent(typeof(FleetInventory)) as FleetInventory)).Money >= Price2)
                        {
                            if (GUILayout.Button(Buytoreserves_))
                            {
                                BuyShip3 = list[i] as GameObject;
                                if (((Player.GetComponent(typeof(FleetInventory)) as FleetInventory)).Money >= Price2)
                                {
                                    Money += Price2;
                                    ((Player.GetComponent(typeof(FleetInventory)) as FleetInventory)).Money = ((Player.GetComponent(typeof(FleetInventory)) as FleetInventory)).Money - Price2;
                                    if (BuyShip3.transform.Find("Ship Captain"))
                                    {
                                        Destroy(BuyShip3.transform.Find("Ship Captain").gameObject);
                                    }
                                    // These steps match SendToReserves: the ship leaves the unit
                                    // lists, is tagged Player, is parked at the ShipReserves
                                    // origin, gets a save ID, is disabled and is then recorded in
                                    // FleetView's reserve list.
                                    UnitManager.GetInstance().ClearUnitFromListALL(BuyShip3);
                                    BuyShip3.tag = "Player";
                                    BuyShip3.transform.parent = GameObject.Find("ShipReserves").transform;
                                    BuyShip3.transform.localPosition = Vector3.zero;
                                    if (!(BuyShip3.GetComponent(typeof(SaveGameID)) as SaveGameID))
                                    {
                                        BuyShip3.AddComponent(typeof(SaveGameID));
                                    }
                                    (BuyShip3.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID = -100;
                                    StartCoroutine((BuyShip3.GetComponent(typeof(SaveGameID)) as SaveGameID).GetId());
                                    BuyShip3.SetActive(false);
                                    ((GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView)) as FleetView)).ShipsInReserve.Add(BuyShip3);
                                }
                            }
                        }
                        else
                        {
                            GUILayout.Button(Cantafford_);
                        }
                    }
                    GUILayout.EndHorizontal();
                }
            }
            GUILayout.EndVertical();
            GUILayout.EndScrollView();
        }
        GUILayout.EndArea();
    }

    /// <summary>
    /// Places a bought ship in space at the station's SpawnPoint and steers it toward ReleasePoint.
    /// If the fleet is already at its cap, the ship goes to reserves instead and nothing else here
    /// runs. HandleDepart calls this for each ship it pops.
    /// </summary>
    public virtual void  BuyShipFunc ( GameObject BuyShip2 )
    {
        if (UnitManager.GetInstance().GetPlayerShipsnumber() >= GameSettings.GetInstance().MaxPlayerShipNumber)
        {
            SendToReserves(BuyShip2);
            return;
        }
        // SpawnPoint falls back to the station's own transform when no child of that name exists.
        SpawnPoint = transform.Find("SpawnPoint");
        ReleasePoint = transform.Find("ReleasePoint");
        if (!SpawnPoint)
        {
            SpawnPoint = transform;
        }
        BuyShip2.transform.parent = null;
        // The ship is made non-kinematic with zero velocity, so it starts at rest under physics
        // control.
        BuyShip2.rigidbody.isKinematic = false;
        BuyShip2.rigidbody.velocity = Vector3.zero;
        // A SaveGameID is added if missing, and its GetId coroutine is started only after the ship
        // is activated.
        if (!(BuyShip2.GetComponent(typeof(SaveGameID)) as SaveGameID))
        {
            BuyShip2.AddComponent(typeof(SaveGameID));
        }
        (BuyShip2.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID = -100;
        print ("Setting Ship Active");
        BuyShip2.SetActive(true);
        StartCoroutine((BuyShip2.GetComponent(typeof(SaveGameID)) as SaveGameID).GetId());
        (BuyShip2.GetComponent(typeof(SpaceShip)) as SpaceShip).ToggleColliders(false);
        // Colliders stay off until HandleDepart turns them back on within 20 units of
        // ReleasePoint.
        BuyShip2.transform.position = SpawnPoint.position;
        BuyShip2.transform.rotation = SpawnPoint.rotation;
        (BuyShip2.GetComponent(typeof(SpaceShip)) as SpaceShip).CheckForProximityTrigger(false);
        BuyShip2.transform.position = SpawnPoint.position;
        BuyShip2.transform.rotation = SpawnPoint.rotation;
        (BuyShip2.GetComponent(typeof(CombatLayerChanger)) as CombatLayerChanger).enabled = true;
        // SendMessage reaches any component on the ship that has a method of that name; under the
        // default options, a message with no receiver logs an error.
        BuyShip2.SendMessage("SetTargetDirection", ReleasePoint.position);
        BuyShip2.SendMessage("GatherModules");
        BuyShip2.SendMessage("ClearCargo");
    }

    /// <summary>
    /// Parks a ship in reserves: drops its captain, removes it from the UnitManager lists, tags it
    /// Player, moves it to the ShipReserves origin, gives it a save ID, disables it and adds it to
    /// FleetView's reserve list.
    /// </summary>
    public virtual void  SendToReserves ( GameObject ship )
    {
        if (ship.transform.Find("Ship Captain"))
        {
            Destroy(ship.transform.Find("Ship Captain").gameObject);
        }
        UnitManager.GetInstance().ClearUnitFromListALL(ship);
        ship.tag = "Player";
        ship.transform.parent = GameObject.Find("ShipReserves").transform;
        ship.transform.localPosition = Vector3.zero;
        if (!(ship.GetComponent(typeof(SaveGameID)) as SaveGameID))
        {
            ship.AddComponent(typeof(SaveGameID));
        }
        (ship.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID = -100;
        StartCoroutine((ship.GetComponent(typeof(SaveGameID)) as SaveGameID).GetId());
        ship.SetActive(false);
        ((GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView)) as FleetView)).ShipsInReserve.Add(ship);
    }

    /// <summary>
    /// Launches queued ships one at a time, one step per frame, keeping its progress in fields.
    /// TheDeparted is the ship in transit, OutStep1 marks that it was spawned and the door opened,
    /// OutStep2 that the door has closed again, and HandleDepartBool stops a second copy from
    /// running. The save manager's temporary save flag stays on for the whole run.
    /// </summary>
    public virtual IEnumerator HandleDepart ()
    {
        if (HandleDepartBool)
        {
            yield break;
        }
        float orgSpeed = 1f;
        bool SpeedBool = false;
        HandleDepartBool = true;
        GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", true);
        while (true)
        {
            // The loop continues while ships wait in the queue or one is still in transit;
            // otherwise the save flag is turned off and the coroutine ends.
            if (System.Convert.ToBoolean (BuyShipArray.length > 0 || TheDeparted))
            {
                if (!(TheDeparted) && !OutStep1)
                {
                    // Pop takes the most recently queued ship, so ships leave in reverse order of
                    // purchase.
                    TheDeparted = BuyShipArray.Pop() as GameObject;
                    BuyShipFunc(TheDeparted);
                    (TheDeparted.GetComponent(typeof(SpaceShip)) as SpaceShip).CurrentState = State.Neutral;
                    (TheDeparted.GetComponent(typeof(SpaceShip)) as SpaceShip).BehavioralState = State.Neutral;
                    (TheDeparted.GetComponent(typeof(SpaceShip)) as SpaceShip).AutomaticTargeting = false;
                    TheDeparted.SendMessage("AddMovePlane", "Player");
                    TheDeparted.SendMessage("CicleStance", WStance.Neutral);
                    TheDeparted.tag = "Player";
                    TheDeparted.SendMessage("SetTag", "Player");
                    UnitManager.GetInstance().AddShipUnit(TheDeparted);
                    OpenDoorFunc2(true);
                    OutStep1 = true;
                }
                // Each frame the ship is turned toward ReleasePoint. Within 40 units the door
                // closes once, and within 20 units the ship is handed off.
                if (TheDeparted)
                {
                    TheDeparted.transform.LookAt(ReleasePoint);
                    if (Vector3.Distance(TheDeparted.transform.position, ReleasePoint.position) < 40 && OutStep2 == false)
                    {
                        OpenDoorFunc2(false);
                        OutStep2 = true;
                    }
                    if (Vector3.Distance(TheDeparted.transform.position, ReleasePoint.position) < 20)
                    {
                        (TheDeparted.GetComponent(typeof(ShipStats)) as ShipStats).SpeedModifer = orgSpeed;
                        SpeedBool = false;
                        (TheDeparted.GetComponent(typeof(SpaceShip)) as SpaceShip).ToggleColliders(true);
                        (TheDeparted.GetComponent(typeof(SpaceShip)) as SpaceShip).CheckForProximityTrigger(true);
                        // The hand-off target is a random point 150 units from a spot 200 units
                        // ahead of the ship. It is redrawn until no collider overlaps a sphere of
                        // the ship's ProxSphereSize at that point.
                        Vector3 Pos = TheDeparted.transform.position + TheDeparted.transform.forward * 200f;
                        float ObjectRadius = (TheDeparted.GetComponent(typeof(SpaceShip)) as SpaceShip).ProxSphereSize;
                        Vector3 point = UnityEngine.Random.onUnitSphere * 150f + Pos;
                        while (Physics.CheckSphere(point, ObjectRadius ))
                        {
                            point = UnityEngine.Random.onUnitSphere * 150f + Pos;
                        }
                        TheDeparted.SendMessage("SetDepartueTargetDirection", point);
                        TheDeparted = null;
                        OutStep1 = false;
                        OutStep2 = false;
                    }
                    else
                    {
                        // A ship that was disabled on the way, for example by being sent to
                        // reserves, is dropped and the steps are reset.
                        if (!(TheDeparted.activeSelf))
                        {
                            TheDeparted = null;
                        }
                        if (TheDeparted)
                        {
                            TheDeparted.SendMessage("SetTargetDirection", ReleasePoint.position);
                            // The ship's own SpeedModifer is saved once in orgSpeed, then held at
                            // 3.5 while the ship flies out, and restored on hand-off. Example: a
                            // modifier of 1 becomes 3.5 on the way out and 1 again at release.
                            if (!(SpeedBool))
                            {
                                orgSpeed = (TheDeparted.GetComponent(typeof(ShipStats)) as ShipStats).SpeedModifer;
                                SpeedBool = true;
                            }
                            (TheDeparted.GetComponent(typeof(ShipStats)) as ShipStats).SpeedModifer = 3.5f;
                        }
                        else
                        {
                            OutStep1 = false;
                            OutStep2 = false;
                        }
                    }
                    if (TheDeparted)
                    {
                        // A ship that ended up under ShipReserves or lost its Player tag is
                        // released with its speed restored, and a later pass takes the next queued
                        // ship.
                        if (TheDeparted.transform.parent && TheDeparted.transform.parent.name == "ShipReserves")
                        {
                            (TheDeparted.GetComponent(typeof(ShipStats)) as ShipStats).SpeedModifer = orgSpeed;
                            SpeedBool = false;
                            (TheDeparted.GetComponent(typeof(SpaceShip)) as SpaceShip).ToggleColliders(true);
                            (TheDeparted.GetComponent(typeof(SpaceShip)) as SpaceShip).CheckForProximityTrigger(true);
                            TheDeparted = null;
                            OutStep1 = false;
                            OutStep2 = false;
                        }
                        if (TheDeparted && TheDeparted.tag != "Player")
                        {
                            (TheDeparted.GetComponent(typeof(ShipStats)) as ShipStats).SpeedModifer = orgSpeed;
                            SpeedBool = false;
                            TheDeparted = null;
                            OutStep1 = false;
                            OutStep2 = false;
                        }
                    }
                }
                // Whenever no ship is in transit, the flags are cleared so the next pass can pop a
                // new one.
                if (!(TheDeparted))
                {
                    SpeedBool = false;
                    OutStep1 = false;
                    OutStep2 = false;
                }
            }
            else
            {
                GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", false);
                HandleDepartBool = false;
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Carries out a sale at ShipPrize: the station's Money pays the player's FleetInventory. The
    /// ship is then deselected, removed from the unit lists, marked not to load and stripped of its
    /// SaveGameID before it becomes station stock.
    /// </summary>
    public virtual void  SellShipFunc ( GameObject BuyShip , int ShipPrize )
    {
        Money -= ShipPrize;
        ((Player.GetComponent(typeof(FleetInventory)) as FleetInventory)).Money = ((Player.GetComponent(typeof(FleetInventory)) as FleetInventory)).Money + ShipPrize;
        BuyShip.SendMessage("NotSelected", SendMessageOptions.DontRequireReceiver);
        UnitManager.GetInstance().ClearUnitFromListALL(BuyShip);
        UnitManager.GetInstance().MarkAsNotToLoad(BuyShip.transform);
        Destroy((BuyShip.GetComponent(typeof(SaveGameID)) as SaveGameID));
        // A ship from reserves moves to TradeShips whole, keeping its modules, and
        // DisableDockedShip finishes the handover.
        if (BuyShip.transform.parent  && BuyShip.transform.parent .name == "ShipReserves")
        {
            BuyShip.transform.parent = transform.Find("TradeShips");
            StartCoroutine(DisableDockedShip(BuyShip));
            return;
        }
        BuyShip.transform.parent = null;
        // A ship from space first gives up its modules: each is disabled and moved to the
        // TradeModules holder, so the Destroy on the hull below doesn't take them with it.
        foreach(ModuleBase module in BuyShip.transform.GetComponentsInChildren(typeof(ModuleBase),true))
        {
            module.gameObject.SetActive(false);
            module.transform.parent = transform.Find("TradeModules").transform;
            module.transform.position = transform.Find("TradeModules").transform.position;
        }

        AllPrefabs TheHeadShotList = (GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs)) as AllPrefabs);
        string name = (BuyShip.GetComponent(typeof(ShipStats)) as ShipStats).Name;
        // Both names are read before Destroy; the GameObject name is what selects the prefab
        // below.
        string objectname = BuyShip.name;
        Destroy(BuyShip);
        GameObject SearchObject2 = null;
        GameObject SpawnObject2 = null;
        // A prefab with a matching name is looked up in CharacterShips first, then in ShipPrefabs,
        // and the first match wins.
        foreach (GameObject characterShip in TheHeadShotList.CharacterShips)
        {
            if (characterShip && characterShip.name == objectname)
            {
                SearchObject2 = characterShip;
                break;
            }
        }
        if (!(SearchObject2))
        {
            foreach (GameObject shipPrefab in TheHeadShotList.ShipPrefabs)
            {
                if (shipPrefab && shipPrefab.name == objectname)
                {
                    SearchObject2 = shipPrefab;
                    break;
                }
            }
        }
        // The replacement is a fresh prefab copy fitted with starter modules by PrepShip.
        // Instantiate appends (Clone) to the name, so the copy's name is reset to the prefab's;
        // otherwise a later sale could not find the prefab.
        SpawnObject2 = (GameObject) Instantiate(SearchObject2 );
        PrepShip(SpawnObject2);
        SpawnObject2.name = SearchObject2.name;
        (SpawnObject2.GetComponent(typeof(ShipStats)) as ShipStats).Name = name;
        // The copy keeps the sold ship's display name, loses the Player tag and any SaveGameID,
        // and waits disabled under TradeShips as stock.
        SpawnObject2.tag = "Untagged";
        SpawnObject2.transform.parent = transform.Find("TradeShips");
        if ((SpawnObject2.GetComponent(typeof(SaveGameID)) as SaveGameID))
        {
            Destroy((SpawnObject2.GetComponent(typeof(SaveGameID)) as SaveGameID));
        }
        SpawnObject2.SetActive(false);
    }
    /// <summary>
    /// Readies a fresh ship prefab for sale: removes the ShipModules components from its module
    /// holders and marks it sellable. It then fills interior slots whose names contain IntModPlace1
    /// with an Engine mk1 and those containing IntModPlace2 with an Energy Plant mk1, both loaded
    /// from Resources.
    /// </summary>
    public virtual void  PrepShip ( GameObject obj2 )
    {
        if (obj2.transform.Find("ExteriorModules"))
        {
            Destroy((obj2.transform.Find("ExteriorModules").GetComponent(typeof(ShipModules)) as ShipModules));
        }
        if (obj2.transform.Find("InteriorModules"))
        {
            Destroy((obj2.transform.Find("InteriorModules").GetComponent(typeof(ShipModules)) as ShipModules));
        }
        (obj2.GetComponent(typeof(SpaceShip)) as SpaceShip).Sellable = true;
        foreach(Transform pos in obj2.transform.Find("InteriorModules").transform)
        {
            if (pos.name.Contains("IntModPlace1"))
            {
                GameObject Object1;
                Object1 = (Resources.Load("Modules/Internal/Engine/Engine mk1") as GameObject);
                GameObject SpawnObject12 = (GameObject) Instantiate(Object1, pos.position, Quaternion.identity);
                // Setting the parent keeps world scale and so changes localScale. The prefab's
                // localScale is saved first and put back, so the module keeps its own scale
                // relative to the slot.
                Vector3 LocalScaleBackuparrgh = SpawnObject12.transform.localScale;
                SpawnObject12.name = Object1.name;
                SpawnObject12.transform.position = pos.position;
                SpawnObject12.transform.parent = pos;
                SpawnObject12.transform.localRotation = Quaternion.identity;
                SpawnObject12.transform.localScale = LocalScaleBackuparrgh;
            }
            if (pos.name.Contains("IntModPlace2"))
            {
                GameObject Object2;
                Object2 = (Resources.Load("Modules/Internal/Energy/Energy Plant mk1") as GameObject);
                GameObject SpawnObject22 = (GameObject) Instantiate(Object2, pos.position, Quaternion.identity);
                Vector3 LocalScaleBackuparrgh2 = SpawnObject22.transform.localScale;
                SpawnObject22.name = Object2.name;
                SpawnObject22.transform.position = pos.position;
                SpawnObject22.transform.parent = pos;
                SpawnObject22.transform.localRotation = Quaternion.identity;
                SpawnObject22.transform.localScale = LocalScaleBackuparrgh2;
            }
        }
    }
}
