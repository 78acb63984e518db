/*
 * Tracks which captain and ship the player controls and decides when the player has lost. Start
 * waits two seconds, resolves the captain's parent ship, passes it to SetPlayerShip, looks up the
 * two end-message GUI objects, then starts DooLoop. DooLoop polls about every 0.05 real-time
 * seconds and starts PlayerKilled once either of two things happens: the captain is gone, or the
 * ship is gone and no player unit has a ShipType above 2. PlayerKilled reveals other units, hands
 * own ships to captain AI, fades in an end message and shows the in-game menu after six seconds.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class PlayerHandler : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform PlayerCharacter;

    public Captain PlayerCapt;

    public UnityEngine.Transform PlayerShip;

    public UnityEngine.Transform EndText;

    public UnityEngine.Transform EndText2;

    /// <summary>
    /// Copied from the living captain on each DooLoop tick, so PlayerKilled can still aim the
    /// camera here after the captain is destroyed.
    /// </summary>
    public UnityEngine.Vector3 PlayerLastPos;

    public bool GameStarted;

    /// <summary>
    /// Gates every death check in DooLoop; Start clears it when no captain is assigned,
    /// ClearPlayerData clears it, and SetPlayerShip sets it again.
    /// </summary>
    public bool CheckPlayer;

    /// <summary>
    /// Nothing here resets it; while true, SetPlayerShip tries to carry the Ceres AI over to the
    /// new ship.
    /// </summary>
    public bool PlayerHasCeres;

    public bool PlayerDead;

    /// <summary>
    /// Set on the first PlayerKilled run so later runs exit at once; Update opens the menu on
    /// Escape only after this is set.
    /// </summary>
    public bool PlayerDeadReached;

    public PlayerHandler()
    {
        CheckPlayer = true;
    }

    public System.Collections.IEnumerator Start()
    {
        yield return new UnityEngine.WaitForSeconds(2f);
        PlayerDeadReached = false;
        PlayerDead = false;
        // Without a captain, death checks stay off, but DooLoop still runs its GUI lookups and
        // scene check.
        if (!PlayerCharacter)
        {
            UnityEngine.MonoBehaviour.print("NO player Character Selected");
            CheckPlayer = false;
        }
        else
        {
            PlayerCapt = (Captain)PlayerCharacter.GetComponent(typeof(Captain));
            // Only a parent carrying ShipStats becomes PlayerShip; otherwise any inspector value
            // is kept.
            if (PlayerCharacter.transform.parent.GetComponent(typeof(ShipStats)))
                PlayerShip = PlayerCharacter.transform.parent;
            GameStarted = true;
        }
        if (PlayerShip)
        {
            // With a captain, PlayerShip usually equals startShip, so SetPlayerShip takes its
            // same-ship return and only resets GameStarted and PlayerDead. Without a captain,
            // PlayerShip is nulled so that return is skipped and the captain is looked up under
            // startShip.
            UnityEngine.Transform startShip = PlayerShip;
            if (!PlayerCharacter)
                PlayerShip = null;
            SetPlayerShip(startShip);
            GameStarted = true;
        }
        // Filled only when the inspector left it empty and a "Gui" object exists; DooLoop retries
        // both lookups on every tick.
        if (!EndText && UnityEngine.GameObject.Find("Gui"))
            EndText = UnityEngine.GameObject.Find("Gui").transform.Find("PlayerKilled").transform;
        if (!EndText2 && UnityEngine.GameObject.Find("Gui"))
            EndText2 = UnityEngine.GameObject.Find("Gui").transform.Find("MainMissionFailure").transform;
        StartCoroutine_Auto(DooLoop());
    }

    /// <summary>
    /// Makes Ship the controlled ship by reading its "Ship Captain" child, moving the Ceres AI over
    /// when the old ship carries it, and turning death checks back on.
    /// </summary>
    public void SetPlayerShip(UnityEngine.Transform Ship)
    {
        UnityEngine.MonoBehaviour.print("Setting main Player to " + Ship.name);
        GameStarted = true;
        PlayerDead = false;
        if (PlayerShip && Ship.gameObject == PlayerShip.gameObject)
        {
            UnityEngine.MonoBehaviour.print("Player ship is the same as new ship, return");
        }
        else
        {
            PlayerCharacter = Ship.Find("Ship Captain");
            PlayerCapt = (Captain)PlayerCharacter.GetComponent(typeof(Captain));
            // The transfer needs the previous PlayerShip, so it is skipped when that is null, as
            // in the Start call without a captain.
            if ((PlayerHasCeres || CeresAIManager.GetInstance().CeresFound) && PlayerShip)
            {
                UnityEngine.Transform AI = ((ShipAI)PlayerShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).transform;
                UnityEngine.MonoBehaviour.print("Setting CeresAI " + ((ShipAI)AI.GetComponent(typeof(ShipAI))).CeresAI);
                // The AI is moved only when the component under the old ship's "Ship AI" child has
                // CeresAI set.
                if (((ShipAI)AI.GetComponent(typeof(ShipAI))).CeresAI)
                {
                    if ((bool)Ship.Find("Ship AI"))
                    {
                        if ((bool)Ship.Find("Ship AI").GetComponentInChildren(typeof(ShipAI)))
                        {
                            // An AI already on the new ship is parked, inactive, under the
                            // PlayerModules object rather than destroyed.
                            UnityEngine.Transform OldAI = null;
                            OldAI = ((ShipAI)Ship.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).transform;
                            OldAI.parent = UnityEngine.GameObject.Find("PlayerModules").transform;
                            OldAI.localPosition = UnityEngine.Vector3.zero;
                            OldAI.gameObject.SetActive(false);
                        }
                        AI.name = "Ship AI";
                        AI.parent = Ship.Find("Ship AI");
                        AI.localPosition = UnityEngine.Vector3.zero;
                        AI.gameObject.SetActive(true);
                    }
                    else
                    {
                        AI.parent = Ship.Find("Ship AI");
                        AI.localPosition = UnityEngine.Vector3.zero;
                        AI.gameObject.SetActive(true);
                    }
                    // Lets the new ship's components react to the AI now placed under them.
                    Ship.gameObject.SendMessage("SetAI");
                }
            }
            // PlayerShip becomes the ShipStats object under the captain when there is one, else
            // Ship itself.
            if ((bool)PlayerCharacter.GetComponentInChildren(typeof(ShipStats)))
                PlayerShip = ((ShipStats)PlayerCharacter.GetComponentInChildren(typeof(ShipStats))).transform;
            else
                PlayerShip = Ship;
            if (CeresAIManager.GetInstance().CeresFound)
                PlayerHasCeres = true;
            // The captain loses its CaptainForHire component once it is the player's.
            if ((bool)PlayerCapt.transform.GetComponent(typeof(CaptainForHire)))
                UnityEngine.Object.Destroy(PlayerCapt.transform.GetComponent(typeof(CaptainForHire)));
            CheckPlayer = true;
        }
    }

    public void Update()
    {
        // Escape opens the menu only after defeat, with closing and saving both disabled.
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape) && PlayerDeadReached)
        {
            ((InGameGUI)UnityEngine.GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = true;
            ((InGameGUI)UnityEngine.GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).CloseAllowed = false;
            ((SaveGameManagerScript)UnityEngine.GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).AllowedToSave = false;
        }
    }

    public void OnLevelWasLoaded(int level)
    {
        // Build indexes 0 and 1 drop all references and disable death checks.
        if (level == 0 || level == 1)
        {
            ClearPlayerData();
            GameStarted = false;
        }
    }

    public void ClearPlayerData()
    {
        CheckPlayer = false;
        PlayerCharacter = null;
        PlayerShip = null;
        PlayerCapt = null;
    }

    /// <summary>
    /// Polls the player's state until a menu or solar-system scene is loaded.
    /// </summary>
    public System.Collections.IEnumerator DooLoop()
    {
        while (true)
        {
            if (CeresAIManager.GetInstance().CeresFound)
            {
                PlayerHasCeres = true;
            }
            if (!EndText && UnityEngine.GameObject.Find("Gui"))
            {
                EndText = UnityEngine.GameObject.Find("Gui").transform.Find("PlayerKilled").transform;
            }
            if (!EndText2 && UnityEngine.GameObject.Find("Gui"))
            {
                EndText2 = UnityEngine.GameObject.Find("Gui").transform.Find("MainMissionFailure").transform;
            }
            // Ends the loop for good; only Start launches it again.
            if (UnityEngine.Application.loadedLevelName == "Solar System" || UnityEngine.Application.loadedLevelName == "LoadLevelScreen" || UnityEngine.Application.loadedLevelName == "FirstStartMenu" || UnityEngine.Application.loadedLevelName == "StartMenu")
            {
                yield break;
            }
            if (CheckPlayer)
            {
                // Unity's bool conversion is false for a destroyed captain, so its loss is noticed
                // on the next tick. PlayerDead is set before the coroutine starts, so the same
                // tick cannot start a second run.
                if (!PlayerCharacter && !PlayerDead)
                {
                    PlayerDead = true;
                    StartCoroutine_Auto(PlayerKilled());
                }
                else
                {
                    // This also runs when the captain is gone and PlayerDead is already true. That
                    // clears the flag, so the next tick starts PlayerKilled again;
                    // PlayerDeadReached makes those repeat runs return at once.
                    PlayerDead = false;
                }
                if (!PlayerShip && !PlayerDead)
                {
                    // Losing the ship counts as defeat only when no listed unit has a ShipType
                    // above 2; a fleet holding only types 0 to 2 leaves AllDead true.
                    bool AllDead = true;
                    for (var units = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList); units.MoveNext();)
                    {
                        var item = units.Current;
                        if (!(item is UnityEngine.GameObject))
                            item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.GameObject));
                        UnityEngine.GameObject ship = (UnityEngine.GameObject)item;
                        if (UnityBuiltins.parseInt((int)((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType) > 2)
                        {
                            AllDead = false;
                        }
                    }
                    if (AllDead && !PlayerDead)
                    {
                        PlayerDead = true;
                        StartCoroutine_Auto(PlayerKilled());
                    }
                }
                if (!PlayerDead && PlayerCharacter)
                {
                    PlayerLastPos = PlayerCharacter.position;
                }
            }
            // Waits in real time, so timeScale does not slow the polling; each pause lasts at
            // least one frame.
            float StartTime = UnityEngine.Time.realtimeSinceStartup;
            while (UnityEngine.Time.realtimeSinceStartup < StartTime + 0.05f)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Runs the defeat sequence once, guarded by PlayerDeadReached.
    /// </summary>
    public System.Collections.IEnumerator PlayerKilled()
    {
        if (PlayerDeadReached)
        {
            yield break;
        }
        // The GUI is shut down first, before any messages go out to units.
        GUITest.GetInstance().ToggleAllFalse();
        GUITest.GetInstance().DisableGUI();
        PlayerDeadReached = true;
        UnityEngine.MonoBehaviour.print("Player Killed");
        for (var playerUnits = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList); playerUnits.MoveNext();)
        {
            var item = playerUnits.Current;
            if (!(item is UnityEngine.GameObject))
                item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.GameObject));
            UnityEngine.GameObject Ship = (UnityEngine.GameObject)item;
            if (Ship)
            {
                // The own units' order audio is disabled; ships without a receiver are ignored.
                Ship.transform.Find("AudioForOrders").SendMessage("DisableAudio", UnityEngine.SendMessageOptions.DontRequireReceiver);
                UnityRuntimeServices.Update(playerUnits, Ship);
            }
        }
        for (var hostileUnits = UnityRuntimeServices.GetEnumerator(((UnitManager)UnityEngine.GameObject.Find("UnitManager").GetComponent(typeof(UnitManager))).PlayerHostileUnitsList); hostileUnits.MoveNext();)
        {
            var item = hostileUnits.Current;
            if (!(item is UnityEngine.GameObject))
                item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.GameObject));
            UnityEngine.GameObject Ships = (UnityEngine.GameObject)item;
            if (Ships)
            {
                // Hostile and neutral units are set to always be seen, which exposes the whole map
                // after defeat.
                Ships.transform.SendMessage("AllwaysSeen", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
                UnityRuntimeServices.Update(hostileUnits, Ships);
            }
        }
        for (var neutralUnits = UnityRuntimeServices.GetEnumerator(((UnitManager)UnityEngine.GameObject.Find("UnitManager").GetComponent(typeof(UnitManager))).NeutralUnitsList); neutralUnits.MoveNext();)
        {
            var item = neutralUnits.Current;
            if (!(item is UnityEngine.GameObject))
                item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.GameObject));
            UnityEngine.GameObject Ships = (UnityEngine.GameObject)item;
            if (Ships)
            {
                Ships.transform.SendMessage("AllwaysSeen", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
                UnityRuntimeServices.Update(neutralUnits, Ships);
            }
        }
        for (var ownUnits = UnityRuntimeServices.GetEnumerator(((UnitManager)UnityEngine.GameObject.Find("UnitManager").GetComponent(typeof(UnitManager))).PlayerUnitsList); ownUnits.MoveNext();)
        {
            var item = ownUnits.Current;
            if (!(item is UnityEngine.GameObject))
                item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.GameObject));
            UnityEngine.GameObject Ships = (UnityEngine.GameObject)item;
            if (Ships)
            {
                // BroadcastMessage reaches every child of the ship, so each captain component on
                // it switches to AI.
                Ships.transform.BroadcastMessage("SetCaptainAI", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
                UnityRuntimeServices.Update(ownUnits, Ships);
            }
        }
        // A lost captain shows the death message; any other defeat shows the mission-failure
        // message.
        if (EndText && !PlayerCharacter)
        {
            EndText.SendMessage("FadeIn", true);
        }
        else if ((bool)EndText2)
        {
            EndText2.SendMessage("FadeIn", true);
        }
        UnityEngine.GameObject.Find("GUIInGameMenu").SendMessage("SetPlayerDead");
        // The camera looks at the last live captain position from a distance of 120, and its click
        // input is turned off.
        UnityEngine.GameObject.Find("CombatCamera").SendMessage("SetCameraLookatPosition", PlayerLastPos, UnityEngine.SendMessageOptions.DontRequireReceiver);
        UnityEngine.GameObject.Find("CombatCamera").BroadcastMessage("SetDistance", 120);
        ((CameraClickLookAt2)UnityEngine.GameObject.Find("CombatCamera").GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
        // Six seconds of real time pass, even if the game is paused, before the menu appears.
        float StartTime = UnityEngine.Time.realtimeSinceStartup;
        while (UnityEngine.Time.realtimeSinceStartup < StartTime + 6)
        {
            yield return null;
        }
        UnityEngine.GameObject.Find("GUIInGameMenu").SendMessage("ShowInGameGuiBool", true);
    }
}
