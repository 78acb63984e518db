/*
 * Values start at one, so a default of zero matches no named member.
 */
using System;

[Serializable]
public enum Dof34QualitySetting
{
    OnlyBackground = 1,
    BackgroundAndForeground = 2
}
