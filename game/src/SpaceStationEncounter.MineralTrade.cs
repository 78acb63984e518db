/*
 * Draws immediate-mode trade panels and carries out trades between this station and a selected
 * player ship. MercantileShipList lists player ships within ModRange, and clicking one stores it
 * in Closest. MineralSpaceStationTrade shows the station's stock with Buy buttons, and
 * MineralPlayerTrade shows Closest's cargo with Sell buttons. Each button starts the Trade
 * coroutine with a unit price. Trade clamps the amount, checks funds, moves cargo through
 * UnitManager and money through the Player's FleetInventory and SendMessage, then checks whether
 * this object's cargo is empty. AmountToBuy, AmountToSell and the scroll vectors persist between
 * GUI passes.
 */
using System;
using System.Collections;

public partial class SpaceStationEncounter : UnityEngine.MonoBehaviour
{
    public virtual void MineralSpaceStationTrade()
    {
        // Every Begin call in this method is matched by an End before it returns, because
        // GUILayout needs balanced groups within one GUI pass.
        UnityEngine.GUILayout.BeginArea(TradeMSSwindowRect, string.Empty, (UnityEngine.GUIStyle)"AreaBack");
        UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
        UnityEngine.GUILayout.Space(10f);
        UnityEngine.GUILayout.Label(Tradeamount_ + ":", new UnityEngine.GUILayoutOption[0]);
        // The field is rebuilt from the stored int on each pass and takes at most 3 characters, so
        // the largest amount that can be entered is 999.
        AmountToBuyStr = UnityEngine.GUILayout.TextField(AmountToBuy + string.Empty, 3, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(30f) });
        AmountToBuy = 1;
        // TryParse writes 0 to its out argument when parsing fails, so the 1 assigned above is
        // always replaced. Non-numeric text leaves the amount at 0, which Trade treats as no
        // trade. Parsed values below 1 are raised to 1.
        if (int.TryParse(AmountToBuyStr, out AmountToBuy))
        {
            if (AmountToBuy < 1)
            {
                AmountToBuy = 1;
            }
        }
        UnityEngine.GUILayout.EndHorizontal();
        UnityEngine.GUILayout.BeginVertical(new UnityEngine.GUILayoutOption[0]);
        // The header widths match the columns of each row below: stock, name, a ButtonSize gap for
        // the Buy button, then price.
        UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(HorizontalWidth) });
        UnityEngine.GUILayout.Label(InStock_, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(PrizeSize) });
        UnityEngine.GUILayout.Label(Name_, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(MineralSize) });
        UnityEngine.GUILayout.Space(ButtonSize);
        UnityEngine.GUILayout.Label(Solaris_, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(PrizeSize) });
        UnityEngine.GUILayout.EndHorizontal();
        scrollViewVectorMSST = UnityEngine.GUILayout.BeginScrollView(scrollViewVectorMSST, new UnityEngine.GUILayoutOption[0]);
        // Loops over 12 fixed resource slots. TradeResources, TradeImages, TradeName, TradeVal and
        // MercantileSellPrice are indexed in parallel, so each needs at least 12 entries. Slots
        // with no stock are hidden.
        for (int i = 0; i < 12; i++)
        {
            int inStock = TradeResources[i];
            if (inStock > 0)
            {
                UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(HorizontalWidth) });
                UnityEngine.GUILayout.Label(inStock + string.Empty, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(PrizeSize) });
                UnityEngine.GUILayout.Label(TradeImages[i], (UnityEngine.GUIStyle)"TradeImage", new UnityEngine.GUILayoutOption[0]);
                // Calls GUILayout.Label by name at run time with the resource name and a
                // MineralSize width.
                UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Label", new object[2] { TradeName[i] + string.Empty, UnityEngine.GUILayout.Width(MineralSize) }, typeof(UnityEngine.MonoBehaviour));
                if (UnityEngine.GUILayout.Button(Buy_, (UnityEngine.GUIStyle)"TradeButton", new UnityEngine.GUILayoutOption[0]))
                {
                    // The selected ship buys from Station. Prize is passed as a unit price, which
                    // Trade multiplies by the amount and rounds after clamping the amount to
                    // inStock. The transfer runs during this StartCoroutine call, and only the
                    // empty-cargo check waits.
                    this.StartCoroutine(Trade(Closest, Station, i, AmountToBuy, System.Convert.ToSingle(TradeVal[i]) * PriceMod * MercantileSellPrice[i], inStock));
                }
                // The shown total is the unit price rounded first, then multiplied. For example,
                // unit 2.4 and amount 3 gives 2 × 3 = 6.
                UnityEngine.GUILayout.Label(UnityEngine.Mathf.Round(System.Convert.ToSingle(TradeVal[i]) * PriceMod * MercantileSellPrice[i]) * AmountToBuy + string.Empty, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(PrizeSize) });
                UnityEngine.GUILayout.EndHorizontal();
            }
        }
        UnityEngine.GUILayout.EndScrollView();
        UnityEngine.GUILayout.EndVertical();
        UnityEngine.GUILayout.EndArea();
    }

    public virtual void MercantileShipList()
    {
        UnityEngine.GUILayout.BeginArea(TradeMercPShipListRect, string.Empty, (UnityEngine.GUIStyle)"AreaBack");
        ShipsScroll = UnityEngine.GUILayout.BeginScrollView(ShipsScroll, new UnityEngine.GUILayoutOption[0]);
        UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
        // Items in PlayerUnitsList that are not GameObjects are coerced to GameObject before use.
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is UnityEngine.GameObject))
            {
                current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.GameObject));
            }
            UnityEngine.GameObject ship = (UnityEngine.GameObject)current;
            // Unity's bool conversion is false for null or destroyed objects. Only ships whose
            // ShipType cast to int is above 2 are listed. A ShipStats component is assumed
            // present.
            if (ship && (int)((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType > 2)
            {
                float distance = UnityEngine.Vector3.Distance(ship.transform.position, MyTransform.position);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, ship);
                // Only ships strictly closer than ModRange to MyTransform are shown.
                if (!(distance >= ModRange))
                {
                    ShipStats stats = (ShipStats)ship.GetComponent(typeof(ShipStats));
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, ship);
                    // Each ship gets a 150×80 column inside one horizontal row, so the list
                    // scrolls sideways.
                    UnityEngine.GUILayout.BeginVertical(new UnityEngine.GUILayoutOption[2] { UnityEngine.GUILayout.Width(150f), UnityEngine.GUILayout.Height(80f) });
                    UnityEngine.GUILayout.Label(stats.Name, (UnityEngine.GUIStyle)"Label4", new UnityEngine.GUILayoutOption[0]);
                    if (UnityEngine.GUILayout.Button(((FactoryInfo)ship.GetComponent(typeof(FactoryInfo))).image, (UnityEngine.GUIStyle)"ShipImage", new UnityEngine.GUILayoutOption[0]))
                    {
                        // Clicking a ship sets Closest. The Buy buttons and MineralPlayerTrade use
                        // it as the player's side of each trade.
                        Closest = ship;
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator, ship);
                    }
                    UnityEngine.GUILayout.Label(stats.ShipTypeString + string.Empty, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(120f) });
                    UnityEngine.GUILayout.Label(stats.TypeName + string.Empty, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(120f) });
                    UnityEngine.GUILayout.EndVertical();
                }
            }
        }
        UnityEngine.GUILayout.EndHorizontal();
        UnityEngine.GUILayout.EndScrollView();
        UnityEngine.GUILayout.EndArea();
    }

    public virtual void MineralPlayerTrade()
    {
        UnityEngine.GUILayout.BeginArea(TradeMPwindowRect, string.Empty, (UnityEngine.GUIStyle)"AreaBack");
        // This branch needs its own EndArea because the else branch closes the area separately.
        if (!Closest)
        {
            UnityEngine.GUILayout.Label(Noshipselected_, new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.EndArea();
        }
        else
        {
            // Holds the ship's cargo per resource slot. It is indexed with the same slot numbers
            // as TradeResources, so it must be at least TradeResources.Length long.
            int[] cargoAmounts = ((ShipCargo)Closest.gameObject.GetComponent(typeof(ShipCargo))).GetTradeAmount();
            UnityEngine.GUILayout.Label(((ShipStats)Closest.GetComponent(typeof(ShipStats))).Name, new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.Label(CargoSpace_ + ": " + ((ShipCargo)Closest.GetComponent(typeof(ShipCargo))).CheckSpace(), new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.Space(5f);
            UnityEngine.GUILayout.Label(Tradeamount_ + ":", new UnityEngine.GUILayoutOption[0]);
            AmountToSellStr = UnityEngine.GUILayout.TextField(AmountToSell + string.Empty, 3, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(30f) });
            AmountToSell = 1;
            if (int.TryParse(AmountToSellStr, out AmountToSell))
            {
                if (AmountToSell < 1)
                {
                    AmountToSell = 1;
                }
            }
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.BeginVertical(new UnityEngine.GUILayoutOption[0]);
            // The header order is mirrored to match the sell rows: price, button gap, name, stock.
            UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(HorizontalWidth) });
            UnityEngine.GUILayout.Label(Solaris_, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(PrizeSize) });
            UnityEngine.GUILayout.Space(ButtonSize);
            UnityEngine.GUILayout.Label(Name_, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(MineralSize) });
            UnityEngine.GUILayout.Label(InStock_, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(PrizeSize) });
            UnityEngine.GUILayout.EndHorizontal();
            scrollViewVectorMPT = UnityEngine.GUILayout.BeginScrollView(scrollViewVectorMPT, new UnityEngine.GUILayoutOption[0]);
            for (int i = 0; i < TradeResources.Length; i++)
            {
                int inStock = cargoAmounts[i];
                if (inStock > 0)
                {
                    UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(HorizontalWidth) });
                    // Uses MercantileBuyPrice. The shown total is the rounded unit price times
                    // AmountToSell.
                    UnityEngine.GUILayout.Label(UnityEngine.Mathf.Round(System.Convert.ToSingle(TradeVal[i]) * PriceMod * MercantileBuyPrice[i]) * AmountToSell + string.Empty, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(PrizeSize) });
                    if (UnityEngine.GUILayout.Button(Sell_, (UnityEngine.GUIStyle)"TradeButton", new UnityEngine.GUILayoutOption[0]))
                    {
                        // Station buys from the selected ship. inStock comes from the ship's
                        // cargo, so Trade clamps the amount to what the ship holds.
                        this.StartCoroutine(Trade(Station, Closest, i, AmountToSell, System.Convert.ToSingle(TradeVal[i]) * PriceMod * MercantileBuyPrice[i], inStock));
                    }
                    UnityEngine.GUILayout.Label(TradeImages[i], (UnityEngine.GUIStyle)"TradeImage", new UnityEngine.GUILayoutOption[0]);
                    UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Label", new object[2] { TradeName[i] + string.Empty, UnityEngine.GUILayout.Width(MineralSize) }, typeof(UnityEngine.MonoBehaviour));
                    UnityEngine.GUILayout.Label(inStock + string.Empty, new UnityEngine.GUILayoutOption[1] { UnityEngine.GUILayout.Width(PrizeSize) });
                    UnityEngine.GUILayout.EndHorizontal();
                }
            }
            UnityEngine.GUILayout.EndScrollView();
            UnityEngine.GUILayout.EndVertical();
            UnityEngine.GUILayout.EndArea();
        }
    }

    /// <summary>
    /// The parameters shadow the fields of the same names. The method adds the rounded unit price
    /// AmountToSell times, which gives round(unit) × amount, and 0 when the amount is 0 or less.
    /// Mathf.Round rounds halves to even. For example, TradeVal 5, PriceMod 0.5 and
    /// MercantileBuyPrice 1 give 2.5, which rounds to 2, so 3 units cost 6.
    /// </summary>
    public virtual int GetPrize(int TradeVal, float PriceMod, int MercantileBuyPrice, int AmountToSell)
    {
        int prize = 0;
        for (int i = 0; i < AmountToSell; i++)
        {
            prize = (int)(prize + UnityEngine.Mathf.Round((TradeVal * PriceMod) * MercantileBuyPrice));
        }
        return prize;
    }

    public virtual void ExitTrade()
    {
        ShowTradeMenu = false;
        // Needs an active object tagged "Fleets", because FindGameObjectWithTag returns null
        // otherwise and .transform would throw.
        Player.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("Fleets").transform;
        Player.SendMessage("BlowUpFleet");
        // Restores normal game speed when leaving the trade screen.
        UnityEngine.Time.timeScale = 1f;
    }

    /// <summary>
    /// Moves one module object and its money in a single step. Prize is the full price, and Amount
    /// is only compared against InStock.
    /// </summary>
    public virtual void TradeModule(UnityEngine.GameObject Buyer, UnityEngine.GameObject Seller, UnityEngine.GameObject TradeItem, int Amount, int Prize, int InStock)
    {
        if (InStock < Amount)
        {
            return;
        }
        int buyerMoney;
        // Another object's funds come from its FleetInventory. This object's funds come from its
        // own Money field.
        if (Buyer != this.gameObject)
        {
            buyerMoney = ((FleetInventory)Buyer.GetComponent(typeof(FleetInventory))).Money;
        }
        else
        {
            buyerMoney = Money;
        }
        if (buyerMoney >= Prize)
        {
            UnityEngine.Transform tradeParent = null;
            // Both checks can match, and the second one wins. If neither matches, tradeParent
            // stays null and the item is moved to the scene root.
            if (Buyer.tag == "PlayerFleet")
            {
                tradeParent = PlayerModules.transform;
            }
            if ((bool)((SpaceStationEncounter)Buyer.GetComponent(typeof(SpaceStationEncounter))))
            {
                // GameObject.Find searches the whole scene for an active object with this name. An
                // existing "TradeModules" is reused even if it is not under this Buyer.
                if (!UnityEngine.GameObject.Find("TradeModules"))
                {
                    UnityEngine.GameObject tradeModules = new UnityEngine.GameObject("TradeModules");
                    tradeModules.transform.parent = Buyer.transform;
                    tradeModules.transform.localPosition = UnityEngine.Vector3.zero;
                }
                tradeParent = UnityEngine.GameObject.Find("TradeModules").transform;
            }
            TradeItem.transform.parent = tradeParent;
            // The Player's inventory is always the counterparty. When this object sells, the
            // Player pays Prize and this object gains it. Otherwise the Player is paid and this
            // object pays.
            if (Seller == this.gameObject)
            {
                ((FleetInventory)this.Player.GetComponent(typeof(FleetInventory))).ChangeMoney(-Prize);
                this.gameObject.SendMessage("ChangeMoney", Prize);
            }
            else
            {
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).ChangeMoney(Prize);
                this.gameObject.SendMessage("ChangeMoney", -Prize);
            }
        }
    }

    public virtual IEnumerator Trade(UnityEngine.GameObject Buyer, UnityEngine.GameObject Seller, int TradeItem, int Amount, float Prize, int InStock)
    {
        UnityEngine.MonoBehaviour.print("Buyer: " + Buyer + " Seller " + Seller + " Prize : " + Prize + " Amount : " + Amount + " InStock : " + InStock);
        // The amount is clamped to stock. For example, 5 requested with 3 in stock trades 3. An
        // amount of 0 ends the coroutine before anything changes.
        if (InStock < Amount)
        {
            Amount = InStock;
        }
        if (Amount == 0)
        {
            yield break;
        }
        // The total is rounded after multiplying. For example, unit 2.4 × 3 = 7.2, which rounds to
        // 7.
        Prize *= Amount;
        Prize = UnityEngine.Mathf.Round(Prize);
        UnityEngine.MonoBehaviour.print(Prize);
        int buyerMoney;
        if (Seller != this.gameObject)
        {
            buyerMoney = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money;
        }
        else
        {
            buyerMoney = Money;
        }
        UnityEngine.MonoBehaviour.print(buyerMoney + "  " + Money);
        // When the buyer is not this object, the funds checked are the Player's FleetInventory
        // money. Otherwise they are this object's Money.
        if (Buyer != this.gameObject)
        {
            buyerMoney = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money;
        }
        else
        {
            buyerMoney = Money;
        }
        UnityEngine.MonoBehaviour.print(buyerMoney + "  " + Money);
        if (!(buyerMoney >= Prize))
        {
            UnityEngine.MonoBehaviour.print("Not enough Money");
            yield break;
        }
        // Money and seller stock change only if UnitManager accepts the cargo change for the buyer
        // within ModRange of this position. On failure, only a message is printed.
        if (UnitManager.GetInstance().ChangeCargoAmount(Buyer, Amount, TradeItem, this.transform.position, ModRange))
        {
            UnityScript.Lang.Array tradeArgs = new UnityScript.Lang.Array();
            tradeArgs.length = 2;
            // When this object buys, the Player gains Prize and this object loses it. Otherwise
            // the Player pays and Seller gains Prize.
            if (Buyer == this.gameObject)
            {
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).ChangeMoney((int)UnityEngine.Mathf.Round(Prize));
                Buyer.SendMessage("ChangeMoney", UnityEngine.Mathf.Round(-Prize));
                tradeArgs[1] = TradeItem;
                tradeArgs[0] = Amount;
                tradeArgs[0] = -Amount;
                // ChangeAmount receives a two-element array, with index 0 set to -Amount and index
                // 1 set to the resource slot. This lowers the seller's stock by Amount.
                Seller.SendMessage("ChangeAmount", tradeArgs);
            }
            else
            {
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).ChangeMoney((int)UnityEngine.Mathf.Round(-Prize));
                Seller.SendMessage("ChangeMoney", UnityEngine.Mathf.Round(Prize));
                tradeArgs[1] = TradeItem;
                tradeArgs[0] = Amount;
                tradeArgs[0] = -Amount;
                Seller.SendMessage("ChangeAmount", tradeArgs);
            }
            // The code below resumes at least half a second later, measured in scaled game time.
            yield return new UnityEngine.WaitForSeconds(0.5f);
            bool allZero = true;
            int i = 0;
            // Reads this object's own ShipCargo.TradeAmount. If no slot is above zero, which
            // includes an empty array, the achievement message is sent.
            int[] tempTradeAmount = ((ShipCargo)this.transform.GetComponent(typeof(ShipCargo))).TradeAmount;
            for (int len = tempTradeAmount.Length; i < len; i++)
            {
                if (tempTradeAmount[i] > 0)
                {
                    allZero = false;
                }
            }
            if (allZero)
            {
                // The achievement is only sent when an active object named "SteamStuff" exists.
                if ((bool)UnityEngine.GameObject.Find("SteamStuff"))
                {
                    UnityEngine.GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1015);
                }
            }
        }
        else
        {
            UnityEngine.MonoBehaviour.print("UnitManager.GetInstance().ChangeCargoAmount failed");
        }
    }

    public virtual void CalcGuiPos()
    {
        // Projects MyTransform into screen space with the current camera from SwitchCamera, adds
        // xoffset, and floors to whole pixels.
        TradeOpenRect.x = UnityEngine.Mathf.Floor(((SwitchCamera)CCam.GetComponent(typeof(SwitchCamera))).currentCam.WorldToScreenPoint(MyTransform.position).x + xoffset);
        // Screen y starts at the bottom while GUI rects start at the top, so y is flipped. For
        // example, height 1080, projected y 300 and yoffset 20 give 760.
        TradeOpenRect.y = UnityEngine.Mathf.Floor(UnityEngine.Screen.height - ((SwitchCamera)CCam.GetComponent(typeof(SwitchCamera))).currentCam.WorldToScreenPoint(MyTransform.position).y - this.yoffset);
    }
}
