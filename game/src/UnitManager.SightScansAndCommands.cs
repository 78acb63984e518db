/*
 * Keeps track of which ships each faction can see and forwards player commands to the selected
 * units. ShipInSightDoer is the main loop and runs once a second. It prunes dead or retagged
 * entries from the unit lists and blanks "Untagged" slots in the player's tag arrays. It then
 * rebuilds the player's neutral and friendly sighting lists in a fixed order, launches the
 * per-faction hostile scans without waiting for them, and can demote Civilian and Independent from
 * hostile. IsLootDebrisSeenByPlayer runs its own three-second loop over debris and loot. Most
 * command methods walk selectedPlayerUnitsList and pass the order on by SendMessage or
 * BroadcastMessage, while formation commands go to the Group object.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class UnitManager : MonoBehaviour
{
    /// <summary>
    /// Rebuilds the caller's NeutralUnitsInUse list as the set of distinct neutral ships seen by
    /// the radar of any live ship in UnitListInU. The whole scan runs in one frame, and the single
    /// yield at the end only makes a waiting caller resume on the next frame. For example, if ships
    /// A and B both see neutral N, N is added once.
    /// </summary>
    public virtual System.Collections.IEnumerator ShipInSightDoer3(string TaginUs, UnityScript.Lang.Array UnitListInU, UnityScript.Lang.Array NeutralUnitsInUse, bool notify)
    {
        TaginUse = TaginUs;
        // Array is a reference type, so this makes the field and the parameter name one object:
        // clearing or adding through either changes the caller's list.
        NeutralUnitListInUse2 = NeutralUnitsInUse;
        // Sightings from the previous tick are discarded, so a ship no longer in anyone's radar
        // drops out of the list.
        NeutralUnitsInUse.length = 0;
        NeutralUnitListInUse2.length = 0;
        bool ShipInListbool = false;
        if (UnitListInU.length > 0)
        {
            System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitListInU);
            while (enumerator.MoveNext())
            {
                object unitItem = enumerator.Current;
                GameObject ship = unitItem as GameObject;
                // Unity's overloaded == also reports a destroyed GameObject as null, so destroyed
                // entries take the Coerce path too. The truthiness check below then skips them.
                if (ship == null)
                {
                    ship = (GameObject)RuntimeServices.Coerce(unitItem, typeof(GameObject));
                }
                if (ship)
                {
                    // The field is overwritten for every scanning ship, so after the loop it holds
                    // only the last ship's sightings; the merged result is in the list being
                    // built.
                    NeutralShipListfromList = ((SpaceShip)ship.GetComponent(typeof(SpaceShip))).HostilesSeenByRadar(GetNeutralUnitList(TaginUs), false, 1);
                    UnityRuntimeServices.Update(enumerator, ship);
                    if (NeutralShipListfromList.length > 0)
                    {
                        System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(NeutralShipListfromList);
                        while (enumerator2.MoveNext())
                        {
                            object seenItem = enumerator2.Current;
                            GameObject ShipSeen = seenItem as GameObject;
                            if (ShipSeen == null)
                            {
                                ShipSeen = (GameObject)RuntimeServices.Coerce(seenItem, typeof(GameObject));
                            }
                            // Reset for every seen ship. The membership test is a linear scan of
                            // the result list, so the cost grows with ships seen times ships
                            // already listed.
                            ShipInListbool = false;
                            System.Collections.IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(NeutralUnitsInUse);
                            while (enumerator3.MoveNext())
                            {
                                object listItem = enumerator3.Current;
                                GameObject ShipInList = listItem as GameObject;
                                if (ShipInList == null)
                                {
                                    ShipInList = (GameObject)RuntimeServices.Coerce(listItem, typeof(GameObject));
                                }
                                if (ShipSeen == ShipInList)
                                {
                                    ShipInListbool = true;
                                    break;
                                }
                            }
                            if (!ShipInListbool)
                            {
                                NeutralUnitListInUse2.Add(ShipSeen);
                                UnityRuntimeServices.Update(enumerator2, ShipSeen);
                            }
                        }
                    }
                }
            }
        }
        yield return null;
    }
    /// <summary>
    /// Same procedure as ShipInSightDoer3, but it uses the friendly list for the tag and
    /// FriendlyUnitListInUse2. Despite its parameter name, the main loop passes FriendlyUnitsList
    /// here, so that list is cleared and refilled with friendly ships currently seen.
    /// </summary>
    public virtual System.Collections.IEnumerator ShipInSightDoer4(string TaginUs, UnityScript.Lang.Array UnitListInU, UnityScript.Lang.Array NeutralUnitsInUse, bool notify)
    {
        TaginUse = TaginUs;
        FriendlyUnitListInUse2 = NeutralUnitsInUse;
        NeutralUnitsInUse.length = 0;
        FriendlyUnitListInUse2.length = 0;
        bool ShipInListbool = false;
        if (UnitListInU.length > 0)
        {
            System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitListInU);
            while (enumerator.MoveNext())
            {
                object unitItem = enumerator.Current;
                GameObject ship = unitItem as GameObject;
                if (ship == null)
                {
                    ship = (GameObject)RuntimeServices.Coerce(unitItem, typeof(GameObject));
                }
                if (ship)
                {
                    // Holds only the current scanning ship's result; it is replaced on the next
                    // iteration.
                    FriendlyShipListfromList = ((SpaceShip)ship.GetComponent(typeof(SpaceShip))).HostilesSeenByRadar(GetFriendlyUnitList(TaginUs), false, 0);
                    UnityRuntimeServices.Update(enumerator, ship);
                    if (FriendlyShipListfromList.length > 0)
                    {
                        System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(FriendlyShipListfromList);
                        while (enumerator2.MoveNext())
                        {
                            object seenItem = enumerator2.Current;
                            GameObject ShipSeen = seenItem as GameObject;
                            if (ShipSeen == null)
                            {
                                ShipSeen = (GameObject)RuntimeServices.Coerce(seenItem, typeof(GameObject));
                            }
                            ShipInListbool = false;
                            // Duplicate check against the list being filled; because of the
                            // aliasing it sees every ship added so far in this call.
                            System.Collections.IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(NeutralUnitsInUse);
                            while (enumerator3.MoveNext())
                            {
                                object listItem = enumerator3.Current;
                                GameObject ShipInList = listItem as GameObject;
                                if (ShipInList == null)
                                {
                                    ShipInList = (GameObject)RuntimeServices.Coerce(listItem, typeof(GameObject));
                                }
                                if (ShipSeen == ShipInList)
                                {
                                    ShipInListbool = true;
                                    break;
                                }
                            }
                            if (!ShipInListbool)
                            {
                                FriendlyUnitListInUse2.Add(ShipSeen);
                                UnityRuntimeServices.Update(enumerator2, ShipSeen);
                            }
                        }
                    }
                }
            }
        }
        yield return null;
    }
    /// <summary>
    /// Synchronously rebuilds ShipSeenByPlayerList with the distinct members of ShipList that the
    /// radar of any live ship in UnitListInU reports. This is a plain method, not a coroutine, so
    /// the list is complete when it returns.
    /// </summary>
    public virtual void ShipsSeenByPlayer(UnityScript.Lang.Array UnitListInU, UnityScript.Lang.Array ShipList)
    {
        ShipSeenByPlayerList.length = 0;
        bool shipListbool = false;
        ShipSeenFinished = false;
        if (UnitListInU.length > 0)
        {
            System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitListInU);
            while (enumerator.MoveNext())
            {
                object unitItem = enumerator.Current;
                GameObject ship = unitItem as GameObject;
                if (ship == null)
                {
                    ship = (GameObject)RuntimeServices.Coerce(unitItem, typeof(GameObject));
                }
                if (ship)
                {
                    // Replaced for every scanning ship; the union is accumulated in
                    // ShipSeenByPlayerList.
                    ShipListfromList = ((SpaceShip)ship.GetComponent(typeof(SpaceShip))).UnitsSeenByRadar(ShipList);
                    UnityRuntimeServices.Update(enumerator, ship);
                    if (ShipListfromList.length > 0)
                    {
                        System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(ShipListfromList);
                        while (enumerator2.MoveNext())
                        {
                            object seenItem = enumerator2.Current;
                            GameObject shipSeen = seenItem as GameObject;
                            if (shipSeen == null)
                            {
                                shipSeen = (GameObject)RuntimeServices.Coerce(seenItem, typeof(GameObject));
                            }
                            shipListbool = false;
                            // Linear search of the result list so that a ship seen by several
                            // scanners appears once.
                            System.Collections.IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(ShipSeenByPlayerList);
                            while (enumerator3.MoveNext())
                            {
                                object listItem = enumerator3.Current;
                                GameObject shipinList = listItem as GameObject;
                                if (shipinList == null)
                                {
                                    shipinList = (GameObject)RuntimeServices.Coerce(listItem, typeof(GameObject));
                                }
                                if (shipSeen == shipinList)
                                {
                                    shipListbool = true;
                                    break;
                                }
                            }
                            if (!shipListbool)
                            {
                                ShipSeenByPlayerList.Add(shipSeen);
                                UnityRuntimeServices.Update(enumerator2, shipSeen);
                            }
                        }
                    }
                }
            }
        }
        ShipSeenFinished = true;
    }
    /// <summary>
    /// Must be started with StartCoroutine and never ends. While the component is disabled the body
    /// is skipped but the one-second wait still runs, so re-enabling takes effect on the next tick.
    /// </summary>
    public virtual System.Collections.IEnumerator ShipInSightDoer()
    {
        for (;;)
        {
            if (enabled)
            {
                int i;
                // C# does not allow a yield inside a try that has a catch, so only the pruning and
                // tag cleanup are guarded. An exception there is logged and the scans below still
                // run on this tick.
                try {
                    i = 0;
                    System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(FriendlyUnitsList.ToBuiltin(typeof(object)));
                    while (enumerator.MoveNext())
                    {
                        object friendlyItem = enumerator.Current;
                        GameObject ship = friendlyItem as GameObject;
                        if (ship == null)
                        {
                            ship = (GameObject)RuntimeServices.Coerce(friendlyItem, typeof(GameObject));
                        }
                        if (!ship)
                        {
                            // The walk runs over a copy, so removing from the live list is safe;
                            // i only advances past entries that are kept, so it tracks the real index.
                            FriendlyUnitsList.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                    // Same copy-and-remove walk for the player's own units. Three conditions can
                    // drop an entry here, not just destruction.
                    i = 0;
                    System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(PlayerUnitsList.ToBuiltin(typeof(object)));
                    while (enumerator2.MoveNext())
                    {
                        object playerItem = enumerator2.Current;
                        GameObject ship2 = playerItem as GameObject;
                        if (ship2 == null)
                        {
                            ship2 = (GameObject)RuntimeServices.Coerce(playerItem, typeof(GameObject));
                        }
                        // A ship whose tag is no longer "Player", for example one that changed
                        // sides, is dropped. It is removed only once, even if it is also inactive.
                        if (ship2 && ship2.tag != "Player")
                        {
                            PlayerUnitsList.RemoveAt(i);
                        }
                        else if (!ship2)
                        {
                            PlayerUnitsList.RemoveAt(i);
                        }
                        else if (!ship2.activeSelf)
                        {
                            PlayerUnitsList.RemoveAt(i);
                        }
                        else
                        {
                            // Trace: [A, B(tag Pirates), C(inactive), D]. A is kept and i becomes
                            // 1. B is removed at 1, giving [A, C, D]. C is removed at 1, giving
                            // [A, D]. D is kept and i becomes 2.
                            i++;
                        }
                    }
                    i = 0;
                    // Hostiles are dropped only when destroyed; inactive hostiles are kept, unlike
                    // inactive player units.
                    System.Collections.IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(PlayerHostileUnitsList.ToBuiltin(typeof(object)));
                    while (enumerator3.MoveNext())
                    {
                        object hostileItem = enumerator3.Current;
                        GameObject ship3 = hostileItem as GameObject;
                        if (ship3 == null)
                        {
                            ship3 = (GameObject)RuntimeServices.Coerce(hostileItem, typeof(GameObject));
                        }
                        if (!ship3)
                        {
                            PlayerHostileUnitsList.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                    // i and hostileIndex advance together, so i always equals the slot being read.
                    // The local array is the same object as the field, so the write lands in the
                    // array being scanned.
                    i = 0;
                    int hostileIndex = 0;
                    string[] hostileTags = PlayerHostileTags;
                    int hostileCount = hostileTags.Length;
                    while (hostileIndex < hostileCount)
                    {
                        // The array keeps its length and only matching slots change. For example,
                        // ["Pirates", "Untagged"] becomes ["Pirates", ""].
                        if (hostileTags[hostileIndex] == "Untagged")
                        {
                            PlayerHostileTags[i] = string.Empty;
                        }
                        i++;
                        hostileIndex++;
                    }
                    // Same slot-by-slot blanking for the friendly tag array.
                    i = 0;
                    int friendlyIndex = 0;
                    string[] friendlyTags = PlayerFriendlyTags;
                    int friendlyCount = friendlyTags.Length;
                    while (friendlyIndex < friendlyCount)
                    {
                        if (friendlyTags[friendlyIndex] == "Untagged")
                        {
                            PlayerFriendlyTags[i] = string.Empty;
                        }
                        i++;
                        friendlyIndex++;
                    }
                    // Same slot-by-slot blanking for the neutral tag array.
                    i = 0;
                    int neutralIndex = 0;
                    string[] neutralTags = PlayerNeutralTags;
                    int neutralCount = neutralTags.Length;
                    while (neutralIndex < neutralCount)
                    {
                        if (neutralTags[neutralIndex] == "Untagged")
                        {
                            PlayerNeutralTags[i] = string.Empty;
                        }
                        i++;
                        neutralIndex++;
                    }
                }
                catch (Exception _exception)
                {
                    Debug.LogException(_exception);
                }
                // Yielding on StartCoroutine waits for the scan to finish, so the neutral list is
                // rebuilt before the friendly one. Because each of those ends with a yield null,
                // the chain spans at least two frames.
                yield return StartCoroutine(ShipInSightDoer3("Player", PlayerUnitsList, NeutralUnitsList, false));
                yield return StartCoroutine(ShipInSightDoer4("Player", PlayerUnitsList, FriendlyUnitsList, false));
                // The hacked-radar scans are also awaited in turn, after the neutral and friendly
                // passes.
                yield return StartCoroutine(ShipInSightDoerHackedNeutral("Player", RadarHackedUnitList, false));
                yield return StartCoroutine(ShipInSightDoerHackedFriendly("Player", RadarHackedUnitList, false));
                // Not awaited. StartCoroutine runs each scan up to its first yield and then
                // returns, so the hostile scans continue alongside this loop. The flag passed is
                // true only for the player scans.
                StartCoroutine(ShipInSightDoer2("Player", PlayerUnitsList, PlayerHostileUnitsList, true));
                StartCoroutine(ShipInSightDoerHackedHostile("Player", RadarHackedUnitList, true));
                // Runs right after the two player hostile scans are started, so it appends
                // HackedTemp as it stands once they have reached their first yield. The result is
                // stored back into PlayerHostileUnitsList.
                PlayerHostileUnitsList = PlayerHostileUnitsList.Concat(HackedTemp);
                // Each faction scan pairs a tag with that faction's unit list and hostile list.
                // All are started in the same tick without waiting, so they can overlap.
                StartCoroutine(ShipInSightDoer2("Pirates", PirateUnitsList, PirateHostileUnitsList, false));
                StartCoroutine(ShipInSightDoer2("Terran Alliance", TerranAllianceUnitsList, TerranAllianceHostileUnitsList, false));
                StartCoroutine(ShipInSightDoer2("Mars Nation", MarsNationUnitsList, MarsNationHostileUnitsList, false));
                StartCoroutine(ShipInSightDoer2("Dii", DiiUnitsList, DiiHostileUnitsList, false));
                StartCoroutine(ShipInSightDoer2("Tartarus", TartarusUnitsList, TartarusHostileUnitsList, false));
                StartCoroutine(ShipInSightDoer2("Monster", MonsterUnitsList, MonsterHostileUnitsList, false));
                StartCoroutine(ShipInSightDoer2("Hydra", HydraUnitsList, HydraHostileUnitsList, false));
                StartCoroutine(ShipInSightDoer2("RogueHydra", RogueHydraUnitsList, RogueHydraHostileUnitsList, false));
                StartCoroutine(ShipInSightDoer2("Civilian", CivilianUnitsList, CivilianHostileUnitsList, false));
                StartCoroutine(ShipInSightDoer2("Independent", IndependentUnitsList, IndependentHostileUnitsList, false));
                // Runs after the hostile scans are started, so it reads whatever hostile lists
                // they have produced so far.
                if (CleanUpIndiesAndCivies)
                {
                    CleanUpIndependedAndCivilian();
                }
                i = 0;
            }
            // The tick interval. It applies whether or not the component is enabled.
            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// Civilian is handled first, then Independent. If the scans show no hostility either way
    /// between that faction and the player, its tag is removed from PlayerHostileTags, "Player" is
    /// removed from its hostile tags, and it is made neutral to the player unless PlayerNeutralTags
    /// already lists it.
    /// </summary>
    public virtual void CleanUpIndependedAndCivilian()
    {
        bool hostileToPlayer = false;
        bool playerHostileToThem = false;
        bool alreadyNeutral = false;
        // hostileToPlayer becomes true as soon as one live ship in the Civilian hostile sightings
        // carries the "Player" tag. The loop stops at the first match.
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(CivilianHostileUnitsList);
        while (enumerator.MoveNext())
        {
            object civilianItem = enumerator.Current;
            GameObject ship = civilianItem as GameObject;
            if (ship == null)
            {
                ship = (GameObject)RuntimeServices.Coerce(civilianItem, typeof(GameObject));
            }
            if (ship && ship.tag == "Player")
            {
                hostileToPlayer = true;
                break;
            }
        }
        // The reverse direction: whether any live ship the player currently counts as hostile is
        // tagged "Civilian".
        System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(PlayerHostileUnitsList);
        while (enumerator2.MoveNext())
        {
            object playerItem = enumerator2.Current;
            GameObject ship2 = playerItem as GameObject;
            if (ship2 == null)
            {
                ship2 = (GameObject)RuntimeServices.Coerce(playerItem, typeof(GameObject));
            }
            if (ship2 && ship2.tag == "Civilian")
            {
                playerHostileToThem = true;
                break;
            }
        }
        // Both sides must be free of hostile sightings. For example, if one civilian ship reports
        // a Player ship as hostile, nothing changes for Civilian on this pass.
        if (!hostileToPlayer && !playerHostileToThem)
        {
            int hostileTagIndex = 0;
            string[] playerHostileTags = PlayerHostileTags;
            int playerHostileCount = playerHostileTags.Length;
            while (hostileTagIndex < playerHostileCount)
            {
                if (playerHostileTags[hostileTagIndex] == "Civilian")
                {
                    // Slots are blanked, not removed, so the tag arrays keep their length.
                    PlayerHostileTags[hostileTagIndex] = string.Empty;
                }
                hostileTagIndex++;
            }
            int civilianTagIndex = 0;
            string[] civilianHostileTags = CivilianHostileTags;
            int civilianHostileCount = civilianHostileTags.Length;
            while (civilianTagIndex < civilianHostileCount)
            {
                if (civilianHostileTags[civilianTagIndex] == "Player")
                {
                    CivilianHostileTags[civilianTagIndex] = string.Empty;
                }
                civilianTagIndex++;
            }
            int neutralTagIndex = 0;
            string[] playerNeutralTags = PlayerNeutralTags;
            int playerNeutralCount = playerNeutralTags.Length;
            while (neutralTagIndex < playerNeutralCount)
            {
                if (playerNeutralTags[neutralTagIndex] == "Civilian")
                {
                    alreadyNeutral = true;
                }
                neutralTagIndex++;
            }
            // SetToNeutralToPlayer is called only when "Civilian" is not already among
            // PlayerNeutralTags.
            if (!alreadyNeutral)
            {
                SetToNeutralToPlayer("Civilian");
            }
        }
        // The Civilian results must not carry over into the Independent checks.
        hostileToPlayer = false;
        playerHostileToThem = false;
        System.Collections.IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(IndependentHostileUnitsList);
        while (enumerator3.MoveNext())
        {
            object independentItem = enumerator3.Current;
            GameObject ship3 = independentItem as GameObject;
            if (ship3 == null)
            {
                ship3 = (GameObject)RuntimeServices.Coerce(independentItem, typeof(GameObject));
            }
            if (ship3 && ship3.tag == "Player")
            {
                hostileToPlayer = true;
                break;
            }
        }
        System.Collections.IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(PlayerHostileUnitsList);
        while (enumerator4.MoveNext())
        {
            object playerItem2 = enumerator4.Current;
            GameObject ship4 = playerItem2 as GameObject;
            if (ship4 == null)
            {
                ship4 = (GameObject)RuntimeServices.Coerce(playerItem2, typeof(GameObject));
            }
            if (ship4 && ship4.tag == "Independent")
            {
                playerHostileToThem = true;
                break;
            }
        }
        // Needed because the Civilian pass may have left this true, which would otherwise skip the
        // Independent call to SetToNeutralToPlayer.
        alreadyNeutral = false;
        if (!hostileToPlayer && !playerHostileToThem)
        {
            int hostileTagIndex = 0;
            string[] playerHostileTags2 = PlayerHostileTags;
            int playerHostileCount2 = playerHostileTags2.Length;
            while (hostileTagIndex < playerHostileCount2)
            {
                if (playerHostileTags2[hostileTagIndex] == "Independent")
                {
                    PlayerHostileTags[hostileTagIndex] = string.Empty;
                }
                hostileTagIndex++;
            }
            int independentTagIndex = 0;
            string[] independentHostileTags = IndependentHostileTags;
            int independentHostileCount = independentHostileTags.Length;
            while (independentTagIndex < independentHostileCount)
            {
                if (independentHostileTags[independentTagIndex] == "Player")
                {
                    IndependentHostileTags[independentTagIndex] = string.Empty;
                }
                independentTagIndex++;
            }
            int neutralTagIndex = 0;
            string[] playerNeutralTags2 = PlayerNeutralTags;
            int playerNeutralCount2 = playerNeutralTags2.Length;
            while (neutralTagIndex < playerNeutralCount2)
            {
                if (playerNeutralTags2[neutralTagIndex] == "Independent")
                {
                    alreadyNeutral = true;
                }
                neutralTagIndex++;
            }
            if (!alreadyNeutral)
            {
                SetToNeutralToPlayer("Independent");
            }
        }
    }
    /// <summary>
    /// Finds the UnitManager on first use and caches it in the static field. Unity's == null is
    /// also true for a destroyed instance, so a new search runs then. If the scene has no
    /// UnitManager this returns null and the next call searches again.
    /// </summary>
    public static UnitManager GetInstance()
    {
        if (instance == null)
        {
            instance = (UnitManager)FindObjectOfType(typeof(UnitManager));
        }
        return instance;
    }
    /// <summary>
    /// Only "Line" and "Box" are recognised; any other Type sends nothing. These sends use the
    /// default options, so Unity logs an error if nothing on Group handles the message.
    /// </summary>
    public virtual void Formation(string Type, UnityScript.Lang.Array Ships)
    {
        if (Type == "Line")
        {
            Group.SendMessage("CreateLineFormation", Ships);
        }
        if (Type == "Box")
        {
            Group.SendMessage("CreateBoxFormation", Ships);
        }
    }
    /// <summary>
    /// Maps the buttons "f1" to "f4" onto formation slots 0 to 3. Any other string changes nothing.
    /// Nothing is done when there is no Group.
    /// </summary>
    public virtual void Formation(string Fbutton)
    {
        if (!Group)
        {
            return;
        }
        // This lookup runs on every call, before the button is matched, and needs an object named
        // "PlayerFleet" with a FleetView.
        FleetView fleetView = (FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView));
        if (Fbutton == "f1")
        {
            if (!Group)
            {
                return;
            }
            // For example, "f3" would send FormationLink[2], formation number 2 and
            // ToggleFormations(2), following this same pattern with index 2.
            Group.SendMessage("SetFormationTo", fleetView.FormationLink[0]);
            // Unlike SetFormationTo, this send does not require a receiver.
            Group.SendMessage("SetFormationNumber", 0, SendMessageOptions.DontRequireReceiver);
            ((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).ToggleFormations(0);
        }
        if (Fbutton == "f2")
        {
            Group.SendMessage("SetFormationTo", fleetView.FormationLink[1]);
            Group.SendMessage("SetFormationNumber", 1, SendMessageOptions.DontRequireReceiver);
            ((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).ToggleFormations(1);
        }
        if (Fbutton == "f3")
        {
            Group.SendMessage("SetFormationTo", fleetView.FormationLink[2]);
            Group.SendMessage("SetFormationNumber", 2, SendMessageOptions.DontRequireReceiver);
            ((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).ToggleFormations(2);
        }
        if (Fbutton == "f4")
        {
            Group.SendMessage("SetFormationTo", fleetView.FormationLink[3]);
            Group.SendMessage("SetFormationNumber", 3, SendMessageOptions.DontRequireReceiver);
            ((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).ToggleFormations(3);
        }
    }
    /// <summary>
    /// Every three seconds, each debris or loot object is checked against each player ship in
    /// turn, and is marked seen if any of those ships has it in radar range, otherwise unseen.
    /// </summary>
    public virtual System.Collections.IEnumerator IsLootDebrisSeenByPlayer()
    {
        for (;;)
        {
            // Debris objects come first and loot follows, and the two flag arrays below use the
            // same indices as this combined array.
            GameObject[] ListofItems = GameObject.FindGameObjectsWithTag("Debris");
            ListofItems = ((GameObject[])RuntimeServices.AddArrays(typeof(GameObject), ListofItems, GameObject.FindGameObjectsWithTag("Loot")));
            // New arrays start all false on every tick. seenFlags is an OR across ships, and
            // checkedFlags records whether any ship evaluated the item at all.
            bool[] seenFlags = new bool[ListofItems.Length];
            bool[] checkedFlags = new bool[ListofItems.Length];
            System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(PlayerUnitsList);
            while (enumerator.MoveNext())
            {
                object unitItem = enumerator.Current;
                GameObject ship = unitItem as GameObject;
                if (ship == null)
                {
                    ship = (GameObject)RuntimeServices.Coerce(unitItem, typeof(GameObject));
                }
                for (int i = 0; i < ListofItems.Length; i++)
                {
                    // A ship that is destroyed or lacks ShipStats contributes nothing, not even a
                    // checked flag.
                    if (ship && ship.GetComponent("ShipStats"))
                    {
                        checkedFlags[i] = true;
                        // RadarRange is read by property name and compared with the runtime's
                        // greater-than operator, and the test is strict. With a range of 500, an
                        // item at distance 500 is not seen, and one at 499.9 is.
                        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(ship.GetComponent("ShipStats"), "RadarRange"), Vector3.Distance(ship.transform.position, ListofItems[i].transform.position))))
                        {
                            seenFlags[i] = true;
                        }
                    }
                }
            }
            // Only items that at least one ship evaluated get a message. If PlayerUnitsList is
            // empty or has no ship with ShipStats, nothing is sent and items keep their previous
            // state.
            for (int i = 0; i < ListofItems.Length; i++)
            {
                if (checkedFlags[i])
                {
                    ListofItems[i].SendMessage("IsSeen", seenFlags[i], SendMessageOptions.DontRequireReceiver);
                }
            }
            yield return new WaitForSeconds(3f);
        }
    }
    /// <summary>
    /// Returns the stored hostile list for a faction tag, not a copy, so a caller that changes it
    /// changes the manager's state. Matching is exact and case-sensitive: "Dii" gives
    /// DiiHostileUnitsList, while "dii" or any unknown tag gives a new empty Array that is not
    /// kept.
    /// </summary>
    public virtual UnityScript.Lang.Array IsShipSeenList2(string tag)
    {
        return (!(tag == "Player")) ? ((!(tag == "Pirates")) ? ((!(tag == "Terran Alliance")) ? ((!(tag == "Mars Nation")) ? ((!(tag == "Dii")) ? ((!(tag == "Tartarus")) ? ((!(tag == "Monster")) ? ((!(tag == "Hydra")) ? ((!(tag == "RogueHydra")) ? ((!(tag == "Independent")) ? ((!(tag == "Civilian")) ? new UnityScript.Lang.Array() : CivilianHostileUnitsList) : IndependentHostileUnitsList) : RogueHydraHostileUnitsList) : HydraHostileUnitsList) : MonsterHostileUnitsList) : TartarusHostileUnitsList) : DiiHostileUnitsList) : MarsNationHostileUnitsList) : TerranAllianceHostileUnitsList) : PirateHostileUnitsList) : PlayerHostileUnitsList;
    }
    /// <summary>
    /// Returns true at the first live selected ship whose ShipStats.ShipType has a numeric value
    /// above 2. An empty selection, or one with no such ship, gives false.
    /// </summary>
    public virtual bool IsShipSelected()
    {
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object selectedItem = enumerator.Current;
            GameObject ship = selectedItem as GameObject;
            if (ship == null)
            {
                ship = (GameObject)RuntimeServices.Coerce(selectedItem, typeof(GameObject));
            }
            if (ship && UnityBuiltins.parseInt((int)((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType) > 2)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Copies array1 first and array2 after it into a new array of the combined length. For
    /// example, [A, B] and [C] give [A, B, C].
    /// </summary>
    public virtual GameObject[] CombineGameObjectArrays(GameObject[] array1, GameObject[] array2)
    {
        GameObject[] combined = new GameObject[array1.Length + array2.Length];
        System.Array.Copy(array1, combined, array1.Length);
        System.Array.Copy(array2, 0, combined, array1.Length, array2.Length);
        return combined;
    }
    /// <summary>
    /// Sends CreateShip with the given type to every live selected unit. Destroyed entries are
    /// skipped, and units without a receiver are ignored.
    /// </summary>
    public virtual void Build(string Type)
    {
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object selectedItem = enumerator.Current;
            GameObject ObjectTemp = selectedItem as GameObject;
            if (ObjectTemp == null)
            {
                ObjectTemp = (GameObject)RuntimeServices.Coerce(selectedItem, typeof(GameObject));
            }
            if (ObjectTemp)
            {
                ObjectTemp.SendMessage("CreateShip", Type, SendMessageOptions.DontRequireReceiver);
                UnityRuntimeServices.Update(enumerator, ObjectTemp);
            }
        }
    }
    /// <summary>
    /// Asks go to take in each selected unit in selection order. If a unit already has a
    /// GroupCarrier whose mother is go, the method returns, so units after it are not sent. For
    /// example, [Y, X] with X already attached sends only Y, while [X, Y] sends nothing.
    /// </summary>
    public virtual void JoinCruiser(GameObject go)
    {
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object selectedItem = enumerator.Current;
            GameObject unit = selectedItem as GameObject;
            if (unit == null)
            {
                unit = (GameObject)RuntimeServices.Coerce(selectedItem, typeof(GameObject));
            }
            // The component is looked up by name. A unit without one is sent to go directly by the
            // else branch.
            Component component = unit.GetComponent("GroupCarrier");
            UnityRuntimeServices.Update(enumerator, unit);
            if (component != null)
            {
                // mother is read dynamically and compared with go using the runtime's equality
                // operator.
                if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(component, "mother"), go))
                {
                    return;
                }
                go.SendMessage("JoinCruiser", unit.gameObject);
                UnityRuntimeServices.Update(enumerator, unit);
            }
            else
            {
                go.SendMessage("JoinCruiser", unit.gameObject);
                UnityRuntimeServices.Update(enumerator, unit);
            }
        }
    }
    /// <summary>
    /// For every selected unit, a DockShip component is added, and then SetCarrier with go is
    /// broadcast to the unit and its children.
    /// </summary>
    public virtual void DockShip(GameObject go)
    {
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object selectedItem = enumerator.Current;
            GameObject unit = selectedItem as GameObject;
            if (unit == null)
            {
                unit = (GameObject)RuntimeServices.Coerce(selectedItem, typeof(GameObject));
            }
            // Added before the broadcast so that the broadcast that follows can reach the new
            // component.
            unit.AddComponent("DockShip");
            UnityRuntimeServices.Update(enumerator, unit);
            unit.BroadcastMessage("SetCarrier", go);
            UnityRuntimeServices.Update(enumerator, unit);
        }
    }
    /// <summary>
    /// Passes the direction vector to every selected ship. Ships with no handler are ignored.
    /// </summary>
    public virtual void SideTopThrust(Vector3 Dir)
    {
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object selectedItem = enumerator.Current;
            GameObject ship = selectedItem as GameObject;
            if (ship == null)
            {
                ship = (GameObject)RuntimeServices.Coerce(selectedItem, typeof(GameObject));
            }
            ship.SendMessage("SideTopThrust", Dir, SendMessageOptions.DontRequireReceiver);
            UnityRuntimeServices.Update(enumerator, ship);
        }
    }
    /// <summary>
    /// For each selected ship, stops movement across its whole hierarchy, stops droning if it has a
    /// Drone component, and ends mining. After the loop, the formation on Group is told to stop
    /// once.
    /// </summary>
    public virtual void StopShip()
    {
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object selectedItem = enumerator.Current;
            GameObject ship = selectedItem as GameObject;
            if (ship == null)
            {
                ship = (GameObject)RuntimeServices.Coerce(selectedItem, typeof(GameObject));
            }
            ship.BroadcastMessage("StopMoving", SendMessageOptions.DontRequireReceiver);
            UnityRuntimeServices.Update(enumerator, ship);
            // The cast result is tested with Unity's object truthiness, so ships without a Drone
            // skip this message.
            if ((Drone)ship.GetComponent(typeof(Drone)))
            {
                ship.SendMessage("StopDroning", SendMessageOptions.DontRequireReceiver);
                UnityRuntimeServices.Update(enumerator, ship);
            }
            ship.SendMessage("StopBeingMiner", SendMessageOptions.DontRequireReceiver);
            UnityRuntimeServices.Update(enumerator, ship);
        }
        // Sent once after all selected ships, and only when a Group exists.
        if (Group)
        {
            Group.SendMessage("StopFormation", SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// BroadcastMessage with default options makes Unity log an error for any selected unit whose
    /// hierarchy has no HoldFire receiver.
    /// </summary>
    public virtual void HoldFire()
    {
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object selectedItem = enumerator.Current;
            GameObject go = selectedItem as GameObject;
            if (go == null)
            {
                go = (GameObject)RuntimeServices.Coerce(selectedItem, typeof(GameObject));
            }
            go.BroadcastMessage("HoldFire");
            UnityRuntimeServices.Update(enumerator, go);
        }
    }
    /// <summary>
    /// The string argument is passed unchanged to every selected unit and its children. A missing
    /// receiver is ignored.
    /// </summary>
    public virtual void LaunchDockedUnits(string go)
    {
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object selectedItem = enumerator.Current;
            GameObject unit = selectedItem as GameObject;
            if (unit == null)
            {
                unit = (GameObject)RuntimeServices.Coerce(selectedItem, typeof(GameObject));
            }
            unit.BroadcastMessage("LaunchDockedShip", go, SendMessageOptions.DontRequireReceiver);
            UnityRuntimeServices.Update(enumerator, unit);
        }
    }
    /// <summary>
    /// Like HoldFire, this broadcast requires a receiver somewhere in each unit's hierarchy.
    /// </summary>
    public virtual void ScanArea()
    {
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object selectedItem = enumerator.Current;
            GameObject go = selectedItem as GameObject;
            if (go == null)
            {
                go = (GameObject)RuntimeServices.Coerce(selectedItem, typeof(GameObject));
            }
            go.BroadcastMessage("ScanArea");
            UnityRuntimeServices.Update(enumerator, go);
        }
    }
    /// <summary>
    /// Only the selected ship object itself gets the message, not its children. Ships without a
    /// handler are ignored.
    /// </summary>
    public virtual void ReleaseHaul()
    {
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object selectedItem = enumerator.Current;
            GameObject ship = selectedItem as GameObject;
            if (ship == null)
            {
                ship = (GameObject)RuntimeServices.Coerce(selectedItem, typeof(GameObject));
            }
            ship.SendMessage("ReleaseObjectInTow", SendMessageOptions.DontRequireReceiver);
            UnityRuntimeServices.Update(enumerator, ship);
        }
    }
    /// <summary>
    /// The same target object is sent to every selected unit, so each one is asked to add it as
    /// cargo.
    /// </summary>
    public virtual void LineUpCargo(GameObject go)
    {
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(selectedPlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object selectedItem = enumerator.Current;
            GameObject unit = selectedItem as GameObject;
            if (unit == null)
            {
                unit = (GameObject)RuntimeServices.Coerce(selectedItem, typeof(GameObject));
            }
            unit.SendMessage("AddCargoToShip", go, SendMessageOptions.DontRequireReceiver);
            UnityRuntimeServices.Update(enumerator, unit);
        }
    }
}
