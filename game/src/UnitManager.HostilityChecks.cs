/*
 * Classifies and records hostility between faction tags, and gathers radar contacts into shared
 * unit lists. IsTagHostile answers a yes/no question from the per-faction hostile-tag arrays.
 * CheckForHostility changes those arrays: it makes one faction hostile to another and blanks that
 * tag out of the faction's friendly and neutral arrays, so later IsTagHostile calls see the
 * change. The ShipInSightDoer coroutines ask each live ship's SpaceShip radar for contacts from an
 * enemy, friendly or neutral unit list and add each new contact to a shared list field. They also
 * store the tag and unit list they were given in fields such as TaginUse and UnitListInUse.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public partial class UnitManager : MonoBehaviour
{
	/// <summary>
	/// Wreck, Untagged, Debris and Loot always count as hostile, on either side. These tests run
	/// before the equal-tag test, so two Wreck tags give true. An OwnTag that matches no known
	/// faction falls through to the final true, so unknown factions treat everything as hostile.
	/// </summary>
	public virtual bool IsTagHostile(string OwnTag, string OtherTag)
	{
		if (OwnTag == "Wreck" || OwnTag == "Untagged" || OwnTag == "Debris" || OwnTag == "Loot")
		{
			return true;
		}
		if (OtherTag == "Wreck" || OtherTag == "Untagged" || OtherTag == "Debris" || OtherTag == "Loot")
		{
			return true;
		}
		// Equal tags are friendly only when neither tag is one of the four object tags handled
		// above.
		if (OwnTag == OtherTag)
		{
			return false;
		}
		// Each faction block returns on its own, so only one hostile array is ever searched. The
		// search is a linear, case-sensitive string match. For example, with OwnTag "Hydra", the
		// result is true only when OtherTag appears in HydraHostileTags.
		if (OwnTag == "Hydra")
		{
			foreach (string hostileTag in HydraHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return true;
				}
			}
			return false;
		}
		if (OwnTag == "RogueHydra")
		{
			foreach (string hostileTag in RogueHydraHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return true;
				}
			}
			return false;
		}
		if (OwnTag == "Player")
		{
			foreach (string hostileTag in PlayerHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return true;
				}
			}
			return false;
		}
		// The "Pirates" tag reads the PirateHostileTags array, not one named after the tag.
		if (OwnTag == "Pirates")
		{
			foreach (string hostileTag in PirateHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return true;
				}
			}
			return false;
		}
		if (OwnTag == "Terran Alliance")
		{
			foreach (string hostileTag in TerranAllianceHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return true;
				}
			}
			return false;
		}
		if (OwnTag == "Mars Nation")
		{
			foreach (string hostileTag in MarsNationHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return true;
				}
			}
			return false;
		}
		if (OwnTag == "Dii")
		{
			foreach (string hostileTag in DiiHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return true;
				}
			}
			return false;
		}
		if (OwnTag == "Tartarus")
		{
			foreach (string hostileTag in TartarusHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return true;
				}
			}
			return false;
		}
		if (OwnTag == "Monster")
		{
			foreach (string hostileTag in MonsterHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return true;
				}
			}
			return false;
		}
		if (OwnTag == "Civilian")
		{
			foreach (string hostileTag in CivilianHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return true;
				}
			}
			return false;
		}
		if (OwnTag == "Independent")
		{
			foreach (string hostileTag in IndependentHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return true;
				}
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Adds OtherTag to OwnTag's hostile array, so IsTagHostile(OwnTag, OtherTag) is true
	/// afterwards. The relation is one-way, and OtherTag's own arrays are left as they are. Here
	/// the equal-tag test comes first, so two equal tags of any kind, including Wreck, change
	/// nothing. An OwnTag that matches no faction also changes nothing.
	/// </summary>
	public virtual void CheckForHostility(string OwnTag, string OtherTag)
	{
		if (OwnTag == OtherTag)
		{
			return;
		}
		if (OwnTag == "Wreck" || OwnTag == "Untagged" || OwnTag == "Debris" || OwnTag == "Loot")
		{
			return;
		}
		if (OtherTag == "Wreck" || OtherTag == "Untagged" || OtherTag == "Debris" || OtherTag == "Loot")
		{
			return;
		}
		if (OwnTag == "Hydra")
		{
			// If OtherTag is already listed, the method returns at once. This makes repeated calls
			// harmless and stops duplicate entries from building up.
			foreach (string hostileTag in HydraHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return;
				}
			}
			// The hostile array is grown by going through a UnityScript Array and back to
			// string[]. The field is replaced with the converted array, which is one entry longer
			// than before.
			UnityScript.Lang.Array hostileTags = new UnityScript.Lang.Array(HydraHostileTags);
			hostileTags.Add(OtherTag);
			HydraHostileTags = (string[])hostileTags.ToBuiltin(typeof(string));
			// Matching friendly and neutral entries are set to string.Empty rather than removed,
			// so these arrays keep their length. A tag that is cleared this way stays as an empty
			// slot.
			for (int i = 0; i < HydraFriendlyTags.Length; i++)
			{
				if (HydraFriendlyTags[i] == OtherTag)
				{
					HydraFriendlyTags[i] = string.Empty;
				}
			}
			for (int i = 0; i < HydraNeutralTags.Length; i++)
			{
				if (HydraNeutralTags[i] == OtherTag)
				{
					HydraNeutralTags[i] = string.Empty;
				}
			}
		}
		// Every faction block follows the Hydra pattern, but each one uses its own Hostile,
		// Friendly and Neutral arrays. Only the block matching OwnTag runs, because the tag can
		// equal just one of these names.
		if (OwnTag == "RogueHydra")
		{
			foreach (string hostileTag in RogueHydraHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return;
				}
			}
			UnityScript.Lang.Array hostileTags = new UnityScript.Lang.Array(RogueHydraHostileTags);
			hostileTags.Add(OtherTag);
			RogueHydraHostileTags = (string[])hostileTags.ToBuiltin(typeof(string));
			for (int i = 0; i < RogueHydraFriendlyTags.Length; i++)
			{
				if (RogueHydraFriendlyTags[i] == OtherTag)
				{
					RogueHydraFriendlyTags[i] = string.Empty;
				}
			}
			for (int i = 0; i < RogueHydraNeutralTags.Length; i++)
			{
				if (RogueHydraNeutralTags[i] == OtherTag)
				{
					RogueHydraNeutralTags[i] = string.Empty;
				}
			}
		}
		if (OwnTag == "Player")
		{
			foreach (string hostileTag in PlayerHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return;
				}
			}
			UnityScript.Lang.Array hostileTags = new UnityScript.Lang.Array(PlayerHostileTags);
			hostileTags.Add(OtherTag);
			PlayerHostileTags = (string[])hostileTags.ToBuiltin(typeof(string));
			for (int i = 0; i < PlayerFriendlyTags.Length; i++)
			{
				if (PlayerFriendlyTags[i] == OtherTag)
				{
					PlayerFriendlyTags[i] = string.Empty;
				}
			}
			for (int i = 0; i < PlayerNeutralTags.Length; i++)
			{
				if (PlayerNeutralTags[i] == OtherTag)
				{
					PlayerNeutralTags[i] = string.Empty;
				}
			}
		}
		if (OwnTag == "Pirates")
		{
			foreach (string hostileTag in PirateHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return;
				}
			}
			// When Pirates first turn hostile to Player, PirateTempAcive is switched off before
			// the Player tag is added. Because of the early return above, this happens only on the
			// first such call.
			if (OtherTag == "Player")
			{
				MonoBehaviour.print("otherTag Player");
				PirateTempAcive = false;
			}
			UnityScript.Lang.Array hostileTags = new UnityScript.Lang.Array(PirateHostileTags);
			hostileTags.Add(OtherTag);
			PirateHostileTags = (string[])hostileTags.ToBuiltin(typeof(string));
			for (int i = 0; i < PirateFriendlyTags.Length; i++)
			{
				if (PirateFriendlyTags[i] == OtherTag)
				{
					PirateFriendlyTags[i] = string.Empty;
				}
			}
			for (int i = 0; i < PirateNeutralTags.Length; i++)
			{
				if (PirateNeutralTags[i] == OtherTag)
				{
					PirateNeutralTags[i] = string.Empty;
				}
			}
		}
		if (OwnTag == "Terran Alliance")
		{
			foreach (string hostileTag in TerranAllianceHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return;
				}
			}
			UnityScript.Lang.Array hostileTags = new UnityScript.Lang.Array(TerranAllianceHostileTags);
			hostileTags.Add(OtherTag);
			TerranAllianceHostileTags = (string[])hostileTags.ToBuiltin(typeof(string));
			for (int i = 0; i < TerranAllianceFriendlyTags.Length; i++)
			{
				if (TerranAllianceFriendlyTags[i] == OtherTag)
				{
					TerranAllianceFriendlyTags[i] = string.Empty;
				}
			}
			for (int i = 0; i < TerranAllianceNeutralTags.Length; i++)
			{
				if (TerranAllianceNeutralTags[i] == OtherTag)
				{
					TerranAllianceNeutralTags[i] = string.Empty;
				}
			}
		}
		if (OwnTag == "Mars Nation")
		{
			foreach (string hostileTag in MarsNationHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return;
				}
			}
			UnityScript.Lang.Array hostileTags = new UnityScript.Lang.Array(MarsNationHostileTags);
			hostileTags.Add(OtherTag);
			MarsNationHostileTags = (string[])hostileTags.ToBuiltin(typeof(string));
			for (int i = 0; i < MarsNationFriendlyTags.Length; i++)
			{
				if (MarsNationFriendlyTags[i] == OtherTag)
				{
					MarsNationFriendlyTags[i] = string.Empty;
				}
			}
			for (int i = 0; i < MarsNationNeutralTags.Length; i++)
			{
				if (MarsNationNeutralTags[i] == OtherTag)
				{
					MarsNationNeutralTags[i] = string.Empty;
				}
			}
		}
		if (OwnTag == "Dii")
		{
			foreach (string hostileTag in DiiHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return;
				}
			}
			UnityScript.Lang.Array hostileTags = new UnityScript.Lang.Array(DiiHostileTags);
			hostileTags.Add(OtherTag);
			DiiHostileTags = (string[])hostileTags.ToBuiltin(typeof(string));
			for (int i = 0; i < DiiFriendlyTags.Length; i++)
			{
				if (DiiFriendlyTags[i] == OtherTag)
				{
					DiiFriendlyTags[i] = string.Empty;
				}
			}
			for (int i = 0; i < DiiNeutralTags.Length; i++)
			{
				if (DiiNeutralTags[i] == OtherTag)
				{
					DiiNeutralTags[i] = string.Empty;
				}
			}
		}
		if (OwnTag == "Tartarus")
		{
			foreach (string hostileTag in TartarusHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return;
				}
			}
			UnityScript.Lang.Array hostileTags = new UnityScript.Lang.Array(TartarusHostileTags);
			hostileTags.Add(OtherTag);
			TartarusHostileTags = (string[])hostileTags.ToBuiltin(typeof(string));
			for (int i = 0; i < TartarusFriendlyTags.Length; i++)
			{
				if (TartarusFriendlyTags[i] == OtherTag)
				{
					TartarusFriendlyTags[i] = string.Empty;
				}
			}
			for (int i = 0; i < TartarusNeutralTags.Length; i++)
			{
				if (TartarusNeutralTags[i] == OtherTag)
				{
					TartarusNeutralTags[i] = string.Empty;
				}
			}
		}
		if (OwnTag == "Monster")
		{
			foreach (string hostileTag in MonsterHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return;
				}
			}
			UnityScript.Lang.Array hostileTags = new UnityScript.Lang.Array(MonsterHostileTags);
			hostileTags.Add(OtherTag);
			MonsterHostileTags = (string[])hostileTags.ToBuiltin(typeof(string));
			for (int i = 0; i < MonsterFriendlyTags.Length; i++)
			{
				if (MonsterFriendlyTags[i] == OtherTag)
				{
					MonsterFriendlyTags[i] = string.Empty;
				}
			}
			for (int i = 0; i < MonsterNeutralTags.Length; i++)
			{
				if (MonsterNeutralTags[i] == OtherTag)
				{
					MonsterNeutralTags[i] = string.Empty;
				}
			}
		}
		if (OwnTag == "Civilian")
		{
			foreach (string hostileTag in CivilianHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return;
				}
			}
			UnityScript.Lang.Array hostileTags = new UnityScript.Lang.Array(CivilianHostileTags);
			hostileTags.Add(OtherTag);
			CivilianHostileTags = (string[])hostileTags.ToBuiltin(typeof(string));
			for (int i = 0; i < CivilianFriendlyTags.Length; i++)
			{
				if (CivilianFriendlyTags[i] == OtherTag)
				{
					CivilianFriendlyTags[i] = string.Empty;
				}
			}
			for (int i = 0; i < CivilianNeutralTags.Length; i++)
			{
				if (CivilianNeutralTags[i] == OtherTag)
				{
					CivilianNeutralTags[i] = string.Empty;
				}
			}
		}
		if (OwnTag == "Independent")
		{
			foreach (string hostileTag in IndependentHostileTags)
			{
				if (hostileTag == OtherTag)
				{
					return;
				}
			}
			UnityScript.Lang.Array hostileTags = new UnityScript.Lang.Array(IndependentHostileTags);
			hostileTags.Add(OtherTag);
			IndependentHostileTags = (string[])hostileTags.ToBuiltin(typeof(string));
			for (int i = 0; i < IndependentFriendlyTags.Length; i++)
			{
				if (IndependentFriendlyTags[i] == OtherTag)
				{
					IndependentFriendlyTags[i] = string.Empty;
				}
			}
			for (int i = 0; i < IndependentNeutralTags.Length; i++)
			{
				if (IndependentNeutralTags[i] == OtherTag)
				{
					IndependentNeutralTags[i] = string.Empty;
				}
			}
		}
	}

	/// <summary>
	/// Filters arr in place and returns the same array object. It keeps only the GameObjects whose
	/// tag IsTagHostile reports as hostile to Ttag. Each item is printed to the log as it is
	/// checked.
	/// </summary>
	public virtual UnityScript.Lang.Array CleanHostileList(string Ttag, UnityScript.Lang.Array arr)
	{
		int index = 0;
		// The length is read again on each pass because Remove shortens the array while the loop
		// runs.
		while (index < arr.length)
		{
			GameObject item = (GameObject)arr[index];
			MonoBehaviour.print(item.name + " " + item.tag);
			if (!IsTagHostile(Ttag, item.tag))
			{
				MonoBehaviour.print("Not Hostile");
				// After a removal, the next item moves into the current index, so index is left
				// unchanged. For example, with [A hostile, B not, C hostile]: A is kept and index
				// becomes 1. B is removed and C moves to index 1. C is kept and index becomes 2,
				// which equals the length of 2, so the loop ends.
				arr.Remove(item);
				MonoBehaviour.print("L:" + arr.length);
			}
			else
			{
				index++;
			}
		}
		return arr;
	}

	/// <summary>
	/// Rebuilds the caller's hostile list from what its ships can currently see. All the work
	/// happens before the single yield, on the coroutine's first step. Any exception is logged,
	/// together with the enemy list and the notify flag, and does not stop the coroutine from
	/// ending normally.
	/// </summary>
	public virtual IEnumerator ShipInSightDoer2(string TaginUs, UnityScript.Lang.Array UnitListInU, UnityScript.Lang.Array HostileUnitListInU, bool notify)
	{
		UnityScript.Lang.Array enemyUnitList = null;
		try
		{
			// These fields now point at the caller's arrays, so other code that reads them sees
			// this call's tag and lists.
			TaginUse = TaginUs;
			UnitListInUse = UnitListInU;
			HostileUnitListInUse = HostileUnitListInU;
			// Setting the length to zero empties the array object the caller passed in. Results
			// from earlier calls are dropped before the list is refilled.
			HostileUnitListInUse.length = 0;
			enemyUnitList = GetEnemyUnitList(TaginUse);
			bool alreadyListed = false;
			if (UnitListInUse.length > 0)
			{
				foreach (GameObject ship in UnitListInUse)
				{
					// The Unity object-to-bool conversion is false for null and for destroyed
					// objects, so ships that no longer exist are skipped.
					if ((bool)ship)
					{
						ShipListfromList = ship.GetComponent<SpaceShip>().HostilesSeenByRadar(enemyUnitList, notify, 2);
						if (ShipListfromList.length > 0)
						{
							foreach (GameObject shipSeen in ShipListfromList)
							{
								if ((bool)shipSeen)
								{
									alreadyListed = false;
									// This linear scan removes duplicates. A contact that several
									// ships can see is added only once, and a null or destroyed
									// seen entry is never added.
									foreach (GameObject shipInList in HostileUnitListInUse)
									{
										if ((bool)shipInList && shipSeen == shipInList)
										{
											alreadyListed = true;
											break;
										}
									}
									if (!alreadyListed)
									{
										HostileUnitListInUse.Add(shipSeen);
									}
								}
							}
						}
					}
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning(e);
			MonoBehaviour.print(enemyUnitList);
			MonoBehaviour.print(notify);
		}
		yield return null;
	}

	/// <summary>
	/// Adds friendly units that any live ship can see to FriendlyUnitsList. That list is not
	/// cleared first, so results build up across calls. Like the other doers, it finishes all its
	/// work before its one yield.
	/// </summary>
	public virtual IEnumerator ShipInSightDoerHackedFriendly(string TaginUs, UnityScript.Lang.Array UnitListInU, bool notify)
	{
		TaginUse = TaginUs;
		bool alreadyListed = false;
		UnityScript.Lang.Array friendlyUnitsFromShip = new UnityScript.Lang.Array();
		if (UnitListInU.length > 0)
		{
			foreach (GameObject ship in UnitListInU)
			{
				if ((bool)ship)
				{
					// The radar is given the friendly list for TaginUs instead of an enemy list,
					// with notify false and mode 0. The result replaces the local array on each
					// iteration.
					friendlyUnitsFromShip = ship.GetComponent<SpaceShip>().HostilesSeenByRadar(GetFriendlyUnitList(TaginUs), false, 0);
					if (friendlyUnitsFromShip.length > 0)
					{
						foreach (GameObject shipSeen in friendlyUnitsFromShip)
						{
							alreadyListed = false;
							// Unlike ShipInSightDoer2, this loop does not check contacts for
							// liveness before comparing and adding them.
							foreach (GameObject shipInList in FriendlyUnitsList)
							{
								if (shipSeen == shipInList)
								{
									alreadyListed = true;
									break;
								}
							}
							if (!alreadyListed)
							{
								FriendlyUnitsList.Add(shipSeen);
							}
						}
					}
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Works the same way as the friendly version, but for neutral units. Contacts go into
	/// NeutralUnitsList, which builds up across calls.
	/// </summary>
	public virtual IEnumerator ShipInSightDoerHackedNeutral(string TaginUs, UnityScript.Lang.Array UnitListInU, bool notify)
	{
		TaginUse = TaginUs;
		bool alreadyListed = false;
		if (UnitListInU.length > 0)
		{
			foreach (GameObject ship in UnitListInU)
			{
				if ((bool)ship)
				{
					// The result is stored in the NeutralShipListfromList field, so it stays
					// readable after the coroutine ends.
					NeutralShipListfromList = ship.GetComponent<SpaceShip>().HostilesSeenByRadar(GetNeutralUnitList(TaginUs), false, 1);
					if (NeutralShipListfromList.length > 0)
					{
						foreach (GameObject shipSeen in NeutralShipListfromList)
						{
							alreadyListed = false;
							foreach (GameObject shipInList in NeutralUnitsList)
							{
								if (shipSeen == shipInList)
								{
									alreadyListed = true;
									break;
								}
							}
							if (!alreadyListed)
							{
								NeutralUnitsList.Add(shipSeen);
							}
						}
					}
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Adds contacts from the enemy list of TaginUs to PlayerHostileUnitsList, whatever tag is
	/// passed in. That list is not cleared first. Exceptions are logged, and the coroutine still
	/// reaches its yield.
	/// </summary>
	public virtual IEnumerator ShipInSightDoerHackedHostile(string TaginUs, UnityScript.Lang.Array UnitListInU, bool notify)
	{
		try
		{
			TaginUse = TaginUs;
			UnitListInUse = UnitListInU;
			UnityScript.Lang.Array enemyUnitList = GetEnemyUnitList(TaginUse);
			bool alreadyListed = false;
			if (UnitListInUse.length > 0)
			{
				foreach (GameObject ship in UnitListInUse)
				{
					if ((bool)ship)
					{
						// This shares the ShipListfromList field with ShipInSightDoer2, so
						// whichever call runs last decides its contents.
						ShipListfromList = ship.GetComponent<SpaceShip>().HostilesSeenByRadar(enemyUnitList, notify, 3);
						if (ShipListfromList.length > 0)
						{
							foreach (GameObject shipSeen in ShipListfromList)
							{
								MonoBehaviour.print("Hacked Ship Seen " + shipSeen);
								alreadyListed = false;
								// The duplicate check runs against the whole shared list, so units
								// added by earlier calls are not added again.
								foreach (GameObject shipInList in PlayerHostileUnitsList)
								{
									if (shipSeen == shipInList)
									{
										alreadyListed = true;
										break;
									}
								}
								if (!alreadyListed)
								{
									MonoBehaviour.print("Hacked Ship added " + shipSeen);
									PlayerHostileUnitsList.Add(shipSeen);
								}
							}
						}
					}
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning(e);
		}
		yield return null;
	}
}
