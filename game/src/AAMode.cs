/*
 * Seven serializable anti-aliasing choices, numbered zero to six in declared order.
 */
using System;

[Serializable]
public enum AAMode
{
    FXAA2,
    FXAA3Console,
    FXAA1PresetA,
    FXAA1PresetB,
    NFAA,
    SSAA,
    DLAA
}
