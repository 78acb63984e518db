/*
 * Uses the same four member names as StateOff, likewise valued zero to three.
 */
using System;

[Serializable]
public enum StateOff2
{
    one,
    two,
    three,
    four
}
