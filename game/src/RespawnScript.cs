/*
 * Spawns one enemy ship per child transform of this object and respawns the whole wave once all
 * ships are gone. Start collects the spawn points and spawns, then after one second starts
 * StillAlive. Every three seconds, StillAlive prunes destroyed ships and calls Spawn again when
 * ShipList is empty. Components on each new ship are reached by name through late-bound calls.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class RespawnScript : UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject SpawnShip;
	public UnityEngine.Transform[] RespawnPoints;
	public UnityEngine.GameObject WapointList;
	public UnityEngine.GameObject[] ShipList;
	
	public RespawnScript() {
	}
	
	public virtual IEnumerator Start() {
		AddSpawnPoints();
		Spawn();
		yield return new UnityEngine.WaitForSeconds(1);
		StartCoroutine_Auto(StillAlive());
	}

	public virtual void Spawn() {
		int TheCount = 0;
		 // ShipList is reallocated at the size of RespawnPoints on every Spawn, replacing the
		 // array made in AddSpawnPoints.
		 ShipList = new UnityEngine.GameObject[UnityScript.Lang.Extensions.get_length(RespawnPoints)] ;
		 UnityEngine.Transform[] transforms = RespawnPoints;
		for (int len = transforms.Length; TheCount < len; TheCount++) {
			UnityEngine.Transform m = transforms[TheCount];
			 UnityEngine.GameObject go = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(SpawnShip, m.position, transform.rotation) ;
			go.tag = "Enemy";
			RuntimeServices.SetProperty(go.GetComponent("SpaceShip"), "MouseOver", false);
			go.name = SpawnShip.name;
			UnityRuntimeServices.Invoke(go.GetComponent("SpaceShip"), "SetNeutralState", new object[] {}, typeof(UnityEngine.MonoBehaviour));
			int c = 0;
			 IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(WapointList.transform) ;
			// Every child of WapointList is added as a waypoint in child order, so each ship gets
			// the same route.
			while (enumerator.MoveNext()) {
				object current = enumerator.Current;
				     if ( !( current is UnityEngine.Transform ) ) current = RuntimeServices.Coerce( current, typeof( UnityEngine.Transform )) ;
				 UnityEngine.Transform waypoint = (UnityEngine.Transform) current;
				UnityRuntimeServices.Invoke(go.GetComponent("WaypointScript"), "AddWaypoint", new object[] {waypoint.transform}, typeof(UnityEngine.MonoBehaviour));
				UnityRuntimeServices.Update( enumerator,  waypoint) ;
				c++;
			}
			// Calls any method named Start on the new ship and its children right away, ahead of
			// the waypoint setup below.
			go.BroadcastMessage("Start", UnityEngine.SendMessageOptions.DontRequireReceiver);
			UnityRuntimeServices.Invoke(go.GetComponent("WaypointScript"), "StartWaypoint", new object[] {}, typeof(UnityEngine.MonoBehaviour));
			RuntimeServices.SetProperty(go.GetComponent("WaypointScript"), "LoopWaypoints", true);
			// GameObject.Find returns only active objects, so each pass hides the first active
			// Selected and MoveRing it finds, and a later pass will not find those again.
			UnityEngine.GameObject.Find("Selected").SetActive(false);
			UnityEngine.GameObject.Find("MoveRing").SetActive(false);
			// Player-tagged objects are told to target the new ship only in the StartMenu level.
			if (UnityEngine.Application.loadedLevelName == "StartMenu") {
				int j = 0;
				UnityEngine.GameObject[] objects = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
				for (int len2 = objects.Length; j < len2; j++) {
					objects[j].SendMessage("AddToTargetList", go, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
			ShipList[TheCount] = go;
		}
	}		
	
	public virtual void AddSpawnPoints() {
		int i = 0;
		 RespawnPoints = new UnityEngine.Transform[transform.childCount] ;
		 IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext()) {
			object child = enumerator.Current;
			     if ( !( child is UnityEngine.Transform ) ) child = RuntimeServices.Coerce( child, typeof( UnityEngine.Transform )) ;
			 UnityEngine.Transform point = (UnityEngine.Transform) child;
			RespawnPoints[i] = point.transform;
			UnityRuntimeServices.Update( enumerator,  point) ;
			i++;
		}
		ShipList = new UnityEngine.GameObject[i];
	}
	
	public virtual void CheckShips() {
		for (int i = 0; i < UnityScript.Lang.Extensions.get_length(ShipList); i++) {
			// Unity's null test is also true for destroyed objects, so ships destroyed in play are
			// dropped here. Each removal rebuilds the array through a UnityScript Array.
			if (!ShipList[i]) {
				 UnityScript.Lang.Array ships = new UnityScript.Lang.Array(ShipList) ;
				ships.RemoveAt(i);
				ShipList = (UnityEngine.GameObject[]) ships.ToBuiltin(typeof(UnityEngine.GameObject));
			}
		}
	}
	
	public virtual IEnumerator StillAlive() {
		while (true) {
			CheckShips();
			if (UnityScript.Lang.Extensions.get_length(ShipList) == 0) {
				Spawn();
			}
			yield return new UnityEngine.WaitForSeconds(3);
		}
	}
	public virtual void Main() {
	}
}
