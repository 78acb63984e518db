/*
 * Two serializable orbit choices, where Auto holds the zero default value.
 */
using System;

[Serializable]
public enum Orbit
{
    Auto,
    Manual
}
