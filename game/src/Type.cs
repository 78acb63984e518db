/*
 * Thirteen serializable members, where the zero default is Drone and None, declared last, equals
 * twelve.
 */
using System;

[Serializable]
public enum Type
{
    Drone,
    Fighter,
    Turret,
    Corvette,
    Freighter,
    Frigate,
    Destroyer,
    Cruiser,
    BattleCruiser,
    Carrier,
    Station,
    BattleShip,
    None
}
