/*
 * Keeps a station's resource counters, money and per-type trade stock, and in the "SolarSystem"
 * scene spawns one trade fleet tied to it. Start hides the trade modules (and the exterior turrets
 * in that scene), waits a random delay, builds a fleet and then starts CheckFleet. CheckFleet
 * rebuilds the fleet every 10 seconds whenever TradeFleet is null. ChangeAmount and ChangeContent
 * let other scripts adjust stock, and DestructionAndReleaseCargo turns stock into loot objects.
 * Hovering the mouse sets ShowData, which OnGUI reads to draw a label next to the station.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class SpaceStationScript : MonoBehaviour
{
    /// <summary>
    /// These five counters change only through ChangeContent in this class.
    /// </summary>
    public int Minerals;
    public int Water;
    public int Energy;
    public int Food;
    public int Population;
    public int Money = 100;
    public string StationName = "New York";
    public float LastInterval = -10f;
    public float Interval = 2f;
    public int MineralsPerInterval = 1;
    public int WaterPerInterval = 1;
    public int EnergyPerInterval = 1;
    public int FoodPerInterval = 1;
    public int PopulationPerInterval = 1;
    /// <summary>
    /// The int arrays have 50 slots indexed by trade type number, the index ChangeAmount and
    /// DestructionAndReleaseCargo use.
    /// </summary>
    public Array TradeName = new Array(50);
    public int[] TradeAmount= new int[50];
    public Array TradeValue = new Array();
    public int[] TradeNeed = new int[50];
    public int[] BuyPrize = new int[50];
    public int[] SellPrize = new int[50];
    public string BaseOwner = "Independent";
    /// <summary>
    /// Null means no fleet exists, and CheckFleet then rebuilds one; Unity's null comparison is
    /// also true once the fleet object has been destroyed.
    /// </summary>
    public GameObject TradeFleet;
    /// <summary>
    /// Prefab cloned as the fleet's visible ship; if it is unset, no fleet is ever built.
    /// </summary>
    public GameObject TransportShip;
    public GameObject CruiserCannon;
    public GameObject CruiserRocket;
    private TraderScript TraScript;
    public bool ShowData = false;

    /// <summary>
    /// Arr[0] is either the string "Money" or a trade index, and Arr[1] is a signed amount:
    /// ["Money", -20] takes Money from 100 to 80, while [3, 5] adds 5 to TradeAmount[3]; an index
    /// outside 0 to 49 throws.
    /// </summary>
    public virtual void ChangeAmount(Array Arr)
    {
        object type = Arr[0];
        object amount = Arr[1];
        if (Equals(type, "Money"))
        {
            Money = Money + System.Convert.ToInt32(amount);
        }
        else
        {
            TradeAmount[System.Convert.ToInt32(type)] = TradeAmount[System.Convert.ToInt32(type)] + System.Convert.ToInt32(amount);
        }
    }

    public virtual IEnumerator Start()
    {
        DeactivateTradeModules();
        if (Application.loadedLevelName == "SolarSystem")
        {
            DeactivateExteriorModules();
        }
        // The int overload of Random.Range excludes its maximum, so the delay is 1, 2, 3 or 4
        // seconds.
        yield return new WaitForSeconds(Random.Range(1, 5));
        CreateTradeFleet();
        StartCoroutine("CheckFleet");
    }

    /// <summary>
    /// Does nothing unless no fleet exists and the scene is "SolarSystem", so repeated calls never
    /// make a second fleet.
    /// </summary>
    public virtual void CreateTradeFleet()
    {
        if (TradeFleet == null && Application.loadedLevelName == "SolarSystem")
        {
            GenerateRandomTradeFleet();
            // GenerateRandomTradeFleet returns early without assigning TradeFleet when
            // TransportShip is missing, and this check stops the calls below from hitting null.
            if (!TradeFleet)
            {
                return;
            }
            // The trader receives this station through Trade first, and only then is the station's
            // GameObject sent as its destination.
            UnityRuntimeServices.Invoke(TradeFleet.GetComponent("TraderScript"), "Trade", new object[]{this}, typeof(MonoBehaviour));
            TradeFleet.SendMessage("SetNewSpaceStationDestination", gameObject);
        }
    }

    public virtual void DeactivateExteriorModules()
    {
        MonoBehaviour gunTurret;
        MonoBehaviour rayTurret;
        // Only turrets under the "ExteriorModules" child are disabled; the components stay
        // attached with enabled set to false.
        if ((bool)transform.Find("ExteriorModules"))
        {
            int gunIndex = 0;
            Component[] gunTurrets = transform.Find("ExteriorModules").GetComponentsInChildren(typeof(GunTurret));
            int gunCount = gunTurrets.Length;
            for (; gunIndex < gunCount; gunIndex++)
            {
                gunTurret = (MonoBehaviour)gunTurrets[gunIndex];
                gunTurret.enabled = false;
            }
            int rayIndex = 0;
            Component[] rayTurrets = transform.Find("ExteriorModules").GetComponentsInChildren(typeof(RayTurret));
            int rayCount = rayTurrets.Length;
            for (; rayIndex < rayCount; rayIndex++)
            {
                rayTurret = (MonoBehaviour)rayTurrets[rayIndex];
                rayTurret.enabled = false;
            }
        }
    }

    /// <summary>
    /// Enumerating a Transform yields only its direct children, so each direct child of
    /// "TradeModules" is deactivated along with everything beneath it.
    /// </summary>
    public virtual void DeactivateTradeModules()
    {
        if ((bool)transform.Find("TradeModules"))
        {
            Transform module;
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform.Find("TradeModules"));
            while (enumerator.MoveNext())
            {
                object current = enumerator.Current;
                if (!(current is Transform))
                {
                    current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
                }
                module = (Transform)current;
                module.gameObject.SetActive(false);
                UnityRuntimeServices.Update(enumerator, module);
            }
        }
    }

    /// <summary>
    /// The first check runs 10 seconds after the start, and the loop only ends when the coroutine
    /// is stopped or the object is destroyed.
    /// </summary>
    public virtual IEnumerator CheckFleet()
    {
        while (true)
        {
            yield return new WaitForSeconds(10);
            if (TradeFleet == null && TransportShip)
            {
                CreateTradeFleet();
            }
        }
    }

    /// <summary>
    /// Builds an empty "TraderFleet" root at the station carrying the movement, trading and physics
    /// components, and parents a clone of TransportShip under it at local zero. The ship's range
    /// and bounding objects are switched off, its stats, cargo and module scripts are switched on,
    /// and its colliders are disabled, so the root's 9 by 9 by 25 trigger box is the fleet's active
    /// collider.
    /// </summary>
    public virtual void GenerateRandomTradeFleet()
    {
        if (!TransportShip)
        {
            return;
        }
        Collider shipCollider;
        GameObject trader = (new GameObject());
        trader.name = "TraderFleet";
        trader.transform.position = transform.position;
        trader.tag = "Trader";
        trader.AddComponent("FleetScript");
        trader.AddComponent(typeof(Rigidbody));
        trader.rigidbody.isKinematic = true;
        trader.rigidbody.useGravity = false;
        StarShipSolarSystem starShip = (StarShipSolarSystem)trader.AddComponent(typeof(StarShipSolarSystem));
        starShip.SetSpeed(12);
        trader.AddComponent("TraderScript");
        trader.AddComponent("SolarSystemLayerChanger");
        // The cast chain returns the same BoxCollider that was just added.
        BoxCollider box = (BoxCollider)((BoxCollider)trader.AddComponent(typeof(BoxCollider))).collider;
        box.size = new Vector3(9, 9, 25);
        box.isTrigger = true;
        GameObject ship = ((GameObject)Object.Instantiate(TransportShip, transform.position, Quaternion.identity));
        ship.name = "Trader";
        if ((bool)ship.transform.Find("Max WeaponRange"))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(ship.transform.Find("Max WeaponRange"), "enabled", false);
        }
        if ((bool)ship.transform.Find("RangeRadar"))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(ship.transform.Find("RangeRadar"), "enabled", false);
        }
        if ((bool)ship.transform.Find("RangeWeapon"))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(ship.transform.Find("RangeWeapon"), "enabled", false);
        }
        if ((bool)ship.transform.Find("BoundingBoxes"))
        {
            ship.transform.Find("BoundingBoxes").gameObject.SetActive(false);
        }
        ship.transform.parent = trader.transform;
        ship.transform.localPosition = Vector3.zero;
        trader.transform.localScale = Vector3.one;
        if ((bool)ship.GetComponent("ShipStats"))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(ship.GetComponent("ShipStats"), "enabled", true);
            // Start is sent again after enabling, so the script initialises for the new ship.
            ship.GetComponent("ShipStats").SendMessage("Start");
        }
        if ((bool)ship.GetComponent("ShipCargo"))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(ship.GetComponent("ShipCargo"), "enabled", true);
            ship.GetComponent("ShipCargo").SendMessage("Start");
        }
        if ((bool)ship.transform.Find("ExteriorModules"))
        {
            ((ShipModules)ship.transform.Find("ExteriorModules").GetComponent(typeof(ShipModules))).enabled = true;
        }
        if ((bool)ship.transform.Find("InteriorModules"))
        {
            ((ShipModules)ship.transform.Find("InteriorModules").GetComponent(typeof(ShipModules))).enabled = true;
        }
        // GetComponentsInChildren skips inactive objects by default, so colliders under the
        // already deactivated "BoundingBoxes" are not in this list.
        int colliderIndex = 0;
        Component[] colliders = ship.GetComponentsInChildren(typeof(Collider));
        int colliderCount = colliders.Length;
        for (; colliderIndex < colliderCount; colliderIndex++)
        {
            shipCollider = (Collider)colliders[colliderIndex];
            shipCollider.enabled = false;
        }
        // Assigned last, so an early return leaves TradeFleet null and CheckFleet retries later.
        TradeFleet = trader;
    }

    /// <summary>
    /// Matching is case-sensitive, and any other Type string changes nothing.
    /// </summary>
    public virtual void ChangeContent(string Type, int Amount)
    {
        switch (Type)
        {
        case "Minerals":
            Minerals += Amount;
            break;
        case "Water":
            Water += Amount;
            break;
        case "Energy":
            Energy += Amount;
            break;
        case "Food":
            Food += Amount;
            break;
        case "Population":
            Population += Amount;
            break;
        }
    }

    public virtual void AddCargoToShip(Transform ship)
    {
        // Fills each slot of the ship's ShipCargo TradeAmount with a random value from 0 to 49,
        // since the int maximum is excluded.
        for (int i = 0; i < System.Convert.ToInt32(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(ship.GetComponent("ShipCargo"), "TradeAmount"), "length")); i++)
        {
            Boo.Lang.Runtime.RuntimeServices.SetSlice(ship.GetComponent("ShipCargo"), "TradeAmount", new object[]{i, Random.Range(0, 50)});
        }
    }

    /// <summary>
    /// Releases each trade type's stock as loot packets of at most 10, one per frame. Each packet
    /// subtracts twice its amount: a stock of 25 yields loot of 10 (leaving 5) and then 5 (leaving
    /// -5), so 15 units drop and the loop ends once the stock is no longer positive.
    /// </summary>
    public virtual IEnumerator DestructionAndReleaseCargo()
    {
        for (int tradeType = 0; tradeType < TradeAmount.Length; tradeType++)
        {
            while (TradeAmount[tradeType] > 0)
            {
                GameObject loot = (GameObject)Object.Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
                // The collider starts disabled and is handed to the Loot script's
                // ActivateColliders call below.
                loot.transform.collider.enabled = false;
                Boo.Lang.Runtime.RuntimeServices.SetProperty(loot.GetComponent("Loot"), "TradeTypeNumber", tradeType);
                int lootAmount = 10;
                if (TradeAmount[tradeType] < 10)
                {
                    lootAmount = TradeAmount[tradeType];
                }
                Boo.Lang.Runtime.RuntimeServices.SetProperty(loot.GetComponent("Loot"), "Amount", lootAmount);
                UnityRuntimeServices.Invoke(loot.GetComponent("Loot"), "ActivateColliders", new object[]{5, 200}, typeof(MonoBehaviour));
                TradeAmount[tradeType] = TradeAmount[tradeType] - (lootAmount * 2);
                yield return null;
            }
        }
    }

    public virtual void ShowDataGUI()
    {
        int offsetX = 40;
        int offsetY = 40;
        int width = 200;
        int height = 200;
        int posX = 0;
        int posY = 0;
        Camera mainCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
        posX = (int)(mainCamera.WorldToScreenPoint(transform.position).x + offsetX);
        // WorldToScreenPoint measures y from the bottom while GUI areas measure from the top,
        // hence the flip: with a screen height of 600 and a point y of 400, posY is 600 - 400 - 40
        // = 160, placing the box 40 pixels above and 40 pixels right of the station.
        posY = (int)((Screen.height - mainCamera.WorldToScreenPoint(transform.position).y) - offsetY);
        GUILayout.BeginArea(new Rect(posX, posY, width, height));
        GUILayout.Label("Station " + StationName, new GUILayoutOption[]{});
        GUILayout.Label(("Population " + Population) + string.Empty, new GUILayoutOption[]{});
        GUILayout.Label("Faction " + BaseOwner, new GUILayoutOption[]{});
        GUILayout.EndArea();
    }

    public virtual void OnMouseOver()
    {
        ShowData = true;
    }

    /// <summary>
    /// The label stays visible for one second after the pointer leaves the collider.
    /// </summary>
    public virtual IEnumerator OnMouseExit()
    {
        yield return new WaitForSeconds(1);
        ShowData = false;
    }

    public virtual void OnGUI()
    {
        if (ShowData)
        {
            ShowDataGUI();
        }
    }
}
