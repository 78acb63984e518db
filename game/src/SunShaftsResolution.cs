/*
 * Three serializable resolution levels: Low is zero, Normal is one and High is two.
 */
using System;

[Serializable]
public enum SunShaftsResolution
{
    Low,
    Normal,
    High
}
