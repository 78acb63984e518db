/*
 * Four serializable easing choices, with None holding the zero default value.
 */
using System;

[Serializable]
public enum EaseType
{
    None,
    In,
    Out,
    InOut
}
