/*
 * Coroutine state machines that sort units for UnitManager by what their radar sees and by which
 * tags are in range, and that time a truce before pirates turn hostile to the player. Each
 * enumerator keeps its progress in _state: Yield or YieldDefault stores the next state and hands
 * one value out, and the next MoveNext call resumes from that state. When run as a Unity
 * coroutine, a yielded null waits one frame and a WaitForSeconds waits its time. Each sight scan
 * runs its whole loop in one call, yields once, and ends on the following call. The scans share
 * manager fields such as TaginUse, UnitListInUse and the per-category lists, and overwrite them on
 * every run, so two scans running together write into the same fields.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;

public partial class UnitManager : MonoBehaviour
{
	internal sealed partial class jj : GenericGenerator<object>
	{
		internal sealed partial class jk : GenericGeneratorEnumerator<object>, IEnumerator
		{
			/// <summary>
			/// Resumable scan over bzi.allUnitsList. State 0 starts it, state 3 goes back to the
			/// unit loop, state 2 goes back to the tag comparison and state 4 goes back to the
			/// hostility calls. Any other state, including 1 after the end, returns false. Every
			/// step yields null, so the work is spread over many resumes.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						// byx collects the tags of units found within range; it is rebuilt on
						// every run, so tags from an earlier run never carry over.
						byx = new Array();
						print(RuntimeServices.op_Addition("Checking for hostility within range ", bzi.allUnitsList.length));
						byy = default(float);
						// bzc stays open across yields, and NextUnitInRange advances it by one
						// unit per resume.
						bzc = UnityRuntimeServices.GetEnumerator(bzi.allUnitsList);
						return NextUnitInRange();
					case 2:
						return NextKnownTag();
					case 3:
						return NextUnitInRange();
					case 4:
						return NextHostilityCheck();
					default:
						return false;
				}
			}

			private bool NextUnitInRange()
			{
				// Once the unit list is exhausted, the tag list is final and a new enumerator bze
				// walks it for the hostility checks.
				if (!bzc.MoveNext())
				{
					print(RuntimeServices.op_Addition("Tag Array Length : ", byx.length));
					bze = UnityRuntimeServices.GetEnumerator(byx);
					return NextHostilityCheck();
				}
				byz = (GameObject)RuntimeServices.Coerce(bzc.Current, typeof(GameObject));
				// Null or destroyed entries fail the Unity bool conversion and are skipped with a
				// one-step yield.
				if ((bool)(Object)byz)
				{
					// byy is the straight-line distance from bzf to the unit. With bzf at (0,0,0)
					// and a unit at (3,4,0) it is 5, and the unit is kept only when that is below
					// bzg, so a bzg of 5 excludes it.
					byy = (bzf - byz.transform.position).magnitude;
					UnityRuntimeServices.Update(bzc, byz);
					if (!(byy >= bzg))
					{
						// The first in-range unit seeds the empty list directly; later units are
						// compared against the listed tags in NextKnownTag.
						if (byx.length == 0)
						{
							byx.Add(byz.tag);
							UnityRuntimeServices.Update(bzc, byz);
						}
						// bzb restarts at the first listed tag for every in-range unit.
						bzb = UnityRuntimeServices.GetEnumerator(byx);
						return NextKnownTag();
					}
				}
				// Out-of-range or dead units cost one yield, and state 3 re-enters this method for
				// the next unit.
				return YieldDefault(3);
			}

			/// <summary>
			/// Walks byx from where bzb stopped. When the listed tag under the cursor differs from
			/// the unit's tag, the unit's tag is appended and the step yields with state 2, which
			/// resumes the same walk. An equal tag or the end of the list yields with state 3 and
			/// moves on to the next unit.
			/// </summary>
			private bool NextKnownTag()
			{
				if (bzb.MoveNext())
				{
					bza = (string)RuntimeServices.Coerce(bzb.Current, typeof(string));
					if (!(bza == byz.tag))
					{
						byx.Add(byz.tag);
						UnityRuntimeServices.Update(bzc, byz);
						return YieldDefault(2);
					}
				}
				return YieldDefault(3);
			}

			/// <summary>
			/// Each resume handles one collected tag and yields with state 4, so n tags take n
			/// resumes after the unit scan.
			/// </summary>
			private bool NextHostilityCheck()
			{
				if (!bze.MoveNext())
				{
					// YieldDefault(1) only records the finished state; returning false ends the
					// enumeration, and any later call hits the default branch.
					YieldDefault(1);
					return false;
				}
				bzd = (string)RuntimeServices.Coerce(bze.Current, typeof(string));
				// CheckForHostility is called in both argument orders, tag against bzh and then
				// bzh against tag, so the relation is evaluated from each side.
				bzi.CheckForHostility(bzd, bzh);
				UnityRuntimeServices.Update(bze, bzd);
				bzi.CheckForHostility(bzh, bzd);
				UnityRuntimeServices.Update(bze, bzd);
				return YieldDefault(4);
			}
		}
	}

	/// <summary>
	/// Factory for the pirate truce countdown; it stores the manager and gives each enumeration a
	/// fresh jm over it.
	/// </summary>
	[Serializable]
	internal sealed class jl : GenericGenerator<WaitForSeconds>
	{
		internal UnitManager manager;

		public jl(UnitManager self_)
		{
			manager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new jm(manager);
		}

		[Serializable]
		internal sealed class jm : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal UnitManager manager;

			public jm(UnitManager self_)
			{
				manager = self_;
			}

			/// <summary>
			/// Counts down from PirateTempNoHostility in one-second waits and then makes pirates
			/// hostile to the player; PirateTempAcive marks a running countdown and also lets other
			/// code cancel it. For example, with PirateTempNoHostility at 3 the value goes 3, 2, 1,
			/// 0 over three waits, so SetToHostileToPlayer runs after about three seconds. With 0
			/// it drops to -1 after the first wait and fires after one second.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						// If a countdown is already running this one ends at once, so only one
						// timer drives the shared fields.
						if (manager.PirateTempAcive)
						{
							return false;
						}
						manager.PirateTempAcive = true;
						manager.PirateTempTimeLeft = manager.PirateTempNoHostility;
						return WaitOneSecond();
					case 2:
						manager.PirateTempTimeLeft--;
						if (manager.PirateTempTimeLeft > 0)
						{
							// Clearing PirateTempAcive during a wait stops the countdown without
							// making pirates hostile.
							if (!manager.PirateTempAcive)
							{
								return false;
							}
							return WaitOneSecond();
						}
						// Reached only once the count is 0 or below; the flag is cleared
						// afterwards so that a later start can run again.
						manager.SetToHostileToPlayer("Pirates");
						manager.PirateTempAcive = false;
						YieldDefault(1);
						return false;
					default:
						return false;
				}
			}

			/// <summary>
			/// Logs a line and yields a one-second wait that resumes at state 2; each call is one
			/// tick of the countdown.
			/// </summary>
			private bool WaitOneSecond()
			{
				print("Loopin ");
				return Yield(2, new WaitForSeconds(1f));
			}
		}
	}

	/// <summary>
	/// Factory for a second pirate countdown that continues from the current PirateTempTimeLeft
	/// instead of reloading it.
	/// </summary>
	[Serializable]
	internal sealed class jn : GenericGenerator<WaitForSeconds>
	{
		internal UnitManager manager;

		public jn(UnitManager self_)
		{
			manager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new jo(manager);
		}

		[Serializable]
		internal sealed class jo : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal UnitManager manager;

			public jo(UnitManager self_)
			{
				manager = self_;
			}

			/// <summary>
			/// Works like jm, but PirateTempTimeLeft is not reloaded, so the countdown resumes from
			/// whatever value is stored; with 2 left it fires after two waits. Unlike jm, clearing
			/// PirateTempAcive during a wait still ends in SetToHostileToPlayer on the next tick
			/// instead of returning quietly.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						if (manager.PirateTempAcive)
						{
							return false;
						}
						manager.PirateTempAcive = true;
						return Yield(2, new WaitForSeconds(1f));
					case 2:
						// Both the count reaching 0 and an outside clear of the flag fall through
						// to the hostility call below.
						manager.PirateTempTimeLeft--;
						if (manager.PirateTempTimeLeft <= 0)
						{
							manager.PirateTempAcive = false;
						}
						else if (manager.PirateTempAcive)
						{
							return Yield(2, new WaitForSeconds(1f));
						}
						manager.SetToHostileToPlayer("Pirates");
						manager.PirateTempAcive = false;
						YieldDefault(1);
						return false;
					default:
						return false;
				}
			}
		}
	}

	/// <summary>
	/// Factory for the hostile sight scan. It keeps the tag, the unit list, the output list and the
	/// notify flag, and each enumeration gets its own jq holding the same references.
	/// </summary>
	[Serializable]
	internal sealed class jp : GenericGenerator<object>
	{
		internal string tagInUse;

		internal Array unitList;

		internal Array hostileUnitList;

		internal bool notify;

		internal UnitManager manager;

		public jp(string TaginUs, Array UnitListInU, Array HostileUnitListInU, bool notify, UnitManager self_)
		{
			tagInUse = TaginUs;
			unitList = UnitListInU;
			hostileUnitList = HostileUnitListInU;
			this.notify = notify;
			manager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new jq(tagInUse, unitList, hostileUnitList, notify, manager);
		}

		[Serializable]
		internal sealed class jq : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Array enemyUnits;

			internal bool alreadyListed;

			internal GameObject unit;

			internal GameObject seenShip;

			internal GameObject knownHostile;

			internal IEnumerator hostileEnumerator;

			internal IEnumerator seenEnumerator;

			internal IEnumerator unitEnumerator;

			internal string tagInUse;

			internal Array unitList;

			internal Array hostileUnitList;

			internal bool notify;

			internal UnitManager manager;

			public jq(string TaginUs, Array UnitListInU, Array HostileUnitListInU, bool notify, UnitManager self_)
			{
				tagInUse = TaginUs;
				unitList = UnitListInU;
				hostileUnitList = HostileUnitListInU;
				this.notify = notify;
				manager = self_;
			}

			/// <summary>
			/// Runs the whole scan on its first call, yields null once with state 2, and ends on
			/// the next call. For each live unit, its SpaceShip reports which enemies of TaginUse
			/// its radar sees in mode 2. Each live seen ship is appended to HostileUnitListInUse
			/// unless it is already there, so a ship seen by several units appears once.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						break;
					case 2:
						YieldDefault(1);
						return false;
					default:
						return false;
				}
				try
				{
					manager.TaginUse = tagInUse;
					manager.UnitListInUse = unitList;
					manager.HostileUnitListInUse = hostileUnitList;
					// HostileUnitListInUse is the caller's own array, so setting its length to 0
					// empties the array the caller passed, and the list is rebuilt from scratch on
					// each run.
					manager.HostileUnitListInUse.length = 0;
					// The enemy list is fetched once and shared by all units in this pass.
					enemyUnits = manager.GetEnemyUnitList(manager.TaginUse);
					alreadyListed = false;
					if (manager.UnitListInUse.length > 0)
					{
						unitEnumerator = UnityRuntimeServices.GetEnumerator(manager.UnitListInUse);
						while (unitEnumerator.MoveNext())
						{
							unit = (GameObject)RuntimeServices.Coerce(unitEnumerator.Current, typeof(GameObject));
							if ((bool)(Object)unit)
							{
								// A unit without a SpaceShip component makes this line throw; the
								// catch below logs the error and keeps whatever was added before
								// it.
								manager.ShipListfromList = ((SpaceShip)unit.GetComponent(typeof(SpaceShip))).HostilesSeenByRadar(enemyUnits, notify, 2);
								UnityRuntimeServices.Update(unitEnumerator, unit);
								if (manager.ShipListfromList.length <= 0)
								{
									continue;
								}
								seenEnumerator = UnityRuntimeServices.GetEnumerator(manager.ShipListfromList);
								while (seenEnumerator.MoveNext())
								{
									seenShip = (GameObject)RuntimeServices.Coerce(seenEnumerator.Current, typeof(GameObject));
									if (!(bool)(Object)seenShip)
									{
										continue;
									}
									// Reset for each seen ship before the linear scan over the
									// hostiles already listed.
									alreadyListed = false;
									hostileEnumerator = UnityRuntimeServices.GetEnumerator(manager.HostileUnitListInUse);
									while (hostileEnumerator.MoveNext())
									{
										knownHostile = (GameObject)RuntimeServices.Coerce(hostileEnumerator.Current, typeof(GameObject));
										// Destroyed entries in the output list are ignored in the
										// comparison.
										if ((bool)(Object)knownHostile && (Object)seenShip == (Object)knownHostile)
										{
											alreadyListed = true;
											break;
										}
									}
									if (!alreadyListed)
									{
										manager.HostileUnitListInUse.Add(seenShip);
										UnityRuntimeServices.Update(seenEnumerator, seenShip);
									}
								}
							}
						}
					}
				}
				catch (Exception message)
				{
					// Any exception ends the scan early, and the log adds the enemy list and the
					// notify flag; the enumerator still yields and finishes normally afterwards.
					Debug.LogWarning(message);
					print(enemyUnits);
					print(notify);
				}
				return YieldDefault(2);
			}
		}
	}

	/// <summary>
	/// Factory for the friendly sight scan over a given unit list and tag.
	/// </summary>
	[Serializable]
	internal sealed class jr : GenericGenerator<object>
	{
		internal string tagInUse;

		internal Array unitList;

		internal UnitManager manager;

		public jr(string TaginUs, Array UnitListInU, UnitManager self_)
		{
			tagInUse = TaginUs;
			unitList = UnitListInU;
			manager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new js(tagInUse, unitList, manager);
		}

		[Serializable]
		internal sealed class js : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal bool alreadyListed;

			internal Array seenShips;

			internal GameObject unit;

			internal GameObject seenShip;

			internal GameObject knownFriendly;

			internal IEnumerator friendlyEnumerator;

			internal IEnumerator seenEnumerator;

			internal IEnumerator unitEnumerator;

			internal string tagInUse;

			internal Array unitList;

			internal UnitManager manager;

			public js(string TaginUs, Array UnitListInU, UnitManager self_)
			{
				tagInUse = TaginUs;
				unitList = UnitListInU;
				manager = self_;
			}

			/// <summary>
			/// Same single-pass shape as jq, with radar mode 0 and no notify. Friendly ships found
			/// are appended to manager.FriendlyUnitsList, which is not cleared here, so entries
			/// build up across runs and only duplicates are filtered out. There is no try block, so
			/// an exception, such as one from a unit without a SpaceShip, leaves MoveNext uncaught.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						break;
					case 2:
						YieldDefault(1);
						return false;
					default:
						return false;
				}
				manager.TaginUse = tagInUse;
				alreadyListed = false;
				// seenShips belongs to this enumerator and is replaced for each unit, unlike the
				// manager fields used by the hostile scans.
				seenShips = new Array();
				if (unitList.length > 0)
				{
					unitEnumerator = UnityRuntimeServices.GetEnumerator(unitList);
					while (unitEnumerator.MoveNext())
					{
						unit = (GameObject)RuntimeServices.Coerce(unitEnumerator.Current, typeof(GameObject));
						if ((bool)(Object)unit)
						{
							// GetFriendlyUnitList is called again for every unit rather than once
							// per pass.
							seenShips = ((SpaceShip)unit.GetComponent(typeof(SpaceShip))).HostilesSeenByRadar(manager.GetFriendlyUnitList(tagInUse), false, 0);
							UnityRuntimeServices.Update(unitEnumerator, unit);
							if (seenShips.length <= 0)
							{
								continue;
							}
							seenEnumerator = UnityRuntimeServices.GetEnumerator(seenShips);
							while (seenEnumerator.MoveNext())
							{
								seenShip = (GameObject)RuntimeServices.Coerce(seenEnumerator.Current, typeof(GameObject));
								alreadyListed = false;
								// The duplicate check scans the whole of FriendlyUnitsList, so its
								// cost grows with seen ships times listed friendlies.
								friendlyEnumerator = UnityRuntimeServices.GetEnumerator(manager.FriendlyUnitsList);
								while (friendlyEnumerator.MoveNext())
								{
									knownFriendly = (GameObject)RuntimeServices.Coerce(friendlyEnumerator.Current, typeof(GameObject));
									if ((Object)seenShip == (Object)knownFriendly)
									{
										alreadyListed = true;
										break;
									}
								}
								if (!alreadyListed)
								{
									manager.FriendlyUnitsList.Add(seenShip);
									UnityRuntimeServices.Update(seenEnumerator, seenShip);
								}
							}
						}
					}
				}
				return YieldDefault(2);
			}
		}
	}

	/// <summary>
	/// Factory for the neutral sight scan that adds its results to manager.NeutralUnitsList.
	/// </summary>
	[Serializable]
	internal sealed class jt : GenericGenerator<object>
	{
		internal string tagInUse;

		internal Array unitList;

		internal UnitManager manager;

		public jt(string TaginUs, Array UnitListInU, UnitManager self_)
		{
			tagInUse = TaginUs;
			unitList = UnitListInU;
			manager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ju(tagInUse, unitList, manager);
		}

		[Serializable]
		internal sealed class ju : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal bool alreadyListed;

			internal GameObject unit;

			internal GameObject seenShip;

			internal GameObject knownNeutral;

			internal IEnumerator neutralEnumerator;

			internal IEnumerator seenEnumerator;

			internal IEnumerator unitEnumerator;

			internal string tagInUse;

			internal Array unitList;

			internal UnitManager manager;

			public ju(string TaginUs, Array UnitListInU, UnitManager self_)
			{
				tagInUse = TaginUs;
				unitList = UnitListInU;
				manager = self_;
			}

			/// <summary>
			/// Single pass with radar mode 1 against the neutral list for the tag; each newly seen
			/// ship is appended to NeutralUnitsList unless it is already present, and earlier
			/// entries stay. The radar result for each unit is stored in
			/// manager.NeutralShipListfromList, so afterwards that field holds the result for the
			/// last live unit scanned. Exceptions propagate out of MoveNext.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						break;
					case 2:
						YieldDefault(1);
						return false;
					default:
						return false;
				}
				manager.TaginUse = tagInUse;
				alreadyListed = false;
				if (unitList.length > 0)
				{
					unitEnumerator = UnityRuntimeServices.GetEnumerator(unitList);
					while (unitEnumerator.MoveNext())
					{
						unit = (GameObject)RuntimeServices.Coerce(unitEnumerator.Current, typeof(GameObject));
						if ((bool)(Object)unit)
						{
							manager.NeutralShipListfromList = ((SpaceShip)unit.GetComponent(typeof(SpaceShip))).HostilesSeenByRadar(manager.GetNeutralUnitList(tagInUse), false, 1);
							UnityRuntimeServices.Update(unitEnumerator, unit);
							if (manager.NeutralShipListfromList.length <= 0)
							{
								continue;
							}
							seenEnumerator = UnityRuntimeServices.GetEnumerator(manager.NeutralShipListfromList);
							while (seenEnumerator.MoveNext())
							{
								seenShip = (GameObject)RuntimeServices.Coerce(seenEnumerator.Current, typeof(GameObject));
								alreadyListed = false;
								neutralEnumerator = UnityRuntimeServices.GetEnumerator(manager.NeutralUnitsList);
								while (neutralEnumerator.MoveNext())
								{
									knownNeutral = (GameObject)RuntimeServices.Coerce(neutralEnumerator.Current, typeof(GameObject));
									if ((Object)seenShip == (Object)knownNeutral)
									{
										alreadyListed = true;
										break;
									}
								}
								if (!alreadyListed)
								{
									manager.NeutralUnitsList.Add(seenShip);
									UnityRuntimeServices.Update(seenEnumerator, seenShip);
								}
							}
						}
					}
				}
				return YieldDefault(2);
			}
		}
	}

	/// <summary>
	/// Factory for the scan that adds radar-seen enemies to the player's hostile list, with a
	/// notify flag.
	/// </summary>
	[Serializable]
	internal sealed class jv : GenericGenerator<object>
	{
		internal string tagInUse;

		internal Array unitList;

		internal bool notify;

		internal UnitManager manager;

		public jv(string TaginUs, Array UnitListInU, bool notify, UnitManager self_)
		{
			tagInUse = TaginUs;
			unitList = UnitListInU;
			this.notify = notify;
			manager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new jw(tagInUse, unitList, notify, manager);
		}

		[Serializable]
		internal sealed class jw : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Array enemyUnits;

			internal bool alreadyListed;

			internal GameObject unit;

			internal GameObject seenShip;

			internal GameObject knownHostile;

			internal IEnumerator hostileEnumerator;

			internal IEnumerator seenEnumerator;

			internal IEnumerator unitEnumerator;

			internal string tagInUse;

			internal Array unitList;

			internal bool notify;

			internal UnitManager manager;

			public jw(string TaginUs, Array UnitListInU, bool notify, UnitManager self_)
			{
				tagInUse = TaginUs;
				unitList = UnitListInU;
				this.notify = notify;
				manager = self_;
			}

			/// <summary>
			/// Works like jq, but uses radar mode 3 and appends to manager.PlayerHostileUnitsList.
			/// That list is not cleared, so earlier entries stay and only duplicates are skipped.
			/// UnitListInUse and ShipListfromList are overwritten as shared state, and exceptions
			/// are logged while the enumerator still finishes normally.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						break;
					case 2:
						YieldDefault(1);
						return false;
					default:
						return false;
				}
				try
				{
					manager.TaginUse = tagInUse;
					manager.UnitListInUse = unitList;
					enemyUnits = manager.GetEnemyUnitList(manager.TaginUse);
					alreadyListed = false;
					if (manager.UnitListInUse.length > 0)
					{
						unitEnumerator = UnityRuntimeServices.GetEnumerator(manager.UnitListInUse);
						while (unitEnumerator.MoveNext())
						{
							unit = (GameObject)RuntimeServices.Coerce(unitEnumerator.Current, typeof(GameObject));
							if ((bool)(Object)unit)
							{
								manager.ShipListfromList = ((SpaceShip)unit.GetComponent(typeof(SpaceShip))).HostilesSeenByRadar(enemyUnits, notify, 3);
								UnityRuntimeServices.Update(unitEnumerator, unit);
								if (manager.ShipListfromList.length <= 0)
								{
									continue;
								}
								seenEnumerator = UnityRuntimeServices.GetEnumerator(manager.ShipListfromList);
								while (seenEnumerator.MoveNext())
								{
									seenShip = (GameObject)RuntimeServices.Coerce(seenEnumerator.Current, typeof(GameObject));
									// Every seen ship is logged here, including ones already
									// listed.
									print(RuntimeServices.op_Addition("Hacked Ship Seen ", seenShip));
									UnityRuntimeServices.Update(seenEnumerator, seenShip);
									alreadyListed = false;
									hostileEnumerator = UnityRuntimeServices.GetEnumerator(manager.PlayerHostileUnitsList);
									while (hostileEnumerator.MoveNext())
									{
										knownHostile = (GameObject)RuntimeServices.Coerce(hostileEnumerator.Current, typeof(GameObject));
										if ((Object)seenShip == (Object)knownHostile)
										{
											alreadyListed = true;
											break;
										}
									}
									if (!alreadyListed)
									{
										print(RuntimeServices.op_Addition("Hacked Ship added ", seenShip));
										UnityRuntimeServices.Update(seenEnumerator, seenShip);
										manager.PlayerHostileUnitsList.Add(seenShip);
										UnityRuntimeServices.Update(seenEnumerator, seenShip);
									}
								}
							}
						}
					}
				}
				catch (Exception message)
				{
					Debug.LogWarning(message);
				}
				return YieldDefault(2);
			}
		}
	}

	/// <summary>
	/// Factory for a neutral scan whose result goes into an array the caller supplies, not into
	/// NeutralUnitsList.
	/// </summary>
	[Serializable]
	internal sealed class jx : GenericGenerator<object>
	{
		internal string tagInUse;

		internal Array unitList;

		internal Array neutralUnits;

		internal UnitManager manager;

		public jx(string TaginUs, Array UnitListInU, Array NeutralUnitsInUse, UnitManager self_)
		{
			tagInUse = TaginUs;
			unitList = UnitListInU;
			neutralUnits = NeutralUnitsInUse;
			manager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new jy(tagInUse, unitList, neutralUnits, manager);
		}

		[Serializable]
		internal sealed class jy : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal bool alreadyListed;

			internal GameObject unit;

			internal GameObject seenShip;

			internal GameObject knownNeutral;

			internal IEnumerator neutralEnumerator;

			internal IEnumerator seenEnumerator;

			internal IEnumerator unitEnumerator;

			internal string tagInUse;

			internal Array unitList;

			internal Array neutralUnits;

			internal UnitManager manager;

			public jy(string TaginUs, Array UnitListInU, Array NeutralUnitsInUse, UnitManager self_)
			{
				tagInUse = TaginUs;
				unitList = UnitListInU;
				neutralUnits = NeutralUnitsInUse;
				manager = self_;
			}

			/// <summary>
			/// Single pass with radar mode 1. The supplied array becomes
			/// manager.NeutralUnitListInUse2, is emptied, and is then filled with each distinct
			/// neutral seen by any live unit. Because both names refer to one object, the duplicate
			/// check over neutralUnits sees ships added earlier in the same pass. There is no try
			/// block, so exceptions propagate.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						break;
					case 2:
						YieldDefault(1);
						return false;
					default:
						return false;
				}
				manager.TaginUse = tagInUse;
				manager.NeutralUnitListInUse2 = neutralUnits;
				// Both length assignments empty the same array, so the caller's array ends up
				// empty before the scan refills it.
				neutralUnits.length = 0;
				manager.NeutralUnitListInUse2.length = 0;
				alreadyListed = false;
				if (unitList.length > 0)
				{
					unitEnumerator = UnityRuntimeServices.GetEnumerator(unitList);
					while (unitEnumerator.MoveNext())
					{
						unit = (GameObject)RuntimeServices.Coerce(unitEnumerator.Current, typeof(GameObject));
						if ((bool)(Object)unit)
						{
							manager.NeutralShipListfromList = ((SpaceShip)unit.GetComponent(typeof(SpaceShip))).HostilesSeenByRadar(manager.GetNeutralUnitList(tagInUse), false, 1);
							UnityRuntimeServices.Update(unitEnumerator, unit);
							if (manager.NeutralShipListfromList.length <= 0)
							{
								continue;
							}
							seenEnumerator = UnityRuntimeServices.GetEnumerator(manager.NeutralShipListfromList);
							while (seenEnumerator.MoveNext())
							{
								seenShip = (GameObject)RuntimeServices.Coerce(seenEnumerator.Current, typeof(GameObject));
								alreadyListed = false;
								neutralEnumerator = UnityRuntimeServices.GetEnumerator(neutralUnits);
								while (neutralEnumerator.MoveNext())
								{
									knownNeutral = (GameObject)RuntimeServices.Coerce(neutralEnumerator.Current, typeof(GameObject));
									if ((Object)seenShip == (Object)knownNeutral)
									{
										alreadyListed = true;
										break;
									}
								}
								if (!alreadyListed)
								{
									manager.NeutralUnitListInUse2.Add(seenShip);
									UnityRuntimeServices.Update(seenEnumerator, seenShip);
								}
							}
						}
					}
				}
				return YieldDefault(2);
			}
		}
	}

	[Serializable]
	internal sealed partial class jz : GenericGenerator<object>
	{
		internal string ccm;

		internal Array ccn;

		internal Array cco;

		internal UnitManager ccp;

		/// <summary>
		/// Stores the tag, unit list and neutral array in ccm, ccn and cco and the manager in ccp;
		/// GetEnumerator passes them unchanged to a new ka.
		/// </summary>
		public jz(string TaginUs, Array UnitListInU, Array NeutralUnitsInUse, UnitManager self_)
		{
			ccm = TaginUs;
			ccn = UnitListInU;
			cco = NeutralUnitsInUse;
			ccp = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ka(ccm, ccn, cco, ccp);
		}

		[Serializable]
		internal sealed partial class ka : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal bool ccq;

			internal GameObject ccr;

			internal GameObject ccs;

			internal GameObject cct;

			internal IEnumerator ccu;

			internal IEnumerator ccv;

			internal IEnumerator ccw;

			internal string ccx;

			internal Array ccy;

			internal Array ccz;

			internal UnitManager cda;

			/// <summary>
			/// Copies the same four arguments into ccx, ccy, ccz and cda, in that order.
			/// </summary>
			public ka(string TaginUs, Array UnitListInU, Array NeutralUnitsInUse, UnitManager self_)
			{
				ccx = TaginUs;
				ccy = UnitListInU;
				ccz = NeutralUnitsInUse;
				cda = self_;
			}
		}
	}
}
