/*
 * Four serializable members, where off is zero and ShipsAndLoot is three.
 */
using System;

[Serializable]
public enum TactStatus
{
    off,
    Ships,
    Loot,
    ShipsAndLoot
}
