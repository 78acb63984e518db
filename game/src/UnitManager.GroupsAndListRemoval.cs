/*
 * Keeps UnitManager's unit bookkeeping in step: numbered control groups built from the player
 * selection, removal of a unit from the faction, relationship and selection lists, and a
 * DoNotLoadList of save IDs that decides which units are destroyed while loading. CreateSavedGroup
 * hands selectedPlayerUnitsList to a scene object named Group plus a number, and SelectGroup later
 * rebuilds the selection from that object over several frames, guarded by SelectingGroupBool.
 * Other components are reached by name through GameObject.Find, SendMessage and dynamic calls.
 * MarkAsNotToLoad or SetDoNotLoadList must fill DoNotLoadList before LoadShip or AmIDestroyed can
 * act on it.
 */
using System;
using System.Linq;
using Boo.Lang.Runtime;
using UnityEngine;

using System.Collections.Generic;

public partial class UnitManager : MonoBehaviour
{
    /// <summary>
    /// Points the Group field back at the scene object named "Group", replacing any numbered group
    /// SelectGroup stored there. It then detaches that object's children, so the units parented to
    /// it stay in the scene but no longer move with it.
    /// </summary>
    public virtual void ClearGroup(string who)
    {
        Group = GameObject.Find("Group");
        Group.transform.DetachChildren();
    }

    /// <summary>
    /// Only the argument "player" has an effect: it moves whichever object Group currently refers
    /// to onto the position GetSelectedUnitsPosition returns. Any other value changes nothing.
    /// </summary>
    public virtual void CreateGroup(string who)
    {
        if(who == "player")Group.transform.position = GetSelectedUnitsPosition(who);
    }

    /// <summary>
    /// Saved groups live in scene objects named "Group" plus the number, e.g. 3 gives "Group3". A
    /// missing one is created with a Group component added by name. Its Create handler then
    /// receives selectedPlayerUnitsList, so the current player selection is what gets saved.
    /// </summary>
    public virtual void CreateSavedGroup(int number)
    {
        var gp = GameObject.Find("Group" + number);

        if (!gp)
        {
            gp = new GameObject("Group" + number);
            gp.AddComponent("Group");
        }
        gp.SendMessage("Create", selectedPlayerUnitsList);
    }

    /// <summary>
    /// Replaces the current player selection with the members of saved group number, one member per
    /// frame. SelectingGroupBool acts as a lock: a call made while another is still running returns
    /// at once, and both paths that took the lock clear it when they finish.
    /// </summary>
    public virtual System.Collections.IEnumerator SelectGroup(int number)
    {
        if (SelectingGroupBool)
            yield break;
        SelectingGroupBool = true;
        // Clearing the selection and the plain "Group" object first means an empty saved group
        // ends with nothing selected, not with the old selection.
        ClearselectedPlayerUnitsList();
        ClearGroup("player");
        
        // From here on Group points at the numbered object, so a later CreateGroup moves that
        // object instead of "Group".
        Group = GameObject.Find("Group" + number);

        // An empty saved group stops here after releasing the lock, leaving GroupList and the
        // displayer's GroupSelected as they were.
        if (((dynamic)Group.GetComponent("Group")).GroupList.length == 0)
        {
            SelectingGroupBool = false;
            yield break;
        }
        dynamic GroupScript = Group.GetComponent("Group");

        ((UnitDisplayer)(GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer)))).GroupSelected = number;
        // GroupList is rebuilt from scratch with Push below, so it ends up holding only the live
        // player members of this group.
        GroupList.Clear();
        // Runs backwards so that RemoveAt does not shift entries not yet visited. Members that
        // still exist but are no longer tagged "Player" are pruned from the saved group itself.
        // Destroyed entries fail the first test and stay in the list, and the next loop skips
        // them.
        for (int i = GroupScript.GroupList.length - 1; i >= 0; i--)
        {
            if ((GameObject)GroupScript.GroupList[i] && GroupScript.GroupList[i].tag != "Player")
            {
                print(GroupScript.GroupList[i].name + " removed from group");
                GroupScript.GroupList.RemoveAt(i);
            }
        }

        // Each live player member is added to the selection, pushed onto GroupList and told
        // IsSelected, which it may ignore. The yield runs after every entry, destroyed ones
        // included, so a saved list of 6 entries takes 6 frames and holds the lock the whole time.
        foreach (GameObject go in GroupScript.GroupList)
        {
            if (go && go.tag == "Player")
            {
                AddSelectedPlayerUnit(go);
                GroupList.Push(go);
                go.SendMessage("IsSelected", SendMessageOptions.DontRequireReceiver);
            }
            yield return null;
        }
        SelectingGroupBool = false;
        // This send has no DontRequireReceiver, so Unity logs an error if nothing on the group
        // object handles IsSelected.
        Group.SendMessage("IsSelected");
    }

    /// <summary>
    /// Counts live entries of PlayerUnitsList whose ShipStats.ShipType converts to an integer above
    /// 2: 3 counts, 0 to 2 do not. Every live entry needs a ShipStats component, or the dereference
    /// of the cast result throws. Destroyed entries are not counted.
    /// </summary>
    public virtual int GetPlayerShipsnumber()
    {
        int playerships = 0;

        foreach (GameObject go in PlayerUnitsList)
        {
            if (!go)
            {
                ClearUnitFromListALL(go);
                continue;
            }

            if (go && (int)((ShipStats)go.GetComponent(typeof(ShipStats))).ShipType > 2)
            {
                playerships++;
            }
        }

        return playerships;
    }

    /// <summary>
    /// Reads selectedUnitsList, which is a separate list from the selectedPlayerUnitsList counted
    /// below and filled by SelectGroup.
    /// </summary>
    public virtual int GetSelectedUnitsCount()
    {
        return selectedUnitsList.length;
    }
    public virtual int GetSelectedPlayerUnitsCount()
    {
        return selectedPlayerUnitsList.length;
    }

    /// <summary>
    /// Removes go from every list this class keeps, whatever its tag, while ClearUnitFromList picks
    /// a faction list by tag. A null or already destroyed object returns at once, which is why
    /// go.transform can be passed to the formations below.
    /// </summary>
    public virtual void ClearUnitFromListALL(GameObject go)
    {
        if (!go)
        {
            return;
        }

        // If the GUI's ShipGUI2 currently shows this ship, it is told to select nothing so the
        // panel drops the removed unit. Each test short-circuits, so a missing Gui object or
        // component skips this step.
        if (GameObject.Find("Gui") && ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))) && ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ShipSelected &&
            ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ShipSelected.gameObject == go)
        {
            ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).SelectedShip(null);
        }

        int i = 0;
        i = 0;
        while (i < PlayerUnitsList.length)
        {
            if (PlayerUnitsList[i] == go)
            {
                PlayerUnitsList.RemoveAt(i);
            }
            i++;
        }

        i = 0;
        // Dropping the unit from the player selection keeps GetSelectedPlayerUnitsCount and group
        // saving from counting it.
        while (i < selectedPlayerUnitsList.length)
        {

            if (selectedPlayerUnitsList[i] == go)
            {

                selectedPlayerUnitsList.RemoveAt(i);
            }

            i++;
        }

        // Each child of the FleetFormations object that has a DragFormation is asked to drop this
        // ship's transform. Children without the component are skipped.
        if (GameObject.Find("FleetFormations"))
        {
            foreach (Transform t in GameObject.Find("FleetFormations").transform)
            {
                if (((DragFormation)t.GetComponent(typeof(DragFormation))))
                {
                    ((DragFormation)t.GetComponent(typeof(DragFormation))).RemoveShip(go.transform);
                }
            }
        }

        i = 0;
        // The faction lists from here on are walked without a null check, so each must exist
        // whenever this runs. The relationship lists further down are checked for null.
        while (i < PirateUnitsList.length)
        {
            if (PirateUnitsList[i] == go)
            {
                PirateUnitsList.RemoveAt(i);
            }
            i++;
        }

        i = 0;
        while (i < TerranAllianceUnitsList.length)
        {
            if (TerranAllianceUnitsList[i] == go)
            {
                TerranAllianceUnitsList.RemoveAt(i);
            }
            i++;
        }
        i = 0;
        while (i < MarsNationUnitsList.length)
        {
            if (MarsNationUnitsList[i] == go)
            {
                MarsNationUnitsList.RemoveAt(i);
            }
            i++;
        }
        i = 0;
        while (i < DiiUnitsList.length)
        {
            if (DiiUnitsList[i] == go)
            {
                DiiUnitsList.RemoveAt(i);
            }
            i++;
        }


        i = 0;
        while (i < TartarusUnitsList.length)
        {
            if (TartarusUnitsList[i] == go)
            {
                TartarusUnitsList.RemoveAt(i);
            }
            i++;
        }
        i = 0;
        while (i < MonsterUnitsList.length)
        {
            if (MonsterUnitsList[i] == go)
            {
                MonsterUnitsList.RemoveAt(i);
            }
            i++;
        }
        i = 0;
        while (i < HydraUnitsList.length)
        {
            if (HydraUnitsList[i] == go)
            {
                HydraUnitsList.RemoveAt(i);
            }
            i++;
        }
        i = 0;
        while (i < RogueHydraUnitsList.length)
        {
            if (RogueHydraUnitsList[i] == go)
            {
                RogueHydraUnitsList.RemoveAt(i);
            }
            i++;
        }
        i = 0;
        while (i < CivilianUnitsList.length)
        {
            if (CivilianUnitsList[i] == go)
            {
                CivilianUnitsList.RemoveAt(i);
            }
            i++;
        }
        i = 0;
        while (i < IndependentUnitsList.length)
        {
            if (IndependentUnitsList[i] == go)
            {
                IndependentUnitsList.RemoveAt(i);
            }
            i++;
        }

        i = 0;
        while (i < allUnitsList.length)
        {
            if (allUnitsList[i] == go)
            {
                allUnitsList.RemoveAt(i);
            }
            i++;
        }

        // PlayerHostileUnitsList, FriendlyUnitsList and NeutralUnitsList are checked for null, so
        // an absent list is skipped instead of throwing.
        if (PlayerHostileUnitsList != null)
        {
            i = 0;
            while (i < PlayerHostileUnitsList.length)
            {
                if (PlayerHostileUnitsList[i] == go)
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
                if (FriendlyUnitsList[i] == go)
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
                if (NeutralUnitsList[i] == go)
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
                if (PlayerUnitsList[i] == go)
                {
                    PlayerUnitsList.RemoveAt(i);
                }
                i++;
            }
        }

    }

    /// <summary>
    /// Uses the object's current tag to choose the faction list. Reading tag needs a live object,
    /// because it happens before the two-argument overload's null check.
    /// </summary>
    public virtual void ClearUnitFromList(GameObject go)
    {
        ClearUnitFromList(go, go.tag);
    }


    /// <summary>
    /// Removes go only from the faction list named by tag, and also from allUnitsList and the
    /// relationship lists, which are cleared for any tag. The tag argument, not go.tag, decides the
    /// branch, and an unrecognised tag touches no faction list. The GUI's selected ship is not
    /// reset here.
    /// </summary>
    public virtual void ClearUnitFromList(GameObject go, string tag)
    {
        if (!go)
        {
            return;
        }

        int i = 0;

        // Player units also leave the selection and every fleet formation, the same cleanup
        // ClearUnitFromListALL applies to any object.
        if (tag == "Player")
        {
            i = 0;
            while (i < PlayerUnitsList.length)
            {
                if (PlayerUnitsList[i] == go)
                {
                    PlayerUnitsList.RemoveAt(i);
                }
                i++;
            }

            i = 0;
            while (i < selectedPlayerUnitsList.length)
            {
                if (selectedPlayerUnitsList[i] == go)
                {
                    selectedPlayerUnitsList.RemoveAt(i);
                }
                i++;
            }

            if (GameObject.Find("FleetFormations"))
            {

                foreach (Transform t in GameObject.Find("FleetFormations").transform)
                {
                    if (((DragFormation)t.GetComponent(typeof(DragFormation))))
                    {
                        ((DragFormation)t.GetComponent(typeof(DragFormation))).RemoveShip(go.transform);
                    }
                }

            }

        }

        // Tags are matched exactly, e.g. "Pirates" but not "Pirate". The branches are separate
        // ifs, but no tag can match more than one of them.
        if (tag == "Pirates")
        {
            i = 0;
            while (i < PirateUnitsList.length)
            {
                if (PirateUnitsList[i] == go)
                {
                    PirateUnitsList.RemoveAt(i);
                }
                i++;
            }
        }


        if (tag == "Terran Alliance")
        {
            i = 0;
            while (i < TerranAllianceUnitsList.length)
            {
                if (TerranAllianceUnitsList[i] == go)
                {
                    TerranAllianceUnitsList.RemoveAt(i);
                }
                i++;
            }
        }
        if (tag == "Mars Nation")
        {
            i = 0;
            while (i < MarsNationUnitsList.length)
            {
                if (MarsNationUnitsList[i] == go)
                {
                    MarsNationUnitsList.RemoveAt(i);
                }
                i++;
            }
        }
        if (tag == "Dii")
        {
            i = 0;
            while (i < DiiUnitsList.length)
            {
                if (DiiUnitsList[i] == go)
                {
                    DiiUnitsList.RemoveAt(i);
                }
                i++;
            }
        }


        if (tag == "Tartarus")
        {
            i = 0;
            while (i < TartarusUnitsList.length)
            {
                if (TartarusUnitsList[i] == go)
                {
                    TartarusUnitsList.RemoveAt(i);
                }
                i++;
            }
        }
        if (tag == "Monster")
        {
            i = 0;
            while (i < MonsterUnitsList.length)
            {
                if (MonsterUnitsList[i] == go)
                {
                    MonsterUnitsList.RemoveAt(i);
                }
                i++;
            }
        }
        if (tag == "Hydra")
        {
            i = 0;
            while (i < HydraUnitsList.length)
            {
                if (HydraUnitsList[i] == go)
                {
                    HydraUnitsList.RemoveAt(i);
                }
                i++;
            }
        }
        if (tag == "RogueHydra")
        {
            i = 0;
            while (i < RogueHydraUnitsList.length)
            {
                if (RogueHydraUnitsList[i] == go)
                {
                    RogueHydraUnitsList.RemoveAt(i);
                }
                i++;
            }
        }
        if (tag == "Civilian")
        {
            i = 0;
            while (i < CivilianUnitsList.length)
            {
                if (CivilianUnitsList[i] == go)
                {
                    CivilianUnitsList.RemoveAt(i);
                }
                i++;
            }
        }
        if (tag == "Independent")
        {
            i = 0;
            while (i < IndependentUnitsList.length)
            {
                if (IndependentUnitsList[i] == go)
                {
                    IndependentUnitsList.RemoveAt(i);
                }
                i++;
            }
        }


        // These shared lists are cleared whatever the tag, so a unit is taken out of allUnitsList
        // even when no faction branch ran.
        i = 0;
        while (i < allUnitsList.length)
        {
            if (allUnitsList[i] == go)
            {
                allUnitsList.RemoveAt(i);
            }
            i++;
        }

        if (PlayerHostileUnitsList != null)
        {
            i = 0;
            while (i < PlayerHostileUnitsList.length)
            {
                if (PlayerHostileUnitsList[i] == go)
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
                if (FriendlyUnitsList[i] == go)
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
                if (NeutralUnitsList[i] == go)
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
                if (PlayerUnitsList[i] == go)
                {
                    PlayerUnitsList.RemoveAt(i);
                }
                i++;
            }
        }


    }

    /// <summary>
    /// Records a unit's SaveGID so it is skipped on a later load. Objects without SaveGameID are
    /// ignored. IDs from 20000 through 24999 are never recorded: 20500 only prints a message, while
    /// 19999 or 25000 is added to DoNotLoadList.
    /// </summary>
    public virtual void MarkAsNotToLoad(Transform trans)
    {
        if (!(SaveGameID)trans.GetComponent(typeof(SaveGameID)))
            return;
        int deadUID = ((SaveGameID)trans.GetComponent(typeof(SaveGameID))).SaveGID;
        if (deadUID >= 20000 && deadUID < 25000)
        {
            print("Player SaveGID do not add to list!");
        }
        else
        {
            print("DO NOT LOAD " + ((SaveGameID)trans.GetComponent(typeof(SaveGameID))).SaveGID);
            DoNotLoadList.Add(((SaveGameID)trans.GetComponent(typeof(SaveGameID))).SaveGID);
        }
    }

    /// <summary>
    /// Stores the given array object itself, so later MarkAsNotToLoad calls append to the caller's
    /// array too.
    /// </summary>
    public virtual void SetDoNotLoadList(UnityScript.Lang.Array arr)
    {
        DoNotLoadList = arr;
    }

   /// <summary>
   /// Destroys go when its SaveGID is in DoNotLoadList. The entries are unboxed to int through
   /// Boo's RuntimeServices because the array holds objects. An ID of 0 never matches. go must
   /// carry a SaveGameID, or reading SaveGID from the null cast result throws. Unity performs the
   /// destruction later in the frame.
   /// </summary>
   public virtual void AmIDestroyed(GameObject go)
    {
        int iUID = ((SaveGameID)go.GetComponent(typeof(SaveGameID))).SaveGID;
        int id;

        foreach(object item in DoNotLoadList)
        {
            id = RuntimeServices.UnboxInt32(item);
            if (iUID != 0 && iUID == id)
            {
                print(go.name + " marked as destroyed");
                Destroy(go);
                break;
            }
        }

    }

    /// <summary>
    /// Walks backwards so RemoveAt leaves unvisited indices intact. Entries whose gameObject reads
    /// as missing through the dynamic call are dropped, such as units destroyed after they were
    /// selected.
    /// </summary>
    public virtual void UpdateSelectedList()
    {
        for (int i = selectedPlayerUnitsList.length - 1; i >= 0; i--)
            if (!((dynamic)selectedPlayerUnitsList[i]).gameObject)
                selectedPlayerUnitsList.RemoveAt(i);
    }

    /// <summary>
    /// Adds go to PlayerUnitsList only; allUnitsList and the selection are not changed here.
    /// </summary>
    public virtual void AddPlayerUnit(GameObject go)
    {

        print("Adding Player Unit");
        PlayerUnitsList.Add(go);


    }

    /// <summary>
    /// Returns true when go may stay in the loaded scene. It destroys go and returns false when
    /// go's SaveGID is in DoNotLoadList, or when another live object in allUnitsList has the same
    /// SaveGID. For example, with two objects both at SaveGID 305, the one passed in is destroyed
    /// and the one already listed is kept.
    /// </summary>
    public virtual bool LoadShip(GameObject go) 
    {
        // Here, unlike AmIDestroyed, an ID of 0 can match, and objects without SaveGameID pass
        // this check untouched.
        foreach (object item in DoNotLoadList)
        {
            int id = RuntimeServices.UnboxInt32(item);
            if (go.GetComponent(typeof(SaveGameID)) && ((SaveGameID)go.GetComponent(typeof(SaveGameID))).SaveGID == id)
            {
                print(go.name + " marked as destroyed");
                Destroy(go);
                return false;
            }
        }

        GameObject c;
        foreach (object item in allUnitsList)
        {
            c = (GameObject)item;
            // Only c is checked for a SaveGameID, so go needs one at this point. The c != go test
            // lets go be in allUnitsList itself without counting as its own duplicate.
            if (c && go && c.GetComponent(typeof(SaveGameID)) && c != go && ((SaveGameID)go.GetComponent(typeof(SaveGameID))).SaveGID == ((SaveGameID)c.GetComponent(typeof(SaveGameID))).SaveGID)
            {
                print(go.name + ": Duplication!");
                Destroy(go);
                return false;
            }
        }

        return true;
    }

}
