/*
 * Two serializable shaft blend choices, Screen valued zero and Add valued one.
 */
using System;

[Serializable]
public enum ShaftsScreenBlendMode
{
    Screen,
    Add
}
