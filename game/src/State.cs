/*
 * Five serializable states numbered zero to four, with Neutral as the default.
 */
using System;

[Serializable]
public enum State
{
    Neutral,
    Aggressive,
    Evasive,
    Attack,
    MoveOrder
}
