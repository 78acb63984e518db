/*
 * Every 20 seconds rolls a number from 0 to 100 and, when it is at most ChanceOfEncounter, spawns
 * a random pirate ship 150 units from the player fleet. The ship is wrapped in a new fleet object
 * under the Fleets group, given mover, radar and trigger components, and sent toward the player
 * fleet. After a spawn it waits another 20 seconds, so spawns are at least 40 seconds apart.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RandomEncounterGenerator : MonoBehaviour
{
	public GameObject[] AvailablePirateShips;
	public float ChanceOfEncounter;
	
	public RandomEncounterGenerator()
	{
		ChanceOfEncounter = 25f;
	}

	public virtual void Start()
	{
		StartCoroutine(GenerateRandomPirateFleet());
	}

	public virtual IEnumerator GenerateRandomPirateFleet()
	{
		do
		{
			yield return new WaitForSeconds(20);
			float randomNumb = Random.Range(0f, 100f);
			print(randomNumb);
			// With the default 25, about one roll in four spawns a fleet.
			if (randomNumb <= ChanceOfEncounter)
			{
				// The integer overload excludes the maximum, so the index runs from 0 to Length -
				// 1.
				int PirateShipIndex = Random.Range(0, AvailablePirateShips.Length);
				GameObject Target = GameObject.FindGameObjectWithTag("PlayerFleet");
				Ray ray = new Ray(Target.transform.position, transform.forward);
				// The y component is 0, so the direction is horizontal. Ray normalizes it, so
				// (1,0,1) becomes about (0.707,0,0.707) and GetPoint(150) lands 150 units away.
				ray.direction = new Vector3(Random.Range(-1f,1f), 0f, Random.Range(-1f,1f));
				var NewPosition = ray.GetPoint(150f);
				print(Vector3.Distance(NewPosition, Target.transform.position));
				var AttackShip = (GameObject)Object.Instantiate(AvailablePirateShips[PirateShipIndex], NewPosition, Quaternion.identity);
				AttackShip.name = AvailablePirateShips[PirateShipIndex].name;
				var Fleet = new GameObject();
				Fleet.name = AttackShip.name + "Fleet";
				Fleet.transform.position = AttackShip.transform.position;
				AttackShip.transform.parent = Fleet.transform;
				Fleet.transform.parent = GameObject.FindGameObjectWithTag("Fleets").transform;
				Fleet.AddComponent("FleetScript");
				Fleet.AddComponent(typeof(Rigidbody));
				Fleet.rigidbody.isKinematic = true;
				Fleet.rigidbody.useGravity = false;
				BoxCollider coll = (BoxCollider)(Fleet.AddComponent(typeof(BoxCollider)) as BoxCollider).collider;
				coll.size = new Vector3(15, 15, 15);
				coll.isTrigger = true;
				var StarShipSS = (StarShipSolarSystem)Fleet.AddComponent("StarShipSolarSystem");
				// Its radar, whose range places an attacking fleet in the combat (GameControlSolarM.StartCombat).
				Fleet.AddComponent("ShipRadarSolarSystem");
				StarShipSS.SetSpeed(12f);
				// Only the fleet's components stay active, because the ship's own scripts and
				// colliders are switched off.
				foreach (var mono in AttackShip.GetComponentsInChildren(typeof(MonoBehaviour)))
				{
					(mono as MonoBehaviour).enabled = false;
				}
				foreach (var col in AttackShip.GetComponentsInChildren(typeof(Collider)))
				{
					(col as Collider).enabled = false;
				}
				// The orders wait a frame for the fleet's mover to start: its Start clears the destination and target.
				yield return null;
				Fleet.SendMessage("MoveDestination", GameObject.FindGameObjectWithTag("PlayerFleet"));				
				Fleet.SendMessage("Target", GameObject.FindGameObjectWithTag("PlayerFleet"));
				// Shrinks the whole fleet, ship included, to a fifth of its size.
				Fleet.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
				yield return new WaitForSeconds(20);
			}
		} while(true);
	}
}
