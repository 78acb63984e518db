/*
 * Two serializable movement choices: Time is zero and Speed is one.
 */
using System;

[Serializable]
public enum MoveType
{
    Time,
    Speed
}
