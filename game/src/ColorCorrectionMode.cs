/*
 * Two serializable color correction modes: Simple is zero and Advanced is one.
 */
using System;

[Serializable]
public enum ColorCorrectionMode
{
    Simple,
    Advanced
}
