/*
 * Twelve serializable members in declared order, from first at zero to twelfth at eleven.
 */
using System;

[Serializable]
public enum TutorialE
{
    first,
    second,
    third,
    fourth,
    fifth,
    sixth,
    seventh,
    eight,
    ninth,
    Tenth,
    eleventh,
    twelfth
}
