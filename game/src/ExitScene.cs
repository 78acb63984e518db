/*
 * Carries the player's units from the current scene to the solar system map. ExitToSolarSystem
 * closes any open dialog and sorts each ship in UnitManager's player list. A ship either joins the
 * outgoing fleet, is restored to its scene state and left behind, or is skipped.
 * SetupFleetForSolar then parents the fleet under a "SolarPlayerFleet" object, using
 * DisableFleetForSolar to switch off each ship's behaviour. Finally LoadScene is told which solar
 * map to come back to and "LoadLevel" is sent.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
public class ExitScene : MonoBehaviour
{
	public virtual void ExitToSolarSystem()
	{
		// Any active dialog is sent ForceClose3 before the scene is left.
		if ( ( ( ShipGUI2 )GameObject.Find( "Gui" ).GetComponent( typeof( ShipGUI2 ) ) ).ActiveDialog ) {
			( ( ShipGUI2 )GameObject.Find( "Gui" ).GetComponent( typeof( ShipGUI2 ) ) ).ActiveDialog.SendMessage( "ForceClose3",
                SendMessageOptions.DontRequireReceiver );
		}
		// Collects the ships that will travel to the solar map.
		var fleet = new UnityScript.Lang.Array();
		GameObject ship;
		foreach ( GameObject unknownObj in UnitManager.GetInstance().PlayerUnitsList ) {
			ship = unknownObj;
			if ( ship ) {
				print( ship.name + " Exiting " + ship.transform.parent );
				// Particle effects are re-parented first, before the ship's tag or parent may
				// change.
				ship.BroadcastMessage( "ReParentParticleEffect", SendMessageOptions.DontRequireReceiver );
				// Ships whose ShipType is 0 are skipped entirely.
				if (((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType != 0 ) {
					if ( ( TemporaryTagChanger )ship.transform.GetComponent( typeof( TemporaryTagChanger ) ) ) {
						// Ships with a TemporaryTagChanger only get their old tag back and never
						// join the fleet; any exception is swallowed.
						try {
							( ( TemporaryTagChanger )ship.transform.GetComponent( typeof( TemporaryTagChanger ) ) ).SetToOld();
						} catch ( Exception ) {
						}
					} else if ( ship.transform.Find( "Ship Captain" ) ) {
						print( "ShipCaptain" );
						if ( ( Captain )ship.transform.Find("Ship Captain").GetComponent( typeof( Captain ) ) ) {
							// Ships whose captain is not scene-specific join the fleet unless
							// their parent is named "ShipReserves".
							if ( !( ( Captain )ship.transform.Find("Ship Captain").GetComponent( typeof( Captain ) ) ).SceneSpecific ) {
								if ( ship.transform.parent ) {
									if ( ship.transform.parent.name != "ShipReserves" ) {
										fleet.push( ship );
									}
								} else {
									fleet.push( ship );
								}
							} else {
								// Ships with a scene-specific captain stay behind at their start
								// position. A hired captain also has its ship's original tag
								// restored and is removed from the hire database, and errors are
								// only logged.
								ship.transform.position =
									( ( Captain )ship.transform.Find("Ship Captain").GetComponent( typeof( Captain ) ) ).GetStartPosition();
								if ( ( CaptainForHire )ship.transform.Find("Ship Captain").GetComponent( typeof( CaptainForHire ) ) ) {
									try {
										print( "Changing tag for " + ship + " to: " +
										       ( ( CaptainForHire )ship.transform.Find("Ship Captain").GetComponent( typeof( CaptainForHire ) ) )
											.OriginalTag );
										ship.tag =
											( ( CaptainForHire )ship.transform.Find("Ship Captain").GetComponent( typeof( CaptainForHire ) ) )
											.OriginalTag;
										CaptainHireManager.GetInstance()
											.RemoveFromDataBase( ( (CaptainForHire)ship.transform.Find("Ship Captain").GetComponent( typeof( CaptainForHire ) ) ).CaptainID );
									} catch (Exception ex) {
										Debug.LogError( ex );
									}
								}
							}
						}
					} else if ( ship.transform.parent ) {
						if ( ship.transform.parent.name != "ShipReserves" ) {
							fleet.push( ship );
						}
					} else {
						fleet.push( ship );
					}
				}
			}
		}
		print( "All done " );
		// The fleet is set up before the solar map name is stored and LoadLevel is sent.
		SetupFleetForSolar( fleet );
		( ( LoadScene )transform.GetComponent( typeof( LoadScene ) ) ).SceneToLoadFromSolar =
			( ( GameSettings )GameObject.Find( "Game" ).transform.GetComponent( typeof( GameSettings ) ) ).SolarMapName;
		transform.SendMessage( "LoadLevel", "Solar System" );
	}

	public virtual void SetupFleetForSolar( UnityScript.Lang.Array fleet )
	{
		print( "Setting up fleet for solar" );
		Transform playerFleet = null;
		if ( GameObject.Find( "SolarPlayerFleet" ) ) {
			playerFleet = GameObject.Find( "SolarPlayerFleet" ).transform;
		} else {
			// When no fleet object exists, one is created from the
			// RequiredObjects/SolarPlayerFleet resource.
			var fleetObject = ( GameObject )UnityEngine.Object.Instantiate( Resources.Load( "RequiredObjects/SolarPlayerFleet" ), Vector3.zero, Quaternion.identity );
			playerFleet = fleetObject.transform;
		}
		playerFleet.name = "SolarPlayerFleet";
		// The fleet is parked at (50000, 50000, 50000) and marked as not yet in the solar system.
		playerFleet.transform.position = Vector3.one * 50000;
		( ( SolarFleet )playerFleet.GetComponent( typeof( SolarFleet ) ) ).InSolarSystem = false;
		GameObject ship;
		foreach ( GameObject unknownObj in fleet ) {
			ship = unknownObj;
			print( ship.name );
			// Entries without a SpaceShip component are left where they are.
			if ( ( SpaceShip )ship.GetComponent( typeof( SpaceShip ) ) ) {
				DisableFleetForSolar( ship );
				ship.transform.parent = playerFleet;
				// Every ship sits at the fleet's origin with the fleet's rotation, so they all
				// share one point.
				ship.transform.localPosition = Vector3.zero;
				ship.transform.rotation = playerFleet.rotation;
			}
		}
	}

	public virtual void DisableFleetForSolar( GameObject ship )
	{
		print( "Disabling " + ship );
		var components = ship.GetComponentsInChildren( typeof( MonoBehaviour ) );
		// DisableHacking is sent before the ship's scripts are switched off.
		ship.SendMessage( "DisableHacking", SendMessageOptions.DontRequireReceiver );
		foreach ( MonoBehaviour comp in components ) {
			comp.enabled = false;
		}
		// Kinematic, so physics no longer moves the ship.
		ship.rigidbody.isKinematic = true;
		components = ship.GetComponentsInChildren( typeof( Collider ) );
		foreach ( Collider comp in components ) {
			comp.enabled = false;
		}
		// Line renderers, particle emitters and lights are turned off only under the
		// ExteriorModules child.
		components = ship.transform.Find( "ExteriorModules" ).GetComponentsInChildren( typeof( LineRenderer ) );
		foreach ( LineRenderer comp in components ) {
			comp.enabled = false;
		}
		components = ship.transform.Find( "ExteriorModules" ).GetComponentsInChildren( typeof( ParticleEmitter ) );
		foreach ( ParticleEmitter comp in components ) {
			comp.enabled = false;
		}
		components = ship.transform.Find( "ExteriorModules" ).GetComponentsInChildren( typeof( Light ) );
		foreach ( Light comp in components ) {
			comp.enabled = false;
		}
		var children = ship.transform.Find( "ExteriorModules" ).GetComponentsInChildren( typeof( Transform ) );
		foreach ( Transform comp in children ) {
			// Only transforms named "MuzzleFlash" have their renderers hidden.
			if ( comp.name == "MuzzleFlash" ) {
				comp.renderer.enabled = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
