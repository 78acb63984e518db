/*
 * Coroutine state machines for UnitManager. One collects, without duplicates, the units that a
 * list of ships sees on radar. The scan cycle repeats with no end state: it prunes dead or
 * retagged entries from the player lists and blanks "Untagged" tag entries. It then waits in turn
 * for the neutral, friendly and hacked sight passes, starts the faction passes without waiting,
 * and sleeps a second. The group selector replaces the player's selection with a numbered group's
 * members, one per step, while SelectingGroupBool blocks overlapping selections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class UnitManager : MonoBehaviour
{
	internal sealed partial class jz : GenericGenerator<object>
	{
		internal sealed partial class ka : GenericGeneratorEnumerator<object>, IEnumerator
		{
			/// <summary>
			/// All the work happens on the first call. The enumerator then yields once in state 2
			/// and returns false on the next call.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					YieldDefault(1);
					return false;
				}
				// FriendlyUnitListInUse2 and ccz now refer to the same list. Units added through
				// one name are seen by the duplicate scan over the other, and clearing ccz empties
				// both.
				cda.TaginUse = ccx;
				cda.FriendlyUnitListInUse2 = ccz;
				ccz.length = 0;
				cda.FriendlyUnitListInUse2.length = 0;
				ccq = false;
				if (ccy.length > 0)
				{
					ccw = UnityRuntimeServices.GetEnumerator(ccy);
					while (ccw.MoveNext())
					{
						object obj = ccw.Current;
						if (!(obj is GameObject))
						{
							obj = RuntimeServices.Coerce(obj, typeof(GameObject));
						}
						ccr = (GameObject)obj;
						if (ccr == null)
						{
							continue;
						}
						// Each non-null unit in ccy contributes what its SpaceShip's
						// HostilesSeenByRadar returns for the friendly unit list of tag ccx.
						cda.FriendlyShipListfromList = ((SpaceShip)ccr.GetComponent(typeof(SpaceShip))).HostilesSeenByRadar(cda.GetFriendlyUnitList(ccx), false, 0);
						UnityRuntimeServices.Update(ccw, ccr);
						if (cda.FriendlyShipListfromList.length <= 0)
						{
							continue;
						}
						ccv = UnityRuntimeServices.GetEnumerator(cda.FriendlyShipListfromList);
						while (ccv.MoveNext())
						{
							object obj2 = ccv.Current;
							if (!(obj2 is GameObject))
							{
								obj2 = RuntimeServices.Coerce(obj2, typeof(GameObject));
							}
							ccs = (GameObject)obj2;
							// A linear search over the units already collected, so a candidate is
							// added only if no earlier unit reported it.
							ccq = false;
							ccu = UnityRuntimeServices.GetEnumerator(ccz);
							while (ccu.MoveNext())
							{
								object obj3 = ccu.Current;
								if (!(obj3 is GameObject))
								{
									obj3 = RuntimeServices.Coerce(obj3, typeof(GameObject));
								}
								cct = (GameObject)obj3;
								if (ccs == cct)
								{
									ccq = true;
									break;
								}
							}
							if (!ccq)
							{
								cda.FriendlyUnitListInUse2.Add(ccs);
								UnityRuntimeServices.Update(ccv, ccs);
							}
						}
					}
				}
				return YieldDefault(2);
			}
		}
	}

	[Serializable]
	internal sealed class kb : GenericGenerator<YieldInstruction>
	{
		internal UnitManager manager;

		public kb(UnitManager self_)
		{
			manager = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new UnitScanEnumerator(manager);
		}

		[Serializable]
		internal sealed class UnitScanEnumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			/// <summary>
			/// Position for RemoveAt while a list is walked. In the tag loops it moves in step with
			/// the tag index.
			/// </summary>
			internal int index;

			internal GameObject friendlyUnit;

			internal IEnumerator friendlyEnumerator;

			internal GameObject playerUnit;

			internal IEnumerator playerEnumerator;

			internal GameObject hostileUnit;

			internal IEnumerator hostileEnumerator;

			internal int hostileTagIndex;

			internal string[] hostileTags;

			internal int hostileTagCount;

			internal int friendlyTagIndex;

			internal string[] friendlyTags;

			internal int friendlyTagCount;

			internal int neutralTagIndex;

			internal string[] neutralTags;

			internal int neutralTagCount;

			internal UnitManager manager;

			public UnitScanEnumerator(UnitManager self_)
			{
				manager = self_;
			}

			/// <summary>
			/// The first call and state 6 both fall to the shared block below, which starts each
			/// cycle. States 2 to 5 go through the sight passes in order, and state 1 ends the
			/// enumeration.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Yielding the started coroutine makes the runner wait for that pass to finish
					// before the next state runs.
					return Yield(3, manager.StartCoroutine_Auto(manager.ShipInSightDoer4("Player", manager.PlayerUnitsList, manager.FriendlyUnitsList, false)));
				case 3:
					return Yield(4, manager.StartCoroutine_Auto(manager.ShipInSightDoerHackedNeutral("Player", manager.RadarHackedUnitList, false)));
				case 4:
					return Yield(5, manager.StartCoroutine_Auto(manager.ShipInSightDoerHackedFriendly("Player", manager.RadarHackedUnitList, false)));
				case 5:
					// From here the passes are only started, not awaited. They run alongside each
					// other and the one-second wait.
					manager.StartCoroutine_Auto(manager.ShipInSightDoer2("Player", manager.PlayerUnitsList, manager.PlayerHostileUnitsList, true));
					manager.StartCoroutine_Auto(manager.ShipInSightDoerHackedHostile("Player", manager.RadarHackedUnitList, true));
					// The combined list replaces PlayerHostileUnitsList in the same step that
					// starts the hacked-hostile pass.
					manager.PlayerHostileUnitsList = manager.PlayerHostileUnitsList.Concat(manager.HackedTemp);
					manager.StartCoroutine_Auto(manager.ShipInSightDoer2("Pirates", manager.PirateUnitsList, manager.PirateHostileUnitsList, false));
					manager.StartCoroutine_Auto(manager.ShipInSightDoer2("Terran Alliance", manager.TerranAllianceUnitsList, manager.TerranAllianceHostileUnitsList, false));
					manager.StartCoroutine_Auto(manager.ShipInSightDoer2("Mars Nation", manager.MarsNationUnitsList, manager.MarsNationHostileUnitsList, false));
					manager.StartCoroutine_Auto(manager.ShipInSightDoer2("Dii", manager.DiiUnitsList, manager.DiiHostileUnitsList, false));
					manager.StartCoroutine_Auto(manager.ShipInSightDoer2("Tartarus", manager.TartarusUnitsList, manager.TartarusHostileUnitsList, false));
					manager.StartCoroutine_Auto(manager.ShipInSightDoer2("Monster", manager.MonsterUnitsList, manager.MonsterHostileUnitsList, false));
					manager.StartCoroutine_Auto(manager.ShipInSightDoer2("Hydra", manager.HydraUnitsList, manager.HydraHostileUnitsList, false));
					manager.StartCoroutine_Auto(manager.ShipInSightDoer2("RogueHydra", manager.RogueHydraUnitsList, manager.RogueHydraHostileUnitsList, false));
					manager.StartCoroutine_Auto(manager.ShipInSightDoer2("Civilian", manager.CivilianUnitsList, manager.CivilianHostileUnitsList, false));
					manager.StartCoroutine_Auto(manager.ShipInSightDoer2("Independent", manager.IndependentUnitsList, manager.IndependentHostileUnitsList, false));
					if (manager.CleanUpIndiesAndCivies)
					{
						manager.CleanUpIndependedAndCivilian();
					}
					index = 0;
					// State 6 has no case, so about a second later execution reaches the cycle
					// start below.
					return Yield(6, new WaitForSeconds(1f));
				}
				// While the manager is disabled, the cycle idles and checks again every second.
				if (!manager.enabled)
				{
					return Yield(6, new WaitForSeconds(1f));
				}
				// An exception anywhere in the pruning is logged, and the cycle still goes on to
				// the neutral pass.
				try
				{
					index = 0;
					friendlyEnumerator = UnityRuntimeServices.GetEnumerator(manager.FriendlyUnitsList);
					while (friendlyEnumerator.MoveNext())
					{
						object obj = friendlyEnumerator.Current;
						if (!(obj is GameObject))
						{
							obj = RuntimeServices.Coerce(obj, typeof(GameObject));
						}
						friendlyUnit = (GameObject)obj;
						if (friendlyUnit == null)
						{
							manager.FriendlyUnitsList.RemoveAt(index);
						}
						index++;
					}
					index = 0;
					playerEnumerator = UnityRuntimeServices.GetEnumerator(manager.PlayerUnitsList);
					while (playerEnumerator.MoveNext())
					{
						object obj2 = playerEnumerator.Current;
						if (!(obj2 is GameObject))
						{
							obj2 = RuntimeServices.Coerce(obj2, typeof(GameObject));
						}
						playerUnit = (GameObject)obj2;
						// A live unit whose tag is no longer "Player" is dropped, and only
						// once even when it is also inactive.
						if (playerUnit != null && playerUnit.tag != "Player")
						{
							manager.PlayerUnitsList.RemoveAt(index);
						}
						else if (playerUnit == null)
						{
							manager.PlayerUnitsList.RemoveAt(index);
						}
						else if (!playerUnit.activeSelf)
						{
							manager.PlayerUnitsList.RemoveAt(index);
						}
						index++;
					}
					index = 0;
					hostileEnumerator = UnityRuntimeServices.GetEnumerator(manager.PlayerHostileUnitsList);
					while (hostileEnumerator.MoveNext())
					{
						object obj3 = hostileEnumerator.Current;
						if (!(obj3 is GameObject))
						{
							obj3 = RuntimeServices.Coerce(obj3, typeof(GameObject));
						}
						hostileUnit = (GameObject)obj3;
						if (hostileUnit == null)
						{
							manager.PlayerHostileUnitsList.RemoveAt(index);
						}
						index++;
					}
					index = 0;
					hostileTagIndex = 0;
					hostileTags = manager.PlayerHostileTags;
					hostileTagCount = hostileTags.Length;
					// hostileTags is the same array as PlayerHostileTags, and index equals
					// hostileTagIndex. Each "Untagged" entry becomes an empty string at its own
					// position. The two loops below do the same for friendly and neutral tags.
					for (; hostileTagIndex < hostileTagCount; index++, hostileTagIndex++)
					{
						if (hostileTags[hostileTagIndex] == "Untagged")
						{
							manager.PlayerHostileTags[index] = string.Empty;
						}
					}
					index = 0;
					friendlyTagIndex = 0;
					friendlyTags = manager.PlayerFriendlyTags;
					friendlyTagCount = friendlyTags.Length;
					for (; friendlyTagIndex < friendlyTagCount; index++, friendlyTagIndex++)
					{
						if (friendlyTags[friendlyTagIndex] == "Untagged")
						{
							manager.PlayerFriendlyTags[index] = string.Empty;
						}
					}
					index = 0;
					neutralTagIndex = 0;
					neutralTags = manager.PlayerNeutralTags;
					neutralTagCount = neutralTags.Length;
					for (; neutralTagIndex < neutralTagCount; index++, neutralTagIndex++)
					{
						if (neutralTags[neutralTagIndex] == "Untagged")
						{
							manager.PlayerNeutralTags[index] = string.Empty;
						}
					}
				}
				catch (Exception ex)
				{
					UnityEngine.Debug.LogException(ex);
				}
				// The neutral pass is the first awaited step. When it ends, state 2 continues with
				// the friendly pass.
				return Yield(2, manager.StartCoroutine_Auto(manager.ShipInSightDoer3("Player", manager.PlayerUnitsList, manager.NeutralUnitsList, false)));
			}
		}
	}

	[Serializable]
	internal sealed class kf : GenericGenerator<object>
	{
		/// <summary>
		/// Appended to "Group" to find the group object; for example, 3 finds "Group3".
		/// </summary>
		internal int groupNumber;

		internal UnitManager manager;

		public kf(int number, UnitManager self_)
		{
			groupNumber = number;
			manager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new GroupSelectEnumerator(groupNumber, manager);
		}

		[Serializable]
		internal sealed class GroupSelectEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Component groupComponent;

			internal int memberIndex;

			internal GameObject member;

			internal IEnumerator memberEnumerator;

			internal int groupNumber;

			internal UnitManager manager;

			public GroupSelectEnumerator(int number, UnitManager self_)
			{
				groupNumber = number;
				manager = self_;
			}

			/// <summary>
			/// Setup runs only on the first call. Each later call handles one member and yields in
			/// state 2 until the members run out.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state != 2)
				{
					if (_state == 1)
					{
						return false;
					}
					// If another selection is in progress, this one ends at once and changes
					// nothing.
					if (manager.SelectingGroupBool)
					{
						return false;
					}
					manager.SelectingGroupBool = true;
					// The current player selection is cleared before the group is looked up, so it
					// is gone even when the group turns out to be empty.
					manager.ClearselectedPlayerUnitsList();
					manager.ClearGroup("player");
					manager.Group = GameObject.Find("Group" + groupNumber);
					// An empty group ends the selection here and releases SelectingGroupBool,
					// so later selections can run.
					if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(manager.Group.GetComponent("Group"), "GroupList"), "length"), 0))
					{
						manager.SelectingGroupBool = false;
						return false;
					}
					groupComponent = manager.Group.GetComponent("Group");
					((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).GroupSelected = groupNumber;
					manager.GroupList.Clear();
					memberIndex = 0;
					// Members not tagged Player are removed from the group's own list, with each
					// name printed, before enumeration starts.
					for (; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", memberIndex, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(groupComponent, "GroupList"), "length"))); memberIndex++)
					{
						if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(groupComponent, "GroupList", new object[] { memberIndex }), "tag"), "Player"))
						{
							MonoBehaviour.print(RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(groupComponent, "GroupList", new object[] { memberIndex }), "name"), " removed from group"));
							UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(groupComponent, "GroupList"), "RemoveAt", new object[1] { memberIndex }, typeof(MonoBehaviour));
						}
					}
					memberEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(groupComponent, "GroupList"));
				}
				if (memberEnumerator.MoveNext())
				{
					object obj = memberEnumerator.Current;
					if (!(obj is GameObject))
					{
						obj = RuntimeServices.Coerce(obj, typeof(GameObject));
					}
					member = (GameObject)obj;
					// Null members and members no longer tagged Player are skipped, but each one
					// still uses a step.
					if (member != null && member.tag == "Player")
					{
						manager.AddSelectedPlayerUnit(member);
						UnityRuntimeServices.Update(memberEnumerator, member);
						manager.GroupList.Push(member);
						UnityRuntimeServices.Update(memberEnumerator, member);
						member.SendMessage("IsSelected", SendMessageOptions.DontRequireReceiver);
						UnityRuntimeServices.Update(memberEnumerator, member);
					}
					return YieldDefault(2);
				}
				// Clearing the flag when the members run out lets the next selection begin. The
				// group object is then told it is selected.
				manager.SelectingGroupBool = false;
				manager.Group.SendMessage("IsSelected");
				YieldDefault(1);
				return false;
			}
		}
	}
}
