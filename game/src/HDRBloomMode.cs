/*
 * Three serializable bloom settings, where Auto is zero and so is the default.
 */
using System;

[Serializable]
public enum HDRBloomMode
{
    Auto,
    On,
    Off
}
