/*
 * Keeps the manager's per-faction registries of ships and missiles, plus the selection lists, and
 * answers queries over them. Ships enter through AddShipUnit. It first takes the object out of the
 * hostile, friendly, neutral and player lists. It then destroys the object instead of filing it if
 * its save ID matches a reserve ship or an entry in DoNotLoadList. Otherwise it files the ship by
 * tag into a faction list and into allUnitsList. Missiles are filed and unfiled by tag, with
 * untagged ones pooled in UnknownMine. Queries map a tag to its list through GetUnitList or
 * GetMissilesList, and build friendly, neutral or enemy sets by concatenating the lists named in
 * tag arrays such as PlayerHostileTags.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

public partial class UnitManager : MonoBehaviour
{
    /// <summary>
    /// Registers a ship under its tag, and the order of steps matters: removal from the four
    /// relation lists, then the reserve and DoNotLoadList checks, then filing. A ship already
    /// present in its faction list makes the method return before allUnitsList.Add, so it is not
    /// appended twice. A ship whose tag matches no faction block skips every membership check and
    /// is appended to allUnitsList on each call.
    /// </summary>
    public virtual void AddShipUnit(GameObject go)
	{
		int i;
		// Each of these four lists may be null and is then skipped; matches are removed by index,
		// compared through RuntimeServices.EqualityOperator because the arrays hold untyped
		// objects.
		if (PlayerHostileUnitsList != null)
		{
			i = 0;
			while (i < PlayerHostileUnitsList.length)
			{
				if (RuntimeServices.EqualityOperator(PlayerHostileUnitsList[i], go))
				{
					PlayerHostileUnitsList.RemoveAt(i);
				}
				i++;
			}
		}
		if (FriendlyUnitsList != null)
		{
			i = 0;
			while (i < FriendlyUnitsList.length)
			{
				if (RuntimeServices.EqualityOperator(FriendlyUnitsList[i], go))
				{
					FriendlyUnitsList.RemoveAt(i);
				}
				i++;
			}
		}
		if (NeutralUnitsList != null)
		{
			i = 0;
			while (i < NeutralUnitsList.length)
			{
				if (RuntimeServices.EqualityOperator(NeutralUnitsList[i], go))
				{
					NeutralUnitsList.RemoveAt(i);
				}
				i++;
			}
		}
		if (PlayerUnitsList != null)
		{
			i = 0;
			while (i < PlayerUnitsList.length)
			{
				if (RuntimeServices.EqualityOperator(PlayerUnitsList[i], go))
				{
					PlayerUnitsList.RemoveAt(i);
				}
				i++;
			}
		}
		// The reserve check runs only when an object named ShipReserves exists in the scene, and
		// it looks only at that object's direct children.
		if (GameObject.Find("ShipReserves"))
		{
			IEnumerator reserveEnumerator = UnityRuntimeServices.GetEnumerator(GameObject.Find("ShipReserves").transform);
			while (reserveEnumerator.MoveNext())
			{
				object reserveItem = reserveEnumerator.Current;
				if (!(reserveItem is Transform))
				{
					reserveItem = RuntimeServices.Coerce(reserveItem, typeof(Transform));
				}
				Transform reserve = (Transform)reserveItem;
				// Example: if go carries SaveGID 42 and another object under ShipReserves also has
				// 42, go is destroyed and the method returns without filing it. The go !=
				// reserve.gameObject test stops a reserve ship from matching itself, and a go
				// without SaveGameID never matches.
				if (go.GetComponent(typeof(SaveGameID)) != null && ((SaveGameID)go.GetComponent(typeof(SaveGameID))).SaveGID == ((SaveGameID)reserve.GetComponent(typeof(SaveGameID))).SaveGID && go != reserve.gameObject)
				{
					print((go).name + " is in Reserves, destroying " + ((SaveGameID)go.GetComponent(typeof(SaveGameID))).SaveGID);
					UnityEngine.Object.Destroy(go);
					return;
				}
			}
		}
		// DoNotLoadList holds boxed save IDs, unboxed here as int; a match destroys go and
		// returns, so the ship ends up in none of the lists.
		int doNotLoadID;
		IEnumerator doNotLoadEnumerator = UnityRuntimeServices.GetEnumerator(DoNotLoadList);
		while (doNotLoadEnumerator.MoveNext())
		{
			object doNotLoadItem = doNotLoadEnumerator.Current;
			doNotLoadID = RuntimeServices.UnboxInt32(doNotLoadItem);
			if (go.GetComponent(typeof(SaveGameID)) != null && ((SaveGameID)go.GetComponent(typeof(SaveGameID))).SaveGID == doNotLoadID)
			{
				print((go).name + " marked as destroyed " + ((SaveGameID)go.GetComponent(typeof(SaveGameID))).SaveGID + " " + go.tag);
				UnityEngine.Object.Destroy(go);
				return;
			}
		}
		// These tag blocks are separate ifs, but a GameObject has a single tag, so at most one of
		// them runs.
		if (go.tag == "Player")
		{
			GameObject unit;
			IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(PlayerUnitsList);
			while (unitEnumerator.MoveNext())
			{
				object item = unitEnumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				unit = (GameObject)item;
				// Entries that are null or destroyed never count as a match.
				if (unit != null && go == unit)
				{
					return;
				}
			}
			print("Adding To Player Unitlist " + go);
			PlayerUnitsList.Add(go);
			// Runs only for ships whose ShipType, cast to int, is above 1 (2 and up; 0 and 1 skip
			// it), and only when a FleetFormations object exists. Each direct child of that object
			// that has a DragFormation is asked to resize its points around the new ship's
			// transform.
			if (UnityBuiltins.parseInt((int)((ShipStats)go.GetComponent(typeof(ShipStats))).ShipType) > 1 && GameObject.Find("FleetFormations"))
			{
				Transform formation;
				IEnumerator formationEnumerator = UnityRuntimeServices.GetEnumerator(GameObject.Find("FleetFormations").transform);
				while (formationEnumerator.MoveNext())
				{
					object formationItem = formationEnumerator.Current;
					if (!(formationItem is Transform))
					{
						formationItem = RuntimeServices.Coerce(formationItem, typeof(Transform));
					}
					formation = (Transform)formationItem;
					if (formation.GetComponent(typeof(DragFormation)) != null)
					{
						((DragFormation)formation.GetComponent(typeof(DragFormation))).ResizeFormationPoints(go.transform);
						UnityRuntimeServices.Update(formationEnumerator, formation);
					}
				}
			}
		}
		// Every faction block from here on follows the Player pattern without the formation step:
		// return early if go is already in the list, otherwise append it.
		if (go.tag == "Pirates")
		{
			GameObject unit;
			IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(PirateUnitsList);
			while (unitEnumerator.MoveNext())
			{
				object item = unitEnumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				unit = (GameObject)item;
				if (go == unit)
				{
					return;
				}
			}
			PirateUnitsList.Add(go);
		}
		if (go.tag == "Terran Alliance")
		{
			GameObject unit;
			IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(TerranAllianceUnitsList);
			while (unitEnumerator.MoveNext())
			{
				object item = unitEnumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				unit = (GameObject)item;
				if (go == unit)
				{
					return;
				}
			}
			TerranAllianceUnitsList.Add(go);
		}
		if (go.tag == "Mars Nation")
		{
			GameObject unit;
			IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(MarsNationUnitsList);
			while (unitEnumerator.MoveNext())
			{
				object item = unitEnumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				unit = (GameObject)item;
				if (go == unit)
				{
					return;
				}
			}
			MarsNationUnitsList.Add(go);
		}
		if (go.tag == "Dii")
		{
			GameObject unit;
			IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(DiiUnitsList);
			while (unitEnumerator.MoveNext())
			{
				object item = unitEnumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				unit = (GameObject)item;
				if (go == unit)
				{
					return;
				}
			}
			DiiUnitsList.Add(go);
		}
		if (go.tag == "Tartarus")
		{
			GameObject unit;
			IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(TartarusUnitsList);
			while (unitEnumerator.MoveNext())
			{
				object item = unitEnumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				unit = (GameObject)item;
				if (go == unit)
				{
					return;
				}
			}
			TartarusUnitsList.Add(go);
		}
		if (go.tag == "RogueHydra")
		{
			GameObject unit;
			IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(RogueHydraUnitsList);
			while (unitEnumerator.MoveNext())
			{
				object item = unitEnumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				unit = (GameObject)item;
				if (go == unit)
				{
					return;
				}
			}
			RogueHydraUnitsList.Add(go);
		}
		if (go.tag == "Hydra")
		{
			GameObject unit;
			IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(HydraUnitsList);
			while (unitEnumerator.MoveNext())
			{
				object item = unitEnumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				unit = (GameObject)item;
				if (go == unit)
				{
					return;
				}
			}
			HydraUnitsList.Add(go);
		}
		if (go.tag == "Civilian")
		{
			GameObject unit;
			IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(CivilianUnitsList);
			while (unitEnumerator.MoveNext())
			{
				object item = unitEnumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				unit = (GameObject)item;
				if (go == unit)
				{
					return;
				}
			}
			CivilianUnitsList.Add(go);
		}
		if (go.tag == "Independent")
		{
			GameObject unit;
			IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(IndependentUnitsList);
			while (unitEnumerator.MoveNext())
			{
				object item = unitEnumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				unit = (GameObject)item;
				if (go == unit)
				{
					return;
				}
			}
			IndependentUnitsList.Add(go);
		}
		if (go.tag == "Monster")
		{
			GameObject unit;
			IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(MonsterUnitsList);
			while (unitEnumerator.MoveNext())
			{
				object item = unitEnumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				unit = (GameObject)item;
				if (go == unit)
				{
					return;
				}
			}
			MonsterUnitsList.Add(go);
		}
		// Reached only when go was newly added to a faction list or its tag matched none of them;
		// no duplicate check is made here.
		allUnitsList.Add(go);
	}

	/// <summary>
	/// Drops go's save ID from DoNotLoadList, matching by value; objects without SaveGameID are
	/// ignored.
	/// </summary>
	public virtual void RemoveFromDoNotLoadList(GameObject go)
	{
		if (!(go.GetComponent(typeof(SaveGameID)) != null))
		{
			return;
		}
		int gID = ((SaveGameID)go.GetComponent(typeof(SaveGameID))).SaveGID;
		DoNotLoadList.Remove(gID);
	}

	/// <summary>
	/// Destroys go when its save ID is in DoNotLoadList and returns nothing, so callers see the
	/// result only through the object going away. Unity's Destroy takes effect at the end of the
	/// frame, so go is still usable by code that runs right after this call.
	/// </summary>
	public virtual void CheckIfInDoNotLoadList(GameObject go)
	{
		if (!(go.GetComponent(typeof(SaveGameID)) != null))
		{
			return;
		}
		int gID = ((SaveGameID)go.GetComponent(typeof(SaveGameID))).SaveGID;
		int val;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(DoNotLoadList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			val = RuntimeServices.UnboxInt32(current);
			if (gID == val)
			{
				UnityEngine.Object.Destroy(go);
				// One match is enough, so scanning stops.
				break;
			}
		}
	}

	/// <summary>
	/// Files a missile by tag and always appends it to AllMissiles, with no duplicate check in any
	/// list. A missile tagged Tartarus, or carrying any tag not listed here, lands only in
	/// AllMissiles.
	/// </summary>
	public virtual void AddMissileUnit(GameObject go)
	{
		if (go.tag == "Player")
		{
			PlayerMissileList.Add(go);
		}
		if (go.tag == "Pirates")
		{
			PirateMissileList.Add(go);
		}
		if (go.tag == "Terran Alliance")
		{
			TerranAllianceMissileList.Add(go);
		}
		if (go.tag == "Mars Nation")
		{
			MarsNationMissileList.Add(go);
		}
		if (go.tag == "Dii")
		{
			DiiMissileList.Add(go);
		}
		if (go.tag == "Monster")
		{
			MonsterMissileList.Add(go);
		}
		if (go.tag == "RogueHydra")
		{
			RogueHydraMissileList.Add(go);
		}
		if (go.tag == "Hydra")
		{
			HydraMissileList.Add(go);
		}
		if (go.tag == "Civilian")
		{
			CivilianMissileList.Add(go);
		}
		if (go.tag == "Independent")
		{
			IndependentMissileList.Add(go);
		}
		// Untagged missiles go to UnknownMine, which GetMissilesList appends to every faction's
		// list, so they show up in each faction's missile set.
		if (go.tag == "Untagged")
		{
			UnknownMine.Add(go);
		}
		AllMissiles.Add(go);
	}

	/// <summary>
	/// Mirror of AddMissileUnit. The object must carry the same tag it had when added; otherwise it
	/// stays in its faction list and leaves only AllMissiles.
	/// </summary>
	public virtual void RemoveMissileUnit(GameObject go)
	{
		if (go.tag == "Player")
		{
			PlayerMissileList.Remove(go);
		}
		if (go.tag == "Pirates")
		{
			PirateMissileList.Remove(go);
		}
		if (go.tag == "Terran Alliance")
		{
			TerranAllianceMissileList.Remove(go);
		}
		if (go.tag == "Mars Nation")
		{
			MarsNationMissileList.Remove(go);
		}
		if (go.tag == "Dii")
		{
			DiiMissileList.Remove(go);
		}
		if (go.tag == "Monster")
		{
			MonsterMissileList.Remove(go);
		}
		if (go.tag == "Hydra")
		{
			HydraMissileList.Remove(go);
		}
		if (go.tag == "RogueHydra")
		{
			RogueHydraMissileList.Remove(go);
		}
		if (go.tag == "Civilian")
		{
			CivilianMissileList.Remove(go);
		}
		if (go.tag == "Independent")
		{
			IndependentMissileList.Remove(go);
		}
		if (go.tag == "Untagged")
		{
			UnknownMine.Remove(go);
		}
		AllMissiles.Remove(go);
	}

	/// <summary>
	/// Maps a faction tag to its unit list. The field itself is returned, not a copy, so changes
	/// made through the result change the manager's state. Unknown tags, including Untagged, give
	/// null, which the collecting methods below skip.
	/// </summary>
	public virtual UnityScript.Lang.Array GetUnitList(string tag)
	{
		if (tag == "Player")
		{
			return PlayerUnitsList;
		}
		if (tag == "Pirates")
		{
			return PirateUnitsList;
		}
		if (tag == "Terran Alliance")
		{
			return TerranAllianceUnitsList;
		}
		if (tag == "Mars Nation")
		{
			return MarsNationUnitsList;
		}
		if (tag == "Dii")
		{
			return DiiUnitsList;
		}
		if (tag == "Tartarus")
		{
			return TartarusUnitsList;
		}
		if (tag == "Hydra")
		{
			return HydraUnitsList;
		}
		if (tag == "RogueHydra")
		{
			return RogueHydraUnitsList;
		}
		if (tag == "Civilian")
		{
			return CivilianUnitsList;
		}
		if (tag == "Independent")
		{
			return IndependentUnitsList;
		}
		if (tag == "Monster")
		{
			return MonsterUnitsList;
		}
		return null;
	}

	/// <summary>
	/// Tells whether CheckTag is among the player's tags for one relation: DetectionType 0 checks
	/// PlayerFriendlyTags, 1 checks PlayerNeutralTags, and 2 checks PlayerHostileTags. Comparison
	/// goes through RuntimeServices.EqualityOperator, so a boxed int works. Any other value, or a
	/// tag missing from the chosen array, gives false. Example: DetectionType 2 with CheckTag
	/// Pirates is true only if PlayerHostileTags contains Pirates.
	/// </summary>
	public virtual bool CheckIfTargetIsInCorrectList(string CheckTag, object DetectionType)
	{
		if (RuntimeServices.EqualityOperator(DetectionType, 1))
		{
			int i = 0;
			string[] tags = PlayerNeutralTags;
			int length = (tags).Length;
			while (i < length)
			{
				if (tags[i] == CheckTag)
				{
					return true;
				}
				i++;
			}
		}
		if (RuntimeServices.EqualityOperator(DetectionType, 0))
		{
			int j = 0;
			string[] tags = PlayerFriendlyTags;
			int length = (tags).Length;
			while (j < length)
			{
				if (tags[j] == CheckTag)
				{
					return true;
				}
				j++;
			}
		}
		if (RuntimeServices.EqualityOperator(DetectionType, 2))
		{
			int k = 0;
			string[] tags = PlayerHostileTags;
			int length = (tags).Length;
			while (k < length)
			{
				if (tags[k] == CheckTag)
				{
					return true;
				}
				k++;
			}
		}
		return false;
	}

	/// <summary>
	/// Gathers units of every tag in PlayerFriendlyTags into a new array, then drops those tagged
	/// Player. Only the Player tag is handled; any other tag returns an empty array, not null.
	/// </summary>
	public virtual UnityScript.Lang.Array GetFriendlyUnitList(string tag)
	{
		UnityScript.Lang.Array units = new UnityScript.Lang.Array();
		UnityScript.Lang.Array tagUnits = new UnityScript.Lang.Array();
		if (tag == "Player")
		{
			int i = 0;
			string[] tags = PlayerFriendlyTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					// units is reassigned to the concatenated result on each pass, so the faction
					// lists themselves are not altered.
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
			int j = 0;
			// The loop walks the concatenation of units with an empty array while removing from
			// units itself by index. j steps back after each RemoveAt so it keeps pointing at the
			// same element. With [A(Player), B, C(Player)]: A is removed at 0, j returns to 0 for
			// B, then C is removed at 1.
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(units.Concat(new UnityScript.Lang.Array(), new object[0]));
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is GameObject))
				{
					current = RuntimeServices.Coerce(current, typeof(GameObject));
				}
				GameObject gameObject = (GameObject)current;
				// Null entries are kept; only live objects tagged Player are removed.
				if (gameObject != null && gameObject.tag == "Player")
				{
					units.RemoveAt(j);
					j--;
				}
				j++;
			}
		}
		return units;
	}

	/// <summary>
	/// Same steps as GetFriendlyUnitList but over PlayerNeutralTags; again only the Player tag
	/// gives a non-empty result.
	/// </summary>
	public virtual UnityScript.Lang.Array GetNeutralUnitList(string tag)
	{
		UnityScript.Lang.Array units = new UnityScript.Lang.Array();
		UnityScript.Lang.Array tagUnits = new UnityScript.Lang.Array();
		if (tag == "Player")
		{
			int i = 0;
			string[] tags = PlayerNeutralTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
			int j = 0;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(units.Concat(new UnityScript.Lang.Array(), new object[0]));
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is GameObject))
				{
					current = RuntimeServices.Coerce(current, typeof(GameObject));
				}
				GameObject gameObject = (GameObject)current;
				if (gameObject != null && gameObject.tag == "Player")
				{
					units.RemoveAt(j);
					j--;
				}
				j++;
			}
		}
		return units;
	}

	/// <summary>
	/// Builds a fresh array from the unit lists of every tag in the given faction's hostile-tag
	/// array. Tags GetUnitList does not know are skipped, and an unknown faction tag returns an
	/// empty array. Unlike the friendly and neutral versions, no entries are removed afterward.
	/// </summary>
	public virtual UnityScript.Lang.Array GetEnemyUnitList(string tag)
	{
		UnityScript.Lang.Array units = new UnityScript.Lang.Array();
		UnityScript.Lang.Array tagUnits = new UnityScript.Lang.Array();
		if (tag == "Player")
		{
			int i = 0;
			string[] tags = PlayerHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Pirates")
		{
			int i = 0;
			string[] tags = PirateHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Terran Alliance")
		{
			int i = 0;
			string[] tags = TerranAllianceHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Mars Nation")
		{
			int i = 0;
			string[] tags = MarsNationHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Dii")
		{
			int i = 0;
			string[] tags = DiiHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Tartarus")
		{
			int i = 0;
			string[] tags = TartarusHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Monster")
		{
			int i = 0;
			string[] tags = MonsterHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Hydra")
		{
			int i = 0;
			string[] tags = HydraHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
		}
		if (tag == "RogueHydra")
		{
			int i = 0;
			string[] tags = RogueHydraHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Civilian")
		{
			int i = 0;
			string[] tags = CivilianHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Independent")
		{
			int i = 0;
			string[] tags = IndependentHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagUnits = GetUnitList(tags[i]);
				if (tagUnits != null)
				{
					units = units.Concat(tagUnits, new object[0]);
				}
				i++;
			}
		}
		return units;
	}

	/// <summary>
	/// Returns the faction's missile list joined with UnknownMine. There is no Tartarus branch, so
	/// Tartarus and unknown tags give null.
	/// </summary>
	public virtual UnityScript.Lang.Array GetMissilesList(string tag)
	{
		if (tag == "Player")
		{
			return ((PlayerMissileList).Concat(UnknownMine));
		}
		if (tag == "Pirates")
		{
			return ((PirateMissileList).Concat(UnknownMine));
		}
		if (tag == "Terran Alliance")
		{
			return ((TerranAllianceMissileList).Concat(UnknownMine));
		}
		if (tag == "Mars Nation")
		{
			return ((MarsNationMissileList).Concat(UnknownMine));
		}
		if (tag == "Dii")
		{
			return ((DiiMissileList).Concat(UnknownMine));
		}
		if (tag == "Monster")
		{
			return ((MonsterMissileList).Concat(UnknownMine));
		}
		if (tag == "RogueHydra")
		{
			return ((RogueHydraMissileList).Concat(UnknownMine));
		}
		if (tag == "Hydra")
		{
			return ((HydraMissileList).Concat(UnknownMine));
		}
		if (tag == "Civilian")
		{
			return ((CivilianMissileList).Concat(UnknownMine));
		}
		if (tag == "Independent")
		{
			return ((IndependentMissileList).Concat(UnknownMine));
		}
		return null;
	}

	/// <summary>
	/// Concatenates GetMissilesList for each hostile tag of the given faction. Each of those
	/// results already includes UnknownMine, so its entries repeat once per hostile tag that has a
	/// missile list; with two such tags an untagged mine appears twice. Null results, such as for
	/// Tartarus, are skipped.
	/// </summary>
	public virtual UnityScript.Lang.Array GetEnemyMissileList(string tag)
	{
		UnityScript.Lang.Array missiles = new UnityScript.Lang.Array();
		UnityScript.Lang.Array tagMissiles = new UnityScript.Lang.Array();
		if (tag == "Player")
		{
			int i = 0;
			string[] tags = PlayerHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagMissiles = GetMissilesList(tags[i]);
				if (tagMissiles != null)
				{
					missiles = missiles.Concat(tagMissiles, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Pirates")
		{
			int i = 0;
			string[] tags = PirateHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagMissiles = GetMissilesList(tags[i]);
				if (tagMissiles != null)
				{
					missiles = missiles.Concat(tagMissiles, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Terran Alliance")
		{
			int i = 0;
			string[] tags = TerranAllianceHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagMissiles = GetMissilesList(tags[i]);
				if (tagMissiles != null)
				{
					missiles = missiles.Concat(tagMissiles, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Mars Nation")
		{
			int i = 0;
			string[] tags = MarsNationHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagMissiles = GetMissilesList(tags[i]);
				if (tagMissiles != null)
				{
					missiles = missiles.Concat(tagMissiles, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Dii")
		{
			int i = 0;
			string[] tags = DiiHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagMissiles = GetMissilesList(tags[i]);
				if (tagMissiles != null)
				{
					missiles = missiles.Concat(tagMissiles, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Tartarus")
		{
			int i = 0;
			string[] tags = TartarusHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagMissiles = GetMissilesList(tags[i]);
				if (tagMissiles != null)
				{
					missiles = missiles.Concat(tagMissiles, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Monster")
		{
			int i = 0;
			string[] tags = MonsterHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagMissiles = GetMissilesList(tags[i]);
				if (tagMissiles != null)
				{
					missiles = missiles.Concat(tagMissiles, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Hydra")
		{
			int i = 0;
			string[] tags = HydraHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagMissiles = GetMissilesList(tags[i]);
				if (tagMissiles != null)
				{
					missiles = missiles.Concat(tagMissiles, new object[0]);
				}
				i++;
			}
		}
		if (tag == "RogueHydra")
		{
			int i = 0;
			string[] tags = RogueHydraHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagMissiles = GetMissilesList(tags[i]);
				if (tagMissiles != null)
				{
					missiles = missiles.Concat(tagMissiles, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Civilian")
		{
			int i = 0;
			string[] tags = CivilianHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagMissiles = GetMissilesList(tags[i]);
				if (tagMissiles != null)
				{
					missiles = missiles.Concat(tagMissiles, new object[0]);
				}
				i++;
			}
		}
		if (tag == "Independent")
		{
			int i = 0;
			string[] tags = IndependentHostileTags;
			int length = (tags).Length;
			while (i < length)
			{
				tagMissiles = GetMissilesList(tags[i]);
				if (tagMissiles != null)
				{
					missiles = missiles.Concat(tagMissiles, new object[0]);
				}
				i++;
			}
		}
		return missiles;
	}

	/// <summary>
	/// Only logs a message; go is not stored anywhere.
	/// </summary>
	public virtual void AddEnemyUnit(GameObject go)
	{
		print("Is this being used?");
	}

	/// <summary>
	/// Adds go to selectedPlayerUnitsList unless it is already there, so repeated selection keeps
	/// one entry.
	/// </summary>
	public virtual void AddSelectedPlayerUnit(GameObject go)
	{
		GameObject gameObject;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			gameObject = (GameObject)current;
			if (gameObject == go)
			{
				return;
			}
		}
		selectedPlayerUnitsList.Push(go);
	}

	/// <summary>
	/// Tells the unit it is deselected before dropping it. DontRequireReceiver means an object with
	/// no NotSelected handler raises no error.
	/// </summary>
	public virtual void RemoveSelectedPlayerUnit(GameObject go)
	{
		go.SendMessage("NotSelected", SendMessageOptions.DontRequireReceiver);
		selectedPlayerUnitsList.Remove(go);
	}

	/// <summary>
	/// Unlike AddSelectedPlayerUnit, there is no duplicate check, so selecting the same object
	/// twice pushes it twice.
	/// </summary>
	public virtual void AddSelectedUnit(GameObject go)
	{
		selectedUnitsList.Push(go);
		print("UnitManager: added selected unit: " + (go).name);
	}

	/// <summary>
	/// Sends NotSelected to each live entry, skipping null or destroyed ones, then empties the
	/// list.
	/// </summary>
	public virtual void ClearselectedPlayerUnitsList()
	{
		GameObject gameObject;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			gameObject = (GameObject)current;
			if (gameObject != null)
			{
				gameObject.SendMessage("NotSelected", SendMessageOptions.DontRequireReceiver);
				UnityRuntimeServices.Update(enumerator, gameObject);
			}
		}
		// The list is cleared only after messaging, so it still holds every entry while each
		// NotSelected handler runs.
		selectedPlayerUnitsList.Clear();
	}

	public virtual void ClearselectedEnemyUnitsList()
	{
		GameObject gameObject;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedEnemyUnitsList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			gameObject = (GameObject)current;
			if (gameObject != null)
			{
				// Called without DontRequireReceiver, so Unity logs an error for any selected
				// enemy that has no NotSelected handler.
				gameObject.SendMessage("NotSelected");
				UnityRuntimeServices.Update(enumerator, gameObject);
			}
		}
		selectedEnemyUnitsList.Clear();
	}
}
