/*
 * Explicit values run from two to four, so zero and one have no name.
 */
using System;

[Serializable]
public enum DofResolution
{
    High = 2,
    Medium = 3,
    Low = 4
}
