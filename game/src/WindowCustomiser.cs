/*
 * Declares the serializable enums that other game scripts use as states, categories and options;
 * it holds no logic. Each member's value is its position in the list starting at 0, and Unity
 * saves enum fields by that integer, so adding, removing or reordering members shifts what
 * existing scenes and prefabs load.
 */
using UnityEngine;
using System;


/// <summary>
/// None is the last member (6), so a field left unset defaults to TerranAlliance (0), not None.
/// Names shared with FactionOpt sit at other positions, e.g. TerranAlliance is 0 here and 1 there,
/// so casting one enum to the other through its integer yields a different faction.
/// </summary>
[System.Serializable]
public enum AreaFaction{
	
	TerranAlliance,
	MarsNation,
	Independent,
	Tartarus,
	Pirates,
	Hydra,
	None
}
[System.Serializable]
public enum ArmorArea{
    
    Forward,
    Rear,
    Left,
	Right,
    Above,
    Below
}
[System.Serializable]
public enum AsteroidCont{
	
	Water,
	Minerals,
	Rareminerals,
	Fissionablematerials,
	combustibles
	       
}
[System.Serializable]
public enum BehaviourStyle{
	Aggressive,
	Neutral,
	Protective,
	AggressiveProtective,
	Evasive,
}
[System.Serializable]
public enum BoardDState
{
	Target,
	NoTarget,
	Returning,
	Boarding,
	WillNotUseNayOfThis,
}
[System.Serializable]
public enum BulletT{
	
	Kinetic,
	Plasma
}
[System.Serializable]
public enum CStyle
{
	Chaotic,
	Squads,
	Formation
}
[System.Serializable]
public enum CargoHaulerDocking
{
    MovingInFront,
    RotatingAway,
    BackingUp,
    Free,
    Hauling
}
[System.Serializable]
public enum DStatus{
	
	GatheringLoot,
   	idle,
	CargoHauling,
	ReturningToDock
}
/// <summary>
/// Members run from UnDetected (0) up to Damage (5), so comparing values with &lt; or &gt;= follows
/// this list order.
/// </summary>
[System.Serializable]
public enum DetectLevel{
	
	UnDetected,
	Detected,
	Classified,
	Cataloged,
	Named,
	Damage,
	     
}
/// <summary>
/// Unknown is 0 and is therefore the value a field holds until it is assigned.
/// </summary>
[System.Serializable]
public enum DisplayModes
{ 
    Unknown,
    Fullscreen,
    Borderless,
	Windowed
}
[System.Serializable]
public enum DroneCTypes
    {
	Missile,
	Cannon,
	Laser,
	Plasma,
	Defense,

}
/// <summary>
/// Idle is last (3), so an unset field starts as Repairing (0).
/// </summary>
[System.Serializable]
public enum DroneRepairStatus
{
	Repairing,
    Tracking,
    ReturningToMotherShip,
	Idle

		
}
[System.Serializable]
public enum DroneTypes{
	
	Drone,
	Mining,
	Repair,
	Combat,
	PointDefence,
	Recon,
}
[System.Serializable]
public enum Eelstate
{
    Target,
    NoTarget,
    Attacking,
    Attached
}
[System.Serializable]
public enum EventStat 
{
	Running,
	Completed,
	Failed,
	
}
[System.Serializable]
public enum EventTrigger
{
	Destination,
	Destroy,
	Collect,
	time,
	Protect,
	ScanArea,
	ScanObject,
    Mine,
    ScanAreaMulti,
    EventHandler,
    NonSpecific
    
}
[System.Serializable]
public enum EventTyp
{
	EnemySpotted,
    EnemyDestroyed,
	Attacked,
	ArmorFailed,
	StructureDamage,
	Armor50Perc,
	Structure75Perc,
	Structure50Perc,
	Structure25Perc,
	Power50Perc,
	Power25Perc,
	ShipDestroyed
}
/// <summary>
/// Player is 0, so it is the value of an unset field.
/// </summary>
[System.Serializable]
public enum FactionOpt{
	
	Player,
	TerranAlliance,
	Pirates,
	Civilian,
	Hydra,
	Independent,
	RogueHydra,
	MarsNation,
	Tartarus,
	

}
[System.Serializable]
public enum FormationOptions
{
	Diamond,
	LineFormation,
	BoxFormation,
	DiamondProtective,
	Sphere
	
}
[System.Serializable]
public enum FormationTighOrLoose
{
	Tight,
	Loose,
	
	}
[System.Serializable]
public enum GTType {
	
	CannonT,
	Missile,
	Torpedo,
	Plasma,
	ClusterMissile,
	Gravity,

}
/// <summary>
/// With a single member, every in-range LootType value is TradeName (0).
/// </summary>
[System.Serializable]
public enum LootType {
	
	TradeName,
}
[System.Serializable]
public enum MeshC
{
	
	Pirates,
	TAStation,
	TerranAlliance,
	TradeStation,
	CeresShips,
	WarpGate,
	Weapons,
	Cargo,
	Drone,
	Habitat,
	Hydra,
	Martian,
	MilitaryStation,
	Mining,
	Misc,
	Monster
	
}
[System.Serializable]
public enum MiningSt
{
	Mining,
	GoingToAsteroid,
	DroppingOfMinerals,
	ReturningToShip
}
/// <summary>
/// The default value is Mining (0) and idle is last (4); the dropping-off state is 1 here but 2 in
/// MiningSt, so the two enums do not convert by integer.
/// </summary>
[System.Serializable]
public enum MiningStat{
	Mining,
	DroppingOffMinerals,
	offloading,
	MovingToAsteroids,
	idle
}
[System.Serializable]
public enum MissType{
	
	Rocket,
	Torpedo,
	Nuke,
    ClusterRocket,
    Mine,
    CorvetteSizedMissile
}
[System.Serializable]
public enum ModuleLoc{
	
    Exterior,
	Interior,
    Armor
		     		
}
[System.Serializable]
public enum ModuleSize {
	
	Small,
	Medium,
	Large,
    VeryLarge
}
[System.Serializable]
public enum ModuleTyp
{ 
    GunTurret,
    Engine,
    Radar,
    EnergyPlant,
    Ceres,
	Armor, 
    Cargo,
    Structure,
    Repair,
    Drone,
    Factory,
    Hacking,
    RepairTurret,
    RayTurret,
    Bridge,
    AI
}
[System.Serializable]
public enum MovementState
{
    Stop,
    Following,
    AttackAndTrack,
    Evading,
    Guarding,
    MoveToDestination,
    MoveToDestinationGO,
    FreeMove,
    Attacking,
    Dogfighting,
    LookAt,
    FollowingWaypoints,
    SeekTarget


}
[System.Serializable]
public enum MusicSty{
	
	Ambient,
	Combat
}
[System.Serializable]
public enum PositionStyles
{ 
	
	random,
	Strategic,
	Defensive,
	Aggressive
	
}
[System.Serializable]
public enum PowerSt {
	
	ON,
	Off,
	Starting,
	PowerUP,
	PowerDown,
	Shutting
}
[System.Serializable]
public enum RayTyp
    {
	Laser,
	Plasma,
	Lightning,
	PlasmaRay

}
[System.Serializable]
public enum Rotation{
	
	Manual,
	Auto
}
[System.Serializable]
public enum Sexopt
{
	random,
	male,
	female
	
}
