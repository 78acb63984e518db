/*
 * Keeps running totals of player kills, mined amounts per resource type and weird asteroids found,
 * and sends them to a scene object named "SteamStuff" through SendMessage, asking it to complete
 * achievements once a total reaches its threshold. Other code reaches the single component through
 * GetInstance and feeds it with Mining, WeirdAsteroidFound and AwardPlayerKill. SaveValues packs
 * six counters into an int array in a fixed order, and LoadValues reads some of them back from
 * those same positions. Start launches Looper, which checks the captain's level and the makeup of
 * the player's unit list once per second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Achievements : MonoBehaviour
{
    /// <summary>
    /// Cached by GetInstance; a destroyed component compares equal to null in Unity, so the scene
    /// is searched again after that.
    /// </summary>
    private static Achievements instance;
    public int PlayerTotalKills;

    /// <summary>
    /// Mined totals are whole numbers: each Mining call adds a float amount and then truncates the
    /// sum.
    /// </summary>
    public int TotalMinedMinerals;
    public int TotalMinedWater;
    public int TotalMinedRareMinerals;
    public int TotalMinedRadioactive;

    public Achievements()
    {
    }

    /// <summary>
    /// Returns the cached component, or finds the first active Achievements in the scene when the
    /// cache is null; this returns null if none exists.
    /// </summary>
    public static Achievements GetInstance()
    {
        if(instance == null)
            instance = (Achievements)FindObjectOfType(typeof(Achievements));
        return instance;
    }

    public virtual int[] SaveValues()
    {
        // Array positions: 0 kills, 1 minerals, 2 water, 3 rare minerals, 4 radioactive, 5 weird
        // asteroids. LoadValues depends on this order.
        return new int[] { PlayerTotalKills, TotalMinedMinerals, TotalMinedWater, TotalMinedRareMinerals, TotalMinedRadioactive, WeirdAsteroidsFound };
    }

    /// <summary>
    /// These setters write the mined totals one at a time, because LoadValues does not read
    /// positions 1 to 4.
    /// </summary>
    public virtual void SetMinerals(int val){TotalMinedMinerals = val;}
    public virtual void SetWater(int val){TotalMinedWater = val;}
    public virtual void SetRareMinerals(int val){TotalMinedRareMinerals = val;}
    public virtual void SetRadioactives(int val){TotalMinedRadioactive = val;}
    public virtual void SetWeirdAsteroidsFound(int val){WeirdAsteroidsFound = val;}

    /// <summary>
    /// Restores kills from position 0 and weird asteroids from position 5. An array with one to
    /// five entries keeps the current weird-asteroid count, while an empty or null array throws
    /// before the try.
    /// </summary>
    public virtual void LoadValues(int[] AllValues)
    {
        PlayerTotalKills = AllValues[0];
        // An array shorter than six makes index 5 throw IndexOutOfRangeException, which is
        // swallowed here.
        try
        {
        WeirdAsteroidsFound = AllValues[5];
        }
        catch(System.Exception)
        {

        }
    }


    //EasterEgg
    public int WeirdAsteroidsFound;

    public virtual void Start() 
    {
        // Looper runs for as long as this component is enabled and its object exists.
        StartCoroutine(Looper());
    }

    /// <summary>
    /// The array holds the amount first and the resource type second, so the entries are swapped
    /// into the Vector2. For example, [40, 2] becomes (2, 40), which adds 40 to the rare-mineral
    /// total.
    /// </summary>
    public virtual void Mining (UnityScript.Lang.Array arr) 
    {
        Mining(new Vector2(System.Convert.ToSingle(arr[1]), System.Convert.ToSingle(arr[0])));
    }

    /// <summary>
    /// x selects the counter (0 water, 1 minerals, 2 rare minerals, 3 radioactive) and y is the
    /// amount. Any other x changes nothing, but the totals are still sent.
    /// </summary>
    public virtual void Mining (Vector2 arr) 
    {
        print("Mining " + arr.x + " " + arr.y);
        // The sum is computed as a float and then cut down: water 10 plus y 2.7 gives 12.7, which
        // is stored as 12.
        if(arr.x == 0){TotalMinedWater = (int)(TotalMinedWater + arr.y);}
        if(arr.x == 1){TotalMinedMinerals = (int)(TotalMinedMinerals + arr.y);}
        if(arr.x == 2){TotalMinedRareMinerals = (int)(TotalMinedRareMinerals + arr.y);}
        if(arr.x == 3){TotalMinedRadioactive = (int)(TotalMinedRadioactive + arr.y);}

        // Without a "SteamStuff" object, totals are only counted locally and no messages are sent.
        if(GameObject.Find("SteamStuff"))
        {
            GameObject.Find("SteamStuff").SendMessage("SetRadioactivesA", TotalMinedRadioactive);
            GameObject.Find("SteamStuff").SendMessage("SetRareMineralsA", TotalMinedRareMinerals);
            GameObject.Find("SteamStuff").SendMessage("SetWaterA", TotalMinedWater);
            GameObject.Find("SteamStuff").SendMessage("SetMineralsA", TotalMinedMinerals);

            // These checks run on every Mining call, so a total already past its threshold sends
            // its completion message again on each later call.
            if(TotalMinedWater >= 500)
                GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1002);
            if(TotalMinedMinerals >= 500)
                GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1001);
            if(TotalMinedRareMinerals >= 350)
                GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1003);
            if(TotalMinedRadioactive >= 350)
                GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1004);
        }
    }

    public virtual void WeirdAsteroidFound () 
    {
        WeirdAsteroidsFound +=1;

        // The counter still goes up when "SteamStuff" is missing. The message goes out on the
        // ninth find and on every find after it.
        if(WeirdAsteroidsFound >= 9 && GameObject.Find("SteamStuff"))
            GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1005);
    }

    /// <summary>
    /// val is added as given, so a value larger than 1 can cross several thresholds in one call.
    /// </summary>
    public virtual void AwardPlayerKill(int val)
    {
        PlayerTotalKills += val;
        if(GameObject.Find("SteamStuff"))
        {
            // The thresholds add up rather than exclude each other: at 60 kills the messages for
            // 10, 25 and 50 are all sent, and the 100 and 150 ones are not. DontRequireReceiver
            // suppresses Unity's error when no method handles the message.
            if(PlayerTotalKills >= 10)
                GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1028, SendMessageOptions.DontRequireReceiver);
            if(PlayerTotalKills >= 25)
                GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1029, SendMessageOptions.DontRequireReceiver);
            if(PlayerTotalKills >= 50)
                GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1030, SendMessageOptions.DontRequireReceiver);
            if(PlayerTotalKills >= 100)
                GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1031, SendMessageOptions.DontRequireReceiver);
            if(PlayerTotalKills >= 150)
                GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1032, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Polls once per second for as long as the component lives. It needs a "PlayerManager" object
    /// with a PlayerHandler, because the lookups below do not check for null.
    /// </summary>
    public virtual IEnumerator Looper()
    {
        while(true)
        {
            Captain playerCpt = GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerCapt;
            if(playerCpt != null && GameObject.Find("SteamStuff") != null)
            {
                // The level bands do not overlap, so a level of 12 sends only the second message
                // on this tick.
                if(playerCpt.level >= 5 && playerCpt.level < 10)
                    GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1024);
                if(playerCpt.level >= 10 && playerCpt.level < 15)
                    GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1025);
                if(playerCpt.level >= 15 && playerCpt.level < 20)
                    GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1026);
                if(playerCpt.level >= 20)
                    GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1027);
            }

            // PlayerType stays -1 when there is no player ship. None of the branches below match
            // -1, so that case sends nothing.
            int PlayerType = -1;
            if(GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip != null)
                PlayerType = GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip.GetComponent<FactoryInfo>().index;

            bool AllSame = true;
            int count = 0;
            // Counts the non-null units whose ShipType, as an int, is above 2. AllSame turns false
            // if any of them has a FactoryInfo index that differs from the player ship's.
            foreach(GameObject ship in UnitManager.GetInstance().PlayerUnitsList)
            {
                if(ship && (int)ship.GetComponent<ShipStats>().ShipType > 2)
                {
                    count++;
                    if(ship.GetComponent<FactoryInfo>().index != PlayerType)
                        AllSame = false;
                }
            }
            // This needs exactly six counted units, all sharing the player ship's factory index.
            // The index then selects which message is sent.
            if(AllSame && count == 6){
                if(PlayerType == 0 && GameObject.Find("SteamStuff"))
                    GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1016, SendMessageOptions.DontRequireReceiver);
                if(PlayerType == 1 && GameObject.Find("SteamStuff"))
                    GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1020, SendMessageOptions.DontRequireReceiver);
                if(PlayerType == 2 && GameObject.Find("SteamStuff"))
                    GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1017, SendMessageOptions.DontRequireReceiver);
                if(PlayerType == 3 && GameObject.Find("SteamStuff"))
                    GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1018, SendMessageOptions.DontRequireReceiver);
                if(PlayerType == 4 && GameObject.Find("SteamStuff"))
                    GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1019, SendMessageOptions.DontRequireReceiver);
            }

            // count is carried over from the first loop, so this check also covers only the case
            // with six counted units.
            AllSame = true;
            foreach(GameObject ship in UnitManager.GetInstance().PlayerUnitsList)
            {
                // A unit without a "Ship AI" child, or without a ShipAI component under it, sets
                // the flag to false. A unit whose AI has SlaveAI set leaves the flag unchanged.
                if(ship)
                    if(ship.transform.Find("Ship AI"))
                        if(ship.transform.Find("Ship AI").GetComponentInChildren<ShipAI>())
                        {
                            if(ship.transform.Find("Ship AI").GetComponentInChildren<ShipAI>().SlaveAI == false)
                            {
                                AllSame = false;
                                // When SlaveAI is false, the flag becomes false, and it is set
                                // back to true if that AI has CeresAI set.
                                if(ship.transform.Find("Ship AI").GetComponentInChildren<ShipAI>().CeresAI)
                                    AllSame = true;
                            }
                        }
                        else
                            AllSame = false;
                    else
                        AllSame = false;
            }

            if(AllSame && count == 6 && GameObject.Find("SteamStuff")){
                GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1014, SendMessageOptions.DontRequireReceiver);
            }

            yield return new WaitForSeconds(1.0f); //So we don't loop to fast
        }
    }
}
