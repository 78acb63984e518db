/*
 * Ten serializable trigger conditions, from Sight at zero to TriggerOnCommand at nine.
 */
using System;

[Serializable]
public enum TriggerOn
{
    Sight,
    Proximity,
    Destruction,
    AllDestroyed,
    time,
    MissionStarted,
    MissionCompleted,
    EventStarted,
    EventTrigged,
    TriggerOnCommand
}
