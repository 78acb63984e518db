/*
 * Four serializable statuses, where InActive, with value zero, is the default.
 */
using System;

[Serializable]
public enum hackingStat
{
    InActive,
    Hacking,
    Recharging,
    Connected
}
