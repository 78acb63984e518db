/*
 * Three serializable stances, where Aggressive, with value zero, is the default.
 */
using System;

[Serializable]
public enum WStance
{
    Aggressive,
    Defensive,
    Neutral
}
