/*
 * Members carry explicit values one, two and four, skipping three entirely.
 */
using System;

[Serializable]
public enum DofBlurriness
{
    Low = 1,
    High = 2,
    VeryHigh = 4
}
