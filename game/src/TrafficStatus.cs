/*
 * Three serializable traffic stages, numbered zero to two in declared order.
 */
using System;

[Serializable]
public enum TrafficStatus
{
    MovingToStation,
    Docking,
    MovingToExit
}
