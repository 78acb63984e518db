/*
 * Keeps a scene-wide registry of game objects in UnityScript Arrays: one list of all units, a unit
 * list for each faction, and for each faction three tag arrays, hostile, friendly and neutral unit
 * lists and a missile list. Start prepares the registry for each scene. It clears the sight
 * working lists, wipes the whole registry in the two menu scenes, and in every other scene except
 * "Solar System" starts background coroutines and a CheckArrays pass repeated every five seconds.
 * The combat queries only compare hostile-list lengths. Resets replace each Array with a new one,
 * so code still holding a reference to an old Array keeps seeing the old contents.
 */
using UnityEngine;
using System.Collections;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public partial class UnitManager : MonoBehaviour
{
    [System.NonSerialized]
    private static UnitManager instance;
    /// <summary>
    /// Entries are treated as GameObjects: CheckArrays casts each one with "as GameObject" and
    /// drops any that come out null.
    /// </summary>
    public Array allUnitsList = new Array();
    public Array PlayerUnitsList = new Array();
    public Array PirateUnitsList = new Array();
    public Array TerranAllianceUnitsList = new Array();
    public Array HydraUnitsList = new Array();
    public Array RogueHydraUnitsList = new Array();
    public Array CivilianUnitsList = new Array();
    public Array IndependentUnitsList = new Array();
    public Array MarsNationUnitsList = new Array();
    public Array DiiUnitsList = new Array();
    public Array TartarusUnitsList = new Array();
    public Array MonsterUnitsList = new Array();
    public Array AllMissiles = new Array();
    public Array UnknownMine = new Array();
    public Array RadarHackedUnitList = new Array();
    public Array HackedTemp = new Array();
    /// <summary>
    /// Each faction block from here down has the same layout: three ten-slot tag arrays, then
    /// hostile, friendly and neutral unit lists and a missile list. The shown code reads only the
    /// hostile lists' lengths and otherwise just resets the lists.
    /// </summary>
    public string[] PlayerHostileTags = new string[10];
    public string[] PlayerFriendlyTags = new string[10];
    public string[] PlayerNeutralTags = new string[10];
    public Array PlayerHostileUnitsList = new Array();
    public Array FriendlyUnitsList = new Array();
    public Array NeutralUnitsList = new Array();
    public Array PlayerMissileList = new Array();
    public string[] PirateHostileTags = new string[10];
    public string[] PirateFriendlyTags = new string[10];
    public string[] PirateNeutralTags = new string[10];
    public Array PirateHostileUnitsList = new Array();
    public Array PirateFriendlyUnitsList = new Array();
    public Array PirateNeutralUnitsList = new Array();
    public Array PirateMissileList = new Array();
    public string[] TerranAllianceHostileTags = new string[10];
    public string[] TerranAllianceFriendlyTags = new string[10];
    public string[] TerranAllianceNeutralTags = new string[10];
    public Array TerranAllianceHostileUnitsList = new Array();
    public Array TerranAllianceFriendlyUnitsList = new Array();
    public Array TerranAllianceNeutralUnitsList = new Array();
    public Array TerranAllianceMissileList = new Array();
    public string[] HydraHostileTags = new string[10];
    public string[] HydraFriendlyTags = new string[10];
    public string[] HydraNeutralTags = new string[10];
    public Array HydraHostileUnitsList = new Array();
    public Array HydraFriendlyUnitsList = new Array();
    public Array HydraNeutralUnitsList = new Array();
    public Array HydraMissileList = new Array();
    public string[] RogueHydraHostileTags = new string[10];
    public string[] RogueHydraFriendlyTags = new string[10];
    public string[] RogueHydraNeutralTags = new string[10];
    public Array RogueHydraHostileUnitsList = new Array();
    public Array RogueHydraFriendlyUnitsList = new Array();
    public Array RogueHydraNeutralUnitsList = new Array();
    public Array RogueHydraMissileList = new Array();
    public string[] CivilianHostileTags = new string[10];
    public string[] CivilianFriendlyTags = new string[10];
    public string[] CivilianNeutralTags = new string[10];
    public Array CivilianHostileUnitsList = new Array();
    public Array CivilianFriendlyUnitsList = new Array();
    public Array CivilianNeutralUnitsList = new Array();
    public Array CivilianMissileList = new Array();
    public string[] IndependentHostileTags = new string[10];
    public string[] IndependentFriendlyTags = new string[10];
    public string[] IndependentNeutralTags = new string[10];
    public Array IndependentHostileUnitsList = new Array();
    public Array IndependentFriendlyUnitsList = new Array();
    public Array IndependentNeutralUnitsList = new Array();
    public Array IndependentMissileList = new Array();
    public string[] MarsNationHostileTags = new string[10];
    public string[] MarsNationFriendlyTags = new string[10];
    public string[] MarsNationNeutralTags = new string[10];
    public Array MarsNationHostileUnitsList = new Array();
    public Array MarsNationFriendlyUnitsList = new Array();
    public Array MarsNationNeutralUnitsList = new Array();
    public Array MarsNationMissileList = new Array();
    public string[] DiiHostileTags = new string[10];
    public string[] DiiFriendlyTags = new string[10];
    public string[] DiiNeutralTags = new string[10];
    public Array DiiHostileUnitsList = new Array();
    public Array DiiFriendlyUnitsList = new Array();
    public Array DiiNeutralUnitsList = new Array();
    public Array DiiMissileList = new Array();
    public string[] MonsterHostileTags = new string[10];
    public string[] MonsterFriendlyTags = new string[10];
    public string[] MonsterNeutralTags = new string[10];
    public Array MonsterHostileUnitsList = new Array();
    public Array MonsterFriendlyUnitsList = new Array();
    public Array MonsterNeutralUnitsList = new Array();
    public Array MonsterMissileList = new Array();
    public string[] TartarusHostileTags = new string[10];
    public string[] TartarusFriendlyTags = new string[10];
    public string[] TartarusNeutralTags = new string[10];
    public Array TartarusHostileUnitsList = new Array();
    public Array TartarusFriendlyUnitsList = new Array();
    public Array TartarusNeutralUnitsList = new Array();
    public Array TartarusMissileList = new Array();
    /// <summary>
    /// Looked up in Start from the object tagged "GUI". If no such object exists, the field keeps
    /// its previous value.
    /// </summary>
    public SwitchCamera SwitchC;
    public Array POIArray = new Array();
    public bool PlayerWithinProtectiveArea = false;
    public bool DisplayDevCode = false;
    public Array LightningTargets = new Array();
    public bool CheckLightningTargets = true;
    /// <summary>
    /// Start checks PirateTempTimeLeft: when it is above zero, Start marks the pirate coroutine as
    /// pending and launches it, unless the scene makes Start return early.
    /// </summary>
    public int PirateTempNoHostility = 10;
    public bool PirateTempAcive = false;
    public int PirateTempTimeLeft = 0;
    /// <summary>
    /// Working lists. ClearSightArrays renews ShipListfromList and the two neutral and two friendly
    /// lists, but not UnitListInUse, HostileUnitListInUse or TaginUse.
    /// </summary>
    protected string TaginUse = " ";
    protected Array ShipListfromList = new Array();
    protected Array UnitListInUse = new Array();
    protected Array HostileUnitListInUse = new Array();
    protected Array NeutralUnitListInUse2 = new Array();
    protected Array NeutralShipListfromList = new Array();
    protected Array FriendlyUnitListInUse2 = new Array();
    protected Array FriendlyShipListfromList = new Array();
    public Array ShipSeenByPlayerList = new Array();
    public bool ShipSeenFinished = false;
    public bool CleanUpIndiesAndCivies = true;
    public Array selectedPlayerUnitsList = new Array();
    public Array selectedEnemyUnitsList = new Array();
    public Array selectedUnitsList = new Array();
    public Array GroupList = new Array();
    public GameObject Group;
    public Array FriendlyShipsSeen = new Array();
    public Array EnemyShipsSeen = new Array();
    public Array ListofShips = new Array();
    public Array Llist = new Array();
    public Array ConListL = new Array();
    public Array ShipsSeenList = new Array();
    public GameObject[] SeenShipsByAll;
    public bool SelectingGroupBool;
    public Array DoNotLoadList = new Array();
    public bool ShowPrintShipsAdded = false;
    /// <summary>
    /// Safe to call more than once: OnLevelWasLoaded and ResetAndReLoadGame both call it again.
    /// StopAllCoroutines ends coroutines this behaviour started earlier, so ShipInSightDoer and
    /// GatherAllLightningTargets are not left running twice.
    /// </summary>
    public virtual void Start (){
        // The flag is recomputed from the remaining time on every call. For example,
        // PirateTempTimeLeft = 12 sets it true, and 0 leaves it false.
        PirateTempAcive = false;
        if (PirateTempTimeLeft > 0){
            PirateTempAcive = true;
        }
        StopAllCoroutines();
        ClearSightArrays();
        string loadedLevelName = Application.loadedLevelName;
        // Only the two menu scenes wipe the registry. Every other scene keeps the unit lists it
        // already holds.
        if (loadedLevelName == "StartMenu" || loadedLevelName == "FirstStartMenu"){
            ClearArrays();
        }
        // Menus and "Solar System" stop here, before any coroutine or repeating call is set up. In
        // those scenes a true PirateTempAcive stays true after Start returns.
        if (loadedLevelName == "Solar System" |
            loadedLevelName == "StartMenu" ||
            loadedLevelName == "FirstStartMenu"){
            return;
        }
        if (GameObject.FindGameObjectWithTag("GUI")){
            SwitchC = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
        }
        StartCoroutine(ShipInSightDoer());
        // Both repeating calls fire at once (delay 0). printDevCode then repeats every 3 seconds
        // and CheckArrays every 5.
        InvokeRepeating("printDevCode", 0, 3);
        Group = GameObject.Find("Group");
        InvokeRepeating("CheckArrays", 0, 5);
        StartCoroutine(GatherAllLightningTargets());
        // The flag is cleared before the coroutine is launched. After Start runs to this point, it
        // reads false whichever branch was taken.
        if (PirateTempAcive){
            PirateTempAcive = false;
            StartCoroutine(StartTempHostilityChangeToPirates());
        }
    }

    /// <summary>
    /// Unity passes the index of the scene just loaded. Only index 2 triggers a rerun of Start;
    /// other scenes leave the registry and running coroutines as they are.
    /// </summary>
    public virtual void OnLevelWasLoaded (int level){
        if (level == 2) {
            Start();
        }
    }

    /// <summary>
    /// True only when at least one unit is in the player's hostile list and
    /// PlayerWithinProtectiveArea is false. One hostile inside a protective area gives false.
    /// </summary>
    public virtual bool CombatInProgress (){
        return PlayerHostileUnitsList.length > 0 &&
            !PlayerWithinProtectiveArea;
    }

    /// <summary>
    /// Same test as CombatInProgress, but it ignores the protective-area flag.
    /// </summary>
    public virtual bool CombatInProgressAnyWhere (){
        return PlayerHostileUnitsList.length > 0;
    }

    /// <summary>
    /// The player counts as in combat with a single hostile. Each of the ten other factions needs
    /// seven or more hostiles: a Hydra hostile count of 6 alone gives false, and 7 gives true.
    /// </summary>
    public virtual bool CombatInProgressAnyWhereForTime (){
        return PlayerHostileUnitsList.length > 0 ||
            TerranAllianceHostileUnitsList.length > 6 ||
            HydraHostileUnitsList.length > 6 ||
            RogueHydraHostileUnitsList.length > 6 ||
            CivilianHostileUnitsList.length > 6 ||
            IndependentHostileUnitsList.length > 6 ||
            MarsNationHostileUnitsList.length > 6 ||
            MonsterHostileUnitsList.length > 6 ||
            PirateHostileUnitsList.length > 6 ||
            TartarusHostileUnitsList.length > 6 ||
            DiiHostileUnitsList.length > 6;
    }

    /// <summary>
    /// Allocates new Arrays rather than emptying the old ones, and touches only the sight-related
    /// working lists and ShipSeenByPlayerList.
    /// </summary>
    public virtual void ClearSightArrays (){
        FriendlyUnitListInUse2 = new Array();
        FriendlyShipListfromList = new Array();
        ShipSeenByPlayerList = new Array();
        ShipListfromList = new Array();
        NeutralUnitListInUse2 = new Array();
        NeutralShipListfromList = new Array();
    }

    /// <summary>
    /// Resets the unit, relationship and missile lists, POIArray and DoNotLoadList. The tag arrays,
    /// selection lists, GroupList, LightningTargets and the seen-ship lists keep their contents.
    /// </summary>
    public virtual void ClearArrays (){
        AllMissiles = new Array();
        UnknownMine = new Array();
        allUnitsList = new Array();
        PlayerUnitsList = new Array();
        PirateUnitsList = new Array();
        TerranAllianceUnitsList = new Array();
        HydraUnitsList = new Array();
        RogueHydraUnitsList = new Array();
        CivilianUnitsList = new Array();
        DiiUnitsList = new Array();
        TartarusUnitsList = new Array();
        MonsterUnitsList = new Array();
        IndependentUnitsList = new Array();
        MarsNationUnitsList = new Array();
        RadarHackedUnitList = new Array();
        HackedTemp = new Array();
        PlayerHostileUnitsList = new Array();
        FriendlyUnitsList = new Array();
        NeutralUnitsList = new Array();
        PlayerMissileList = new Array();
        PirateHostileUnitsList = new Array();
        PirateFriendlyUnitsList = new Array();
        PirateNeutralUnitsList = new Array();
        PirateMissileList = new Array();
        TerranAllianceHostileUnitsList = new Array();
        TerranAllianceFriendlyUnitsList = new Array();
        TerranAllianceNeutralUnitsList = new Array();
        TerranAllianceMissileList = new Array();
        HydraHostileUnitsList = new Array();
        HydraFriendlyUnitsList = new Array();
        HydraNeutralUnitsList = new Array();
        HydraMissileList = new Array();
        RogueHydraHostileUnitsList = new Array();
        RogueHydraFriendlyUnitsList = new Array();
        RogueHydraNeutralUnitsList = new Array();
        RogueHydraMissileList = new Array();
        CivilianHostileUnitsList = new Array();
        CivilianFriendlyUnitsList = new Array();
        CivilianNeutralUnitsList = new Array();
        CivilianMissileList = new Array();
        IndependentHostileUnitsList = new Array();
        IndependentFriendlyUnitsList = new Array();
        IndependentNeutralUnitsList = new Array();
        IndependentMissileList = new Array();
        MarsNationHostileUnitsList = new Array();
        MarsNationFriendlyUnitsList = new Array();
        MarsNationNeutralUnitsList = new Array();
        MarsNationMissileList = new Array();
        DiiHostileUnitsList = new Array();
        DiiFriendlyUnitsList = new Array();
        DiiNeutralUnitsList = new Array();
        DiiMissileList = new Array();
        TartarusHostileUnitsList = new Array();
        TartarusFriendlyUnitsList = new Array();
        TartarusNeutralUnitsList = new Array();
        TartarusMissileList = new Array();
        MonsterHostileUnitsList = new Array();
        MonsterFriendlyUnitsList = new Array();
        MonsterNeutralUnitsList = new Array();
        MonsterMissileList = new Array();
        POIArray = new Array();
        DoNotLoadList = new Array();
    }

    /// <summary>
    /// Empties the unit registry and runs Start again, so a loaded game begins from clean lists.
    /// </summary>
    public virtual void ResetAndReLoadGame (){
        // ClearArrays runs first, so Start sees empty lists. In a menu scene Start then clears
        // them a second time.
        ClearArrays();
        Start();
    }

    /// <summary>
    /// Skips the add when an entry for the same GameObject is already present. Unity's object truth
    /// test makes destroyed or null entries never match. A null or destroyed Yarr therefore never
    /// finds a duplicate and is still appended.
    /// </summary>
    public virtual void AddToPOIArray (PlaceOfInterest Yarr){
        foreach (PlaceOfInterest i in POIArray) {
            if (i && Yarr && i.gameObject == Yarr.gameObject) {
                return;
            }
        }
        POIArray.Add(Yarr);
    }

    /// <summary>
    /// Prunes stale entries from the unit lists, yielding after most lists so the work is spread
    /// over several frames. The relationship, missile and POI lists are not pruned here.
    /// </summary>
    public virtual IEnumerator CheckArrays (){
        GameObject unit = null;
        print("Checking Arrays");
        // Removes units from the player list that still exist but no longer carry the "Player"
        // tag. Destroyed units fail the null test here and are removed by the pass below instead.
        for (int i = PlayerUnitsList.length - 1; i >= 0; i--) {
            unit = PlayerUnitsList[i] as GameObject;
            if (unit != null && unit.tag != "Player"){
                PlayerUnitsList.RemoveAt(i);
            }
        }
        // Every loop runs from the end toward index 0, so RemoveAt shifts only elements that have
        // already been checked. For example, with [A, destroyed, B], i = 2 keeps B, i = 1 removes
        // the dead entry, and i = 0 keeps A.
        for (int i = allUnitsList.length - 1; i >= 0; i--) {
            unit = allUnitsList[i] as GameObject;
            // Unity's overloaded equality treats a destroyed GameObject as null. An entry that is
            // not a GameObject at all also turns into null through "as" and gets removed.
            if (unit == null){
                allUnitsList.RemoveAt(i);
            }
        }
        for (int i = PlayerUnitsList.length - 1; i >= 0; i--) {
            unit = PlayerUnitsList[i] as GameObject;
            if (unit == null){
                PlayerUnitsList.RemoveAt(i);
            }
        }
        // Each yield defers the next list to the following frame. A whole pass takes a dozen
        // frames, and lists may change between steps.
        yield return null;
        for (int i = PirateUnitsList.length - 1; i >= 0; i--) {
            unit = PirateUnitsList[i] as GameObject;
            if (unit == null){
                PirateUnitsList.RemoveAt(i);
            }
        }
        yield return null;
        for (int i = TerranAllianceUnitsList.length - 1; i >= 0; i--) {
            unit = TerranAllianceUnitsList[i] as GameObject;
            if (unit == null){
                TerranAllianceUnitsList.RemoveAt(i);
            }
        }
        yield return null;
        for (int i = HydraUnitsList.length - 1; i >= 0; i--) {
            unit = HydraUnitsList[i] as GameObject;
            if (unit == null){
                HydraUnitsList.RemoveAt(i);
            }
        }
        yield return null;
        for (int i = RogueHydraUnitsList.length - 1; i >= 0; i--) {
            unit = RogueHydraUnitsList[i] as GameObject;
            if (unit == null){
                RogueHydraUnitsList.RemoveAt(i);
            }
        }
        yield return null;
        for (int i = CivilianUnitsList.length - 1; i >= 0; i--) {
            unit = CivilianUnitsList[i] as GameObject;
            if (unit == null){
                CivilianUnitsList.RemoveAt(i);
            }
        }
        yield return null;
        for (int i = IndependentUnitsList.length - 1; i >= 0; i--) {
            unit = IndependentUnitsList[i] as GameObject;
            if (unit == null){
                IndependentUnitsList.RemoveAt(i);
            }
        }
        yield return null;
        for (int i = MarsNationUnitsList.length - 1; i >= 0; i--) {
            unit = MarsNationUnitsList[i] as GameObject;
            if (unit == null){
                MarsNationUnitsList.RemoveAt(i);
            }
        }
        yield return null;
        for (int i = DiiUnitsList.length - 1; i >= 0; i--) {
            unit = DiiUnitsList[i] as GameObject;
            if (unit == null){
                DiiUnitsList.RemoveAt(i);
            }
        }
        yield return null;
        for (int i = TartarusUnitsList.length - 1; i >= 0; i--) {
            unit = TartarusUnitsList[i] as GameObject;
            if (unit == null){
                TartarusUnitsList.RemoveAt(i);
            }
        }
        yield return null;
        for (int i = MonsterUnitsList.length - 1; i >= 0; i--) {
            unit = MonsterUnitsList[i] as GameObject;
            if (unit == null){
                MonsterUnitsList.RemoveAt(i);
            }
        }
        yield return null;
        // Last step of the pass. The hacked-radar list gets the same null pruning as the unit
        // lists, but RadarHackedUnitList has no yield after it.
        for (int i = RadarHackedUnitList.length - 1; i >= 0; i--) {
            unit = RadarHackedUnitList[i] as GameObject;
            if (unit == null){
                RadarHackedUnitList.RemoveAt(i);
            }
        }
    }
}
