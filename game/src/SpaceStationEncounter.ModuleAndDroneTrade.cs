/*
 * Draws three immediate-mode trade panels for a station encounter: the modules the station offers,
 * the modules the player can sell, and a market for munitions and drones. Each method opens its
 * own GUILayout area, redraws its rows and handles button clicks in the same call, so every Begin
 * call has to be matched by an End on each path out. Module deals go through TradeModule with a
 * price taken from the row. Munition and drone deals change the player's FleetInventory and the
 * encounter's Money field directly. The methods share Player, Station, PriceMod, the scroll
 * vectors, the moduleShow/moduleShow2 selections and the AmountToBuy/realamount pair.
 */
#pragma warning disable 168
#pragma warning disable 219

using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class SpaceStationEncounter : MonoBehaviour
{
    /// <summary>
    /// Lists each child of the station's TradeModules transform as a row with name, price, Info and
    /// Buy. A station without that child gets an empty area and no header.
    /// </summary>
    public virtual void ModulesSpaceStationTrade()
    {
        GUILayout.BeginArea(ModuleSTwindowRect, string.Empty, "AreaBack");
        GameObject station = Station;
        // BeginArea has already run, so this early return must call EndArea itself to keep the
        // layout groups balanced.
        if (!(bool)station.transform.Find("TradeModules"))
        {
            GUILayout.EndArea();
            return;
        }
        Transform tradeModules = station.transform.Find("TradeModules").transform;
        // The child GameObjects are first copied into a list, and the drawing loop below then
        // indexes that list. Any trade started by a Buy click in this call therefore does not
        // change what the loop walks.
        UnityScript.Lang.Array stationModules = new UnityScript.Lang.Array();
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(tradeModules);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            // The enumerator yields plain objects, so any value that is not already a Transform is
            // coerced through the Boo runtime before the cast.
            if (!(current is Transform))
            {
                current = RuntimeServices.Coerce(current, typeof(Transform));
            }
            Transform child = (Transform)current;
            stationModules.push(child.gameObject);
            UnityRuntimeServices.Update(enumerator, child);
        }
        GUILayout.BeginHorizontal();
        GUILayout.Label(Name_, GUILayout.Width(ModuleNameSize));
        GUILayout.Label(Solaris_, GUILayout.Width(PrizeSize));
        GUILayout.EndHorizontal();
        // The returned scroll position is written back into scrollViewVectorMSST2, so the list
        // keeps its scroll offset between GUI calls.
        scrollViewVectorMSST2 = GUILayout.BeginScrollView(scrollViewVectorMSST2);
        GUILayout.BeginVertical();
        for (int i = 0; i < stationModules.length; i++)
        {
            // Entries that evaluate to false are skipped before any component is read from them.
            if (!RuntimeServices.ToBool(stationModules[i]))
            {
                continue;
            }
            object obj = stationModules[i];
            if (!(obj is GameObject))
            {
                obj = RuntimeServices.Coerce(obj, typeof(GameObject));
            }
            GameObject module = (GameObject)obj;
            // Every listed module is expected to carry a ModuleBase, because its Size and
            // ModuleType are read without a null check.
            ModuleBase moduleBase = (ModuleBase)module.GetComponent(typeof(ModuleBase));
            int size = (int)moduleBase.Size;
            // DisplayModule and CheckSize act as filters, and a module that fails either one gets
            // no row. parseInt on an int that is already an int leaves the value unchanged.
            if (!DisplayModule(moduleBase, module) || !CheckSize(UnityBuiltins.parseInt(size)))
            {
                continue;
            }
            string sizeText = string.Empty;
            string typeText = string.Empty;
            string turretFireText = string.Empty;
            // A RayTurret result overwrites a GunTurret result when both exist. turretFireText, sizeText and
            // typeText are filled here but never drawn in the row.
            if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(stationModules[i], "GetComponent", new object[1] { "GunTurret" }, typeof(MonoBehaviour))))
            {
                turretFireText = ((!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(UnityRuntimeServices.Invoke(stationModules[i], "GetComponent", new object[1] { "GunTurret" }, typeof(MonoBehaviour)), "FixedFire"))) ? "T" : "F");
            }
            if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(stationModules[i], "GetComponent", new object[1] { "RayTurret" }, typeof(MonoBehaviour))))
            {
                turretFireText = ((!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(UnityRuntimeServices.Invoke(stationModules[i], "GetComponent", new object[1] { "RayTurret" }, typeof(MonoBehaviour)), "FixedFire"))) ? "T" : "F");
            }
            // Size codes 0 to 3 map to S, M, L and VL. Any other code leaves sizeText empty.
            int parsedSize = UnityBuiltins.parseInt(size);
            if (parsedSize == 0)
            {
                sizeText = "S";
            }
            else if (parsedSize == 1)
            {
                sizeText = "M";
            }
            else if (parsedSize == 2)
            {
                sizeText = "L";
            }
            else if (parsedSize == 3)
            {
                sizeText = "VL";
            }
            // Type code 4 and codes above 15 have no abbreviation and leave typeText empty.
            int moduleType = UnityBuiltins.parseInt((int)moduleBase.ModuleType);
            if (moduleType == 0)
            {
                typeText = "Ga";
            }
            else if (moduleType == 1)
            {
                typeText = "En";
            }
            else if (moduleType == 2)
            {
                typeText = "Ra";
            }
            else if (moduleType == 3)
            {
                typeText = "Po";
            }
            else if (moduleType == 5)
            {
                typeText = "Ar";
            }
            else if (moduleType == 6)
            {
                typeText = "Ca";
            }
            else if (moduleType == 7)
            {
                typeText = "St";
            }
            else if (moduleType == 8)
            {
                typeText = "Re";
            }
            else if (moduleType == 9)
            {
                typeText = "Dr";
            }
            else if (moduleType == 10)
            {
                typeText = "Fa";
            }
            else if (moduleType == 11)
            {
                typeText = "Ha";
            }
            else if (moduleType == 12)
            {
                typeText = "RT";
            }
            else if (moduleType == 13)
            {
                typeText = "La";
            }
            else if (moduleType == 14)
            {
                typeText = "Br";
            }
            else if (moduleType == 15)
            {
                typeText = "AI";
            }
            // The price is BaseBuyCost times PriceMod, the sell factor and the structure
            // percentage, then rounded. With BaseBuyCost 1000, PriceMod 1.2,
            // ModuleAndShipPriceModSell 1.5 and a structure factor of 0.5, it is Mathf.Round(900)
            // = 900.
            float price = Mathf.Round(((FactoryInfo)module.GetComponent(typeof(FactoryInfo))).BaseBuyCost * PriceMod * ModuleAndShipPriceModSell * ((ModuleBase)module.GetComponent(typeof(ModuleBase))).GetStructurePerc());
            GUILayout.BeginHorizontal();
            GUILayout.Label(((ModuleBase)module.GetComponent(typeof(ModuleBase))).ModuleName, GUILayout.Width(ModuleNameSize));
            GUILayout.Label(RuntimeServices.op_Addition(price, string.Empty), GUILayout.Width(PrizeSize));
            // Info works as a toggle, and moduleShow holds at most one module. Clicking the module
            // already shown clears it. Clicking another first sets its language from Language and
            // then stores it.
            if (GUILayout.Button(Info_, "TradeButton"))
            {
                if (moduleShow == module)
                {
                    moduleShow = null;
                }
                else
                {
                    moduleBase.SetLanguage(Language);
                    moduleShow = module;
                }
            }
            if (GUILayout.Button(Buy_, "TradeButton"))
            {
                // The rounded price shown in the row, cast to int, is the one the trade pays.
                TradeModule(Player, Station, module, 1, (int)price, 1);
            }
            GUILayout.EndHorizontal();
        }
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Walks AllModules. The encounter's own object and ship entries are drawn as heading labels,
    /// and ordinary modules as priced rows with Info. A Sell button is added only for modules that
    /// sit directly under PlayerModules.
    /// </summary>
    public virtual void ModulesPlayerTrade()
    {
        GUILayout.BeginArea(ModulePTwindowRect, string.Empty, "AreaBack");
        GameObject player = Player;
        GameObject station = Station;
        int money = ((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money;
        // A falsy PlayerModules closes the area and draws nothing. The loop itself reads
        // AllModules, not PlayerModules.
        if (!PlayerModules)
        {
            GUILayout.EndArea();
            return;
        }
        GUILayout.BeginHorizontal();
        GUILayout.Label(Name_, GUILayout.Width(ModuleNameSize));
        GUILayout.Label(Solaris_, GUILayout.Width(PrizeSize));
        GUILayout.EndHorizontal();
        scrollViewVectorMPT2 = GUILayout.BeginScrollView(scrollViewVectorMPT2);
        GUILayout.BeginVertical();
        for (int i = 0; i < AllModules.length; i++)
        {
            if (!RuntimeServices.ToBool(AllModules[i]))
            {
                continue;
            }
            object obj = AllModules[i];
            if (!(obj is GameObject))
            {
                obj = RuntimeServices.Coerce(obj, typeof(GameObject));
            }
            GameObject module = (GameObject)obj;
            // AllModules mixes headings with modules. This encounter's GameObject gets the Fleet_
            // label, and any entry with ShipStats prints that ship's name. Neither heading gets a
            // price row.
            if (module == base.gameObject)
            {
                GUILayout.Label(Fleet_, "ModuleShipName");
                continue;
            }
            if ((bool)(ShipStats)module.GetComponent(typeof(ShipStats)))
            {
                GUILayout.Label(((ShipStats)module.GetComponent(typeof(ShipStats))).Name, "ModuleShipName");
                continue;
            }
            ModuleBase moduleBase = (ModuleBase)module.GetComponent(typeof(ModuleBase));
            int size = (int)moduleBase.Size;
            // The filters are the same as in the station list, but here Size is passed to
            // CheckSize directly rather than through parseInt.
            if (!DisplayModule(moduleBase, module) || !CheckSize((int)moduleBase.Size))
            {
                continue;
            }
            string sizeText = string.Empty;
            string typeText = string.Empty;
            // These are the same code-to-abbreviation tables as in ModulesSpaceStationTrade, with
            // the same empty result for unmapped codes, and the text is not drawn here either.
            int parsedSize = UnityBuiltins.parseInt(size);
            if (parsedSize == 0)
            {
                sizeText = "S";
            }
            else if (parsedSize == 1)
            {
                sizeText = "M";
            }
            else if (parsedSize == 2)
            {
                sizeText = "L";
            }
            else if (parsedSize == 3)
            {
                sizeText = "VL";
            }
            int moduleType = UnityBuiltins.parseInt((int)moduleBase.ModuleType);
            if (moduleType == 0)
            {
                typeText = "Ga";
            }
            else if (moduleType == 1)
            {
                typeText = "En";
            }
            else if (moduleType == 2)
            {
                typeText = "Ra";
            }
            else if (moduleType == 3)
            {
                typeText = "Po";
            }
            else if (moduleType == 5)
            {
                typeText = "Ar";
            }
            else if (moduleType == 6)
            {
                typeText = "Ca";
            }
            else if (moduleType == 7)
            {
                typeText = "St";
            }
            else if (moduleType == 8)
            {
                typeText = "Re";
            }
            else if (moduleType == 9)
            {
                typeText = "Dr";
            }
            else if (moduleType == 10)
            {
                typeText = "Fa";
            }
            else if (moduleType == 11)
            {
                typeText = "Ha";
            }
            else if (moduleType == 12)
            {
                typeText = "RT";
            }
            else if (moduleType == 13)
            {
                typeText = "La";
            }
            else if (moduleType == 14)
            {
                typeText = "Br";
            }
            else if (moduleType == 15)
            {
                typeText = "AI";
            }
            // The buy price factor applies here, mirroring the station's sell price above. Damaged modules sell for
            // proportionally less.
            float price = Mathf.Round(((FactoryInfo)module.GetComponent(typeof(FactoryInfo))).BaseBuyCost * PriceMod * ModuleAndShipPriceModBuy * ((ModuleBase)module.GetComponent(typeof(ModuleBase))).GetStructurePerc());
            GUILayout.BeginHorizontal();
            GUILayout.Label(((ModuleBase)module.GetComponent(typeof(ModuleBase))).ModuleName, GUILayout.Width(ModuleNameSize));
            GUILayout.Label(RuntimeServices.op_Addition(price, string.Empty), GUILayout.Width(PrizeSize));
            // Toggles moduleShow2, the player-side selection. Unlike the station list, it does not
            // call SetLanguage before storing the module.
            if (GUILayout.Button(Info_, "TradeButton"))
            {
                if (moduleShow2 == module)
                {
                    moduleShow2 = null;
                }
                else
                {
                    moduleShow2 = module;
                }
            }
            // Only a module whose direct parent is named PlayerModules can be sold. A module
            // parented anywhere else shows its price and Info but no Sell button.
            if (module.transform.parent.name == "PlayerModules")
            {
                if (GUILayout.Button(Sell_, "TradeButton"))
                {
                    // The first two arguments are swapped compared with the Buy call in
                    // ModulesSpaceStationTrade, which reverses the direction of the trade. The
                    // price paid is the rounded buy-factor price shown in the row.
                    TradeModule(Station, Player, module, 1, (int)price, 1);
                }
            }
            GUILayout.EndHorizontal();
        }
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Draws an amount field, then rows for nukes, torpedoes, missiles and slugs, then one row for
    /// each droneTextList entry. Each row has a Buy button, a Sell button and the player's current
    /// count.
    /// </summary>
    public virtual void DroneStationTrade()
    {
        GUILayout.BeginArea(TradeDronePwindowRect, string.Empty, "AreaBack");
        GameObject station = Station;
        int[] dronesNumber = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).DronesNumber;
        // Every Buy branch checks funds against this money value, read once at the start of the
        // call. Sell branches instead reread the inventory each time they change it.
        int money = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money;
        UnityScript.Lang.Array selectedShips = UnitManager.GetInstance().GetAllSelected();
        GUILayout.BeginHorizontal();
        GUILayout.Space(10f);
        GUILayout.Label(RuntimeServices.op_Addition(Tradeamount_, ":"));
        // The field shows the current AmountToBuy and accepts at most 4 characters, so a typed
        // amount can go up to 9999.
        AmountToBuyStr = GUILayout.TextField(RuntimeServices.op_Addition(AmountToBuy, string.Empty), 4, GUILayout.Width(60f));
        AmountToBuy = 1;
        // A parsed value below 1 is raised to 1, so typing -5 trades a single unit and the field
        // shows 1 on the next draw.
        if (int.TryParse(AmountToBuyStr, out AmountToBuy) && AmountToBuy < 1)
        {
            AmountToBuy = 1;
        }
        // realamount starts each call equal to AmountToBuy, and only the Sell branches lower it to
        // the stock held. For example, an amount of 10 with 3 torpedoes held sells and pays for 3.
        realamount = AmountToBuy;
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUILayout.Label(Nukes_);
        GUILayout.FlexibleSpace();
        // The nuke label and charge use Mathf.Round(MunitionsCost[0] * PriceMod * AmountToBuy),
        // but the funds check compares against the unrounded product. The station's Money gains a
        // fixed 300 per unit times PriceMod.
        if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Buy_, ": "), Mathf.Round(TradeStuff.MunitionsCost[0] * PriceMod * AmountToBuy)), "TradeButton2"))
        {
            float funds = money;
            float unitCost = TradeStuff.MunitionsCost[0];
            if (funds >= unitCost * PriceMod * AmountToBuy)
            {
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).NukeAmmo = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).NukeAmmo + AmountToBuy;
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money = (int)(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money - Mathf.Round(TradeStuff.MunitionsCost[0] * PriceMod * AmountToBuy));
                Money = (int)(Money + Mathf.Round(300f * PriceMod * AmountToBuy));
            }
        }
        GUILayout.Space(10f);
        // Nukes sell for a third of the buy total. With cost 90, PriceMod 1 and an amount of 4,
        // the label reads 120. The station's Money drops by 100 per unit times PriceMod.
        if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Sell_, ": "), Mathf.Round(TradeStuff.MunitionsCost[0] * PriceMod * AmountToBuy / 3f)), "TradeButton2"))
        {
            int nukeAmmo = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).NukeAmmo;
            if (nukeAmmo > 0)
            {
                // With 2 nukes held and an amount of 5, realamount becomes 2, so both nukes are
                // removed and the payment covers 2 units.
                if (nukeAmmo <= realamount)
                {
                    realamount = nukeAmmo;
                }
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).NukeAmmo = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).NukeAmmo - realamount;
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money = (int)(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money + Mathf.Round(TradeStuff.MunitionsCost[0] * PriceMod * realamount / 3f));
                Money = (int)(Money - Mathf.Round(100f * PriceMod * realamount));
            }
        }
        GUILayout.Space(10f);
        // The count label is read after the buttons run, so it already reflects any trade made by
        // this call.
        GUILayout.Label(RuntimeServices.op_Addition(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).NukeAmmo, string.Empty), GUILayout.Width(45f));
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Label(Torpedoes_);
        GUILayout.FlexibleSpace();
        // Torpedo, missile and slug purchases follow one pattern. Funds are checked against the
        // rounded total, the player is charged that total, and the station's Money gains the same
        // amount.
        if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Buy_, ": "), Mathf.Round(TradeStuff.MunitionsCost[1] * PriceMod * AmountToBuy)), "TradeButton2"))
        {
            float funds = money;
            float unitCost = TradeStuff.MunitionsCost[1];
            if (funds >= Mathf.Round(unitCost * PriceMod * AmountToBuy))
            {
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Torpedoes = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Torpedoes + realamount;
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money = (int)(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money - Mathf.Round(TradeStuff.MunitionsCost[1] * PriceMod * AmountToBuy));
                Money = (int)(Money + Mathf.Round(TradeStuff.MunitionsCost[1] * PriceMod * AmountToBuy));
            }
        }
        GUILayout.Space(10f);
        // GUILayout.Button is evaluated before the stock test, so the button is always drawn but
        // does nothing when the player holds no torpedoes. This label is not rounded: with cost
        // 25, PriceMod 1 and an amount of 3 it reads 37.5. The payment uses Mathf.Round, which
        // rounds .5 to the even neighbour, so the player gets 38.
        if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Sell_, ": "), TradeStuff.MunitionsCost[1] * PriceMod * AmountToBuy / 2f), "TradeButton2") && ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Torpedoes > 0)
        {
            // The amount is capped at the torpedoes held before any are removed, so the payment
            // covers only the units actually sold.
            if (((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Torpedoes <= realamount)
            {
                realamount = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Torpedoes;
            }
            ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Torpedoes = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Torpedoes - realamount;
            ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money = (int)(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money + Mathf.Round(TradeStuff.MunitionsCost[1] * PriceMod * realamount / 2f));
            Money = (int)(Money - Mathf.Round(TradeStuff.MunitionsCost[1] * PriceMod * realamount / 2f));
        }
        GUILayout.Space(10f);
        GUILayout.Label(RuntimeServices.op_Addition(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Torpedoes, string.Empty), GUILayout.Width(45f));
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Label(Missiles_);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Buy_, ": "), Mathf.Round(TradeStuff.MunitionsCost[2] * PriceMod * AmountToBuy)), "TradeButton2"))
        {
            float funds = money;
            float unitCost = TradeStuff.MunitionsCost[2];
            if (funds >= Mathf.Round(unitCost * PriceMod * AmountToBuy))
            {
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Missiles = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Missiles + realamount;
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money = (int)(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money - Mathf.Round(TradeStuff.MunitionsCost[2] * PriceMod * AmountToBuy));
                Money = (int)(Money + Mathf.Round(TradeStuff.MunitionsCost[2] * PriceMod * AmountToBuy));
            }
        }
        GUILayout.Space(10f);
        // Missiles sell for half the buy total for the units actually sold, rounded, and the
        // station's Money drops by the same payment.
        if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Sell_, ": "), Mathf.Round(TradeStuff.MunitionsCost[2] * PriceMod * AmountToBuy / 2f)), "TradeButton2") && ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Missiles > 0)
        {
            if (((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Missiles <= realamount)
            {
                realamount = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Missiles;
            }
            ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Missiles = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Missiles - realamount;
            if (((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Missiles < 0)
            {
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Missiles = 0;
            }
            ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money = (int)(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money + Mathf.Round(TradeStuff.MunitionsCost[2] * PriceMod * realamount / 2f));
            Money = (int)(Money - Mathf.Round(TradeStuff.MunitionsCost[2] * PriceMod * realamount / 2f));
        }
        GUILayout.Space(10f);
        GUILayout.Label(RuntimeServices.op_Addition(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Missiles, string.Empty), GUILayout.Width(45f));
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Label(Slugs_);
        GUILayout.FlexibleSpace();
        // The Slugs row trades the CannonAmmo count. Its Buy branch adds AmountToBuy directly, and
        // its Sell branch caps the amount at CannonAmmo, as the other munitions rows do.
        if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Buy_, ": "), Mathf.Round(TradeStuff.MunitionsCost[3] * PriceMod * AmountToBuy)), "TradeButton2"))
        {
            float funds = money;
            float unitCost = TradeStuff.MunitionsCost[3];
            if (funds >= Mathf.Round(unitCost * PriceMod * AmountToBuy))
            {
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).CannonAmmo = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).CannonAmmo + AmountToBuy;
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money = (int)(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money - Mathf.Round(TradeStuff.MunitionsCost[3] * PriceMod * AmountToBuy));
                Money = (int)(Money + Mathf.Round(TradeStuff.MunitionsCost[3] * PriceMod * AmountToBuy));
            }
        }
        GUILayout.Space(10f);
        if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Sell_, ": "), Mathf.Round(TradeStuff.MunitionsCost[3] * PriceMod * AmountToBuy / 2f)), "TradeButton2") && ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).CannonAmmo > 0)
        {
            if (((FleetInventory)Player.GetComponent(typeof(FleetInventory))).CannonAmmo <= realamount)
            {
                realamount = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).CannonAmmo;
            }
            ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).CannonAmmo = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).CannonAmmo - realamount;
            if (((FleetInventory)Player.GetComponent(typeof(FleetInventory))).CannonAmmo < 0)
            {
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).CannonAmmo = 0;
            }
            ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money = (int)(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money + Mathf.Round(TradeStuff.MunitionsCost[3] * PriceMod * realamount / 2f));
            Money = (int)(Money - Mathf.Round(TradeStuff.MunitionsCost[3] * PriceMod * realamount / 2f));
        }
        GUILayout.Space(10f);
        GUILayout.Label(RuntimeServices.op_Addition(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).CannonAmmo, string.Empty), GUILayout.Width(45f));
        GUILayout.EndHorizontal();
        // Index i selects the label, the price in TradeStuff.DronePrice and the count in
        // DronesNumber. Both arrays must therefore have at least as many entries as droneTextList,
        // or indexing throws.
        for (int i = 0; i < droneTextList.Length; i++)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label(droneTextList[i]);
            GUILayout.FlexibleSpace();
            if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Buy_, ": "), Mathf.Round(TradeStuff.DronePrice[i] * PriceMod * AmountToBuy)), "TradeButton2"))
            {
                float funds = money;
                float unitCost = TradeStuff.DronePrice[i];
                if (funds >= Mathf.Round(unitCost * PriceMod * AmountToBuy))
                {
                    ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).AddDrone(i, AmountToBuy);
                    ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money = (int)(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money - Mathf.Round(TradeStuff.DronePrice[i] * PriceMod * AmountToBuy));
                    Money = (int)(Money + Mathf.Round(TradeStuff.DronePrice[i] * PriceMod * AmountToBuy));
                }
            }
            GUILayout.Space(10f);
            // Drones sell at half price. With a price of 200, PriceMod 1.1 and an amount of 3, the
            // label shows Mathf.Round(330) = 330. The sale is capped at DronesNumber[i] in the
            // same way as the munitions rows.
            if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Sell_, ": "), Mathf.Round(TradeStuff.DronePrice[i] * PriceMod * AmountToBuy * 0.5f)), "TradeButton2") && ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).DronesNumber[i] > 0)
            {
                if (((FleetInventory)Player.GetComponent(typeof(FleetInventory))).DronesNumber[i] <= realamount)
                {
                    realamount = ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).DronesNumber[i];
                }
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).RemoveDrone(i, realamount);
                ((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money = (int)(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).Money + Mathf.Round(TradeStuff.DronePrice[i] * PriceMod * realamount * 0.5f));
                Money = (int)(Money - Mathf.Round(TradeStuff.DronePrice[i] * PriceMod * realamount * 0.5f));
            }
            GUILayout.Space(10f);
            // The drone count is reread from the inventory after both buttons, so it shows the
            // result of a trade made in this call.
            GUILayout.Label(RuntimeServices.op_Addition(((FleetInventory)Player.GetComponent(typeof(FleetInventory))).DronesNumber[i], string.Empty), GUILayout.Width(45f));
            GUILayout.EndHorizontal();
        }
        // No scroll view wraps this panel, so closing the area is the only End call left once
        // every row's horizontal group has been ended.
        GUILayout.EndArea();
    }
}
