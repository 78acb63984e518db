/*
 * Runs two station coroutines as hand-written state machines, where the field _state picks where
 * each MoveNext call resumes. The docking routine takes queued ships one at a time, steers each
 * one to the release point and then to the SpawnPoint, opens and closes the door on the way, and
 * hands the ship to DisableDockedShip once it arrives. The trade routine limits the order to what
 * is in stock, prices it, checks the buyer's balance and changes cargo before any money moves.
 * Half a second later it checks whether the station's trade stock is used up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

public partial class SpaceStationEncounter : MonoBehaviour
{
	internal sealed partial class HandleShipDockGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal sealed partial class HandleShipDockEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			public override bool MoveNext()
			{
				// State 1 means finished. State 0 is the first call and clears the step flags.
				// Later calls resume with state 2, which matches no case, so the docking logic
				// runs again on every frame.
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 0:
					{
						step1 = false;
						step2 = false;
						break;
					}
				}
				if (station.DockingShips.length > 0 || station.DockShip)
				{
					if (!station.DockShip)
					{
						// A ship is only taken from the queue while no ship is docking, so ships
						// dock one after another.
						station.DockShip = station.DockingShips.Pop() as GameObject;
						step1 = false;
						step2 = false;
					}
					if (station.DockShip)
					{
						// First leg: while the ship is more than 5 units from ReleasePoint and no
						// step has started, it keeps being steered there.
						if (Vector3.Distance(station.DockShip.transform.position, station.ReleasePoint.position) > 5 && !step1 && !step2)
						{
							station.DockShip.SendMessage("SetTargetDirectionObj", station.ReleasePoint.gameObject);
						}
						else if (((SpaceShip)station.DockShip.GetComponent(typeof(SpaceShip))).GetTargetGameObject() != station.transform.Find("SpawnPoint").gameObject && !step1)
						{
							// step1 marks the inward leg as started, so the door, collider and
							// target changes below happen once per ship.
							step1 = true;
							station.DockShip.SendMessage("SetTargetDirectionObj", station.transform.Find("SpawnPoint").gameObject);
							((SpaceShip)station.DockShip.GetComponent(typeof(SpaceShip))).CheckForProximityTrigger(false);
							station.DockShip.SendMessage("ToggleColliders", false);
							station.OpenDoorFunc2(true);
						}
						// The door shuts at 12 units and docking happens at 5 units. For example,
						// a ship at 8 units has a closed door but is not docked yet.
						if (Vector3.Distance(station.DockShip.transform.position, station.transform.Find("SpawnPoint").position) < 12 && step1)
						{
							station.OpenDoorFunc2(false);
						}
						if (Vector3.Distance(station.DockShip.transform.position, station.transform.Find("SpawnPoint").position) < 5)
						{
							station.DockShip.transform.parent = station.transform.Find("TradeShips");
							station.StartCoroutine_Auto(station.DisableDockedShip(station.DockShip));
							// Clearing DockShip lets the next call take the next queued ship.
							station.DockShip = null;
						}
					}
					else
					{
						// This branch runs when the value taken from the queue gave no usable
						// GameObject.
						step1 = false;
						step2 = false;
						station.OpenDoorFunc2(false);
					}
				}
				// Yields null and sets state 2, so this loop runs again next frame.
				return YieldDefault(2);
			}
		}
	}
	
	[Serializable]
	internal sealed class BuyGoodGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal GameObject buyer;
		
		internal GameObject seller;
		
		internal int tradeItem;
		
		internal int amount;
		
		internal float prize;
		
		internal int inStock;
		
		internal SpaceStationEncounter owner;
		
		public BuyGoodGenerator(GameObject Buyer, GameObject Seller, int TradeItem, int Amount, float Prize, int InStock, SpaceStationEncounter station)
		{
			buyer = Buyer;
			seller = Seller;
			tradeItem = TradeItem;
			amount = Amount;
			prize = Prize;
			inStock = InStock;
			owner = station;
		}
		
		/// <summary>
		/// Each enumeration gets its own enumerator with copies of the order values, so amount and
		/// prize changes stay local to that run.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new SpaceStationEncounter.BuyGoodGenerator.BuyGoodEnumerator(buyer, seller, tradeItem, amount, prize, inStock, owner);
		}
		
		[Serializable]
		internal sealed class BuyGoodEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int money;
			
			internal Array tradeInventory;
			
			internal bool allSold;
			
			internal int tradeIndex;
			
			internal int cargoIndex;
			
			internal int[] tradeAmounts;
			
			internal int tradeAmountCount;
			
			internal GameObject buyer;
			
			internal GameObject seller;
			
			internal int tradeItem;
			
			internal int amount;
			
			internal float prize;
			
			internal int inStock;
			
			internal SpaceStationEncounter owner;
			
			public BuyGoodEnumerator(GameObject Buyer, GameObject Seller, int TradeItem, int Amount, float Prize, int InStock, SpaceStationEncounter station)
			{
				buyer = Buyer;
				seller = Seller;
				tradeItem = TradeItem;
				amount = Amount;
				prize = Prize;
				inStock = InStock;
				owner = station;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					// Runs after the 0.5 second wait. allSold stays true only if no TradeAmount
					// entry is above zero, and an empty array also counts as sold out.
					case 2:
					{
						allSold = true;
						cargoIndex = 0;
						tradeAmounts = ((ShipCargo)owner.transform.GetComponent(typeof(ShipCargo))).TradeAmount;
						tradeAmountCount = tradeAmounts.Length;
						for (; cargoIndex < tradeAmountCount; cargoIndex++)
						{
							if (tradeAmounts[cargoIndex] > 0)
							{
								allSold = false;
							}
						}
						if (allSold)
						{
							if (GameObject.Find("SteamStuff"))
							{
								GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1015);
							}
						}
						// Setting state 1 makes any further call return false.
						YieldDefault(1);
						return false;
					}
				}
				print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Buyer: ", buyer), " Seller "), seller), " Prize : "), prize), " Amount : "), amount), " InStock : "), inStock));
				// The order is clamped to stock. For example, asking for 10 with 4 in stock trades
				// 4, and 0 in stock ends the trade.
				if (inStock < amount)
				{
					amount = inStock;
				}
				if (amount == 0)
				{
					return false;
				}
				// prize is read as a unit price and becomes the total. For example, 2.4 × 3 = 7.2,
				// which rounds to 7.
				prize = prize *= amount;
				prize = Mathf.Round(prize);
				print(prize);
				money = 0;
				if (seller != owner.gameObject)
				{
					money = ((FleetInventory)owner.Player.GetComponent(typeof(FleetInventory))).Money;
				}
				else
				{
					money = owner.Money;
				}
				print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(money, "  "), owner.Money));
				// This choice replaces the earlier one, so the buyer's balance (station or player
				// fleet) is the value compared with the price.
				if (buyer == owner.gameObject)
				{
					money = owner.Money;
				}
				else
				{
					money = ((FleetInventory)owner.Player.GetComponent(typeof(FleetInventory))).Money;
				}
				print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(money, "  "), owner.Money));
				if (!(money >= prize))
				{
					print("Not enough Money");
					return false;
				}
				// Cargo goes to the buyer first, so if this fails no money or seller stock
				// changes.
				if (!UnitManager.GetInstance().ChangeCargoAmount(buyer, amount, tradeItem, owner.transform.position, owner.ModRange))
				{
					print("UnitManager.GetInstance().ChangeCargoAmount failed");
					YieldDefault(1);
					return false;
				}
				// The message payload has two slots: [0] is the change in count and [1] is the
				// item index.
				tradeInventory = new Array();
				tradeInventory.length = 2;
				// The station is buying, so the player fleet gains the rounded price and the
				// station pays it.
				if (buyer == owner.gameObject)
				{
					((FleetInventory)owner.Player.GetComponent(typeof(FleetInventory))).ChangeMoney((int)Mathf.Round(prize));
					buyer.SendMessage("ChangeMoney", Mathf.Round(-prize));
					tradeInventory[1] = tradeItem;
					tradeInventory[0] = amount;
					// Only the negative count is kept, so the seller's stock drops by amount.
					tradeInventory[0] = -amount;
					seller.SendMessage("ChangeAmount", tradeInventory);
				}
				else
				{
					((FleetInventory)owner.Player.GetComponent(typeof(FleetInventory))).ChangeMoney((int)Mathf.Round(-prize));
					// Another buyer means the player fleet pays and the seller receives the same
					// rounded amount.
					seller.SendMessage("ChangeMoney", Mathf.Round(prize));
					tradeInventory[1] = tradeItem;
					tradeInventory[0] = amount;
					tradeInventory[0] = -amount;
					seller.SendMessage("ChangeAmount", tradeInventory);
				}
				// Waits half a second, then resumes in state 2 for the stock check.
				return Yield(2, new WaitForSeconds(0.5f));
			}
		}
	}
}
