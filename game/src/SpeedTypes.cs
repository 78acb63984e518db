/*
 * Three serializable speed levels in order, from Creep at zero to Full at two.
 */
using System;

[Serializable]
public enum SpeedTypes
{
    Creep,
    Cruise,
    Full
}
