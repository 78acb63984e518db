/*
 * Pauses the game for selected kinds of events. EventHappening records the incoming event in
 * EventSent, logs it, and sends "PauseGame" to the object tagged "GUI" when the PauseOn flag
 * matching that event is set. EventPauseAllowed gates the whole path. SetEventPauseAllowed is a
 * coroutine that clears the gate at once but sets it again only after a three-second wait.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;
[Serializable]
public class GameEventManager : MonoBehaviour
{
    public EventTyp EventSent;
    public bool PauseOnEnemySpotted;
    public bool PauseOnAttacked;
    public bool PauseOnStructureDamage;
    public bool PauseOnArmor50Perc;
    public bool PauseOnArmorFailed;
    public bool PauseOnStructure75Perc;
    public bool PauseOnStructure50Perc;
    public bool PauseOnStructure25Perc;
    public bool PauseOnPower50Perc;
    public bool PauseOnPower25Perc;
    public bool PauseOnShipDestroyed;
    public bool PauseOnEnemyDestroyed;
    /// <summary>
    /// Set to true in the constructor, so events can pause the game from the start.
    /// </summary>
    public bool EventPauseAllowed;
    public GameEventManager()
    {
        EventPauseAllowed = true;
    }
    /// <summary>
    /// As an IEnumerator, this only runs when started as a Unity coroutine.
    /// </summary>
    public virtual IEnumerator SetEventPauseAllowed(bool @bool)
    {
        bool enabling = true;
        // Only re-enabling is delayed, which gives a short grace period before events can pause
        // the game again.
        if (@bool == enabling)
        {
            yield return new WaitForSeconds(3f);
        }
        EventPauseAllowed = @bool;
    }
    public virtual void EventHappening(EventTyp ES)
    {
        // While blocked, EventSent keeps the previous event and nothing is logged.
        if (!(EventPauseAllowed))
        {
            return;
        }
        EventSent = ES;
        print(RuntimeServices.op_Addition("Event G ", EventSent));
        // Each check compares EventSent with a different event value, so one call sends at most
        // one PauseGame message.
        if (PauseOnEnemySpotted && (EventSent == EventTyp.EnemySpotted))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
        if (PauseOnAttacked && (EventSent == EventTyp.Attacked))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
        if (PauseOnStructureDamage && (EventSent == EventTyp.StructureDamage))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
        if (PauseOnArmor50Perc && (EventSent == EventTyp.Armor50Perc))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
        if (PauseOnArmorFailed && (EventSent == EventTyp.ArmorFailed))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
        if (PauseOnStructure75Perc && (EventSent == EventTyp.Structure75Perc))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
        if (PauseOnStructure50Perc && (EventSent == EventTyp.Structure50Perc))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
        if (PauseOnStructure25Perc && (EventSent == EventTyp.Structure25Perc))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
        if (PauseOnPower50Perc && (EventSent == EventTyp.Power50Perc))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
        if (PauseOnPower25Perc && (EventSent == EventTyp.Power25Perc))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
        if (PauseOnShipDestroyed && (EventSent == EventTyp.ShipDestroyed))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
        if (PauseOnEnemyDestroyed && (EventSent == EventTyp.EnemyDestroyed))
        {
            GameObject.FindGameObjectWithTag("GUI").SendMessage("PauseGame");
        }
    }
    public virtual void Main()
    {
    }
}
