/*
 * Two serializable bloom blend choices: Screen is zero and Add is one.
 */
using System;

[Serializable]
public enum BloomScreenBlendMode
{
    Screen,
    Add
}
