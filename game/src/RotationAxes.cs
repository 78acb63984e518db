/*
 * Three serializable axis choices, where MouseXAndY, with value zero, is the default.
 */
using System;

[Serializable]
public enum RotationAxes
{
    MouseXAndY,
    MouseX,
    MouseY
}
