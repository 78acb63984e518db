/*
 * Waits for the player's ship to exist, then brings the scene to its playable state. It turns on
 * combat-layer switching for the ship and for each "Terran Alliance" object that has it, notifies
 * optional tutorial and scene objects, enables the GUI and fades the main camera in. Start runs
 * StartScene as a coroutine, so the sequence is spread over several frames. Unless GameStarted is
 * already true, it then plays the greeting, moves the combat camera onto the ship and, five
 * seconds later, marks this component and PlayerHandler as started.
 */
using System;using System.Collections;using System.Collections.Generic;using Boo.Lang;using UnityEngine;using UnityScript.Lang;[Serializable]
public partial class CeresFindStart : MonoBehaviour
{
    public Transform PlayerStartShip;
    public bool GameStarted;
    public AudioSource GreetingsAudio;

    public virtual void Start()
    {
        StartCoroutine_Auto(StartScene());
    }

    public virtual IEnumerator StartScene()
    {
        // Polls once per frame until PlayerHandler has a ship. The lookups repeat on every pass,
        // and a missing PlayerManager object makes the GetComponent call throw.
        while (true)
        {
            PlayerStartShip = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
            // Unity's bool conversion also treats a destroyed ship as missing, so polling
            // continues.
            if ((bool)PlayerStartShip)
            {
                break;
            }
            yield return null;
        }
        Transform CamC = GameObject.Find("CombatCamera").transform;
        ((CombatLayerChanger)PlayerStartShip.GetComponent(typeof(CombatLayerChanger))).enabled = true;
        UnitManager UnitManag = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
        // 10TutorialEndM2 and SceneNotifier are optional, and the guarded lookups let scenes
        // without them run the same sequence.
        if ((bool)GameObject.Find("10TutorialEndM2"))
            GameObject.Find("10TutorialEndM2").SendMessage("SetPlayerShip", PlayerStartShip);
        ((CombatLayerChanger)PlayerStartShip.GetComponent(typeof(CombatLayerChanger))).enabled = true;
        if ((bool)GameObject.Find("SceneNotifier"))
            GameObject.Find("SceneNotifier").SendMessage("StartOnStart", 2f);
        GameObject.FindGameObjectWithTag("GUI").SendMessage("AllGUIBoolOnStart", true);
        ToggleOnMouseOver(true);
        ((ShipAudioHandler)PlayerStartShip.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).AudioAllowed = false;
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("Gui").SendMessage("SelectedShip", PlayerStartShip.transform);
        GameObject.Find("Gui").SendMessage("AllGUIBoolOnStart", true);
        GameObject.FindGameObjectWithTag("MainCamera").SendMessage("fadeIn");
        // When the game is already marked started, the greeting and camera move are skipped and
        // only PlayerHandler's flags are set and the ship's order audio is restored.
        if (GameStarted)
        {
            ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).GameStarted = true;
            ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).CheckPlayer = true;
            ((ShipAudioHandler)PlayerStartShip.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).AudioAllowed = true;
            PlayerStartShip.transform.Find("AudioForOrders").gameObject.SetActive(true);
            yield break;
        }
        // On a fresh start about seven seconds pass from here to the final flags: the two-second
        // wait plus the five-second wait.
        PlayGreeting();
        yield return new WaitForSeconds(2f);
        // DontRequireReceiver keeps a camera without a SmoothMoveToo handler from raising an
        // error.
        GameObject.Find("CombatCamera").transform.SendMessage("SmoothMoveToo", PlayerStartShip, SendMessageOptions.DontRequireReceiver);
        ((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).TargetDistance = 100f;
        ((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).SetSelfXY(45, 300, true);
        ((ShipAudioHandler)PlayerStartShip.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).AudioAllowed = true;
        PlayerStartShip.transform.Find("AudioForOrders").gameObject.SetActive(true);
        yield return new WaitForSeconds(5);
        if ((bool)GameObject.Find("10TutorialEndM2"))
            GameObject.Find("10TutorialEndM2").SendMessage("SendMessageFromToPos", SendMessageOptions.DontRequireReceiver);
        // These flags are set last, so PlayerHandler's GameStarted and CheckPlayer only become
        // true after the whole intro has run.
        GameStarted = true;
        ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).GameStarted = true;
        ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).CheckPlayer = true;
    }

    /// <summary>
    /// Sets the enabled state of CombatLayerChanger on every object tagged "Terran Alliance".
    /// Objects without the component are skipped, and the tagged array is fetched once, before the
    /// loop starts.
    /// </summary>
    public virtual void ToggleOnMouseOver(bool @bool)
    {
        CombatLayerChanger layerChanger;
        int index = 0;
        for (GameObject[] allies = GameObject.FindGameObjectsWithTag("Terran Alliance"); index < allies.Length; index++)
        {
            layerChanger = (CombatLayerChanger)allies[index].GetComponent(typeof(CombatLayerChanger));
            if ((bool)layerChanger)
                layerChanger.enabled = @bool;
        }
    }

    public virtual void PlayGreeting()
    {
        // If no clip source is assigned, the greeting is silent but StartScene's two-second wait
        // still happens.
        if ((bool)GreetingsAudio)
            GreetingsAudio.Play();
    }
}
