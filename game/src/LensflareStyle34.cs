/*
 * Three serializable lens flare styles, with Ghosting first at value zero.
 */
using System;

[Serializable]
public enum LensflareStyle34
{
    Ghosting,
    Anamorphic,
    Combined
}
