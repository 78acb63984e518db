/*
 * Four serializable members named one to four that hold the values zero to three.
 */
using System;

[Serializable]
public enum StateOff
{
    one,
    two,
    three,
    four
}
