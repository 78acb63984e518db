/*
 * Keeps a fixed number of ships cycling between a point sampled in the child "SpacePos" volume and
 * one sampled in the child "ExitPos" volume, each ship in its own slot of several parallel arrays
 * indexed 0 to numberofShips-1. Start caches the sizes of the two child colliders, removes the
 * colliders, then calls StartAll, which sizes every per-slot array and launches two coroutines.
 * GenerateShipsRandomFirst fills each slot once, one per frame. MonitorShips checks all slots once
 * per second, steering ships with SetTargetDirection messages through MovingToStation, Docking and
 * MovingToExit. A ship within 20 units of its exit is destroyed, and its slot is refilled after
 * that slot's hold time.
 */
using System;
using System.Collections;
using UnityEngine;
using RuntimeServices = Boo.Lang.Runtime.RuntimeServices;

[Serializable]
public class SpacestationMoveToExit : MonoBehaviour
{
	/// <summary>
	/// Slot count; StartAll reallocates every per-slot array to this length, so changing it later
	/// without calling StartAll again leaves the arrays at the old size.
	/// </summary>
	public int numberofShips;

	public GameObject[] ShipPrefabs;

	public GameObject[] CargoShip;

	public Vector3[] SpaceExit;

	public Vector3[] ExitPos;

	public Vector3[] Destination;

	public float[] HoldTime;

	/// <summary>
	/// Time.time when the slot's ship began docking or when the slot began waiting to respawn;
	/// HoldTime is added to it to decide when either wait ends.
	/// </summary>
	protected float[] WaitingTime;

	protected bool[] WaitingToCreateNewShip;

	/// <summary>
	/// Lets a ship be sent its destination once per leg; it is cleared after sending and set again
	/// on docking and on respawn.
	/// </summary>
	protected bool[] IsControlable;

	/// <summary>
	/// Stays true until GenerateShipsRandomFirst has filled every slot, so MonitorShips does not
	/// treat slots not yet spawned as destroyed ships.
	/// </summary>
	protected bool FirstRun;

	/// <summary>
	/// Minimum (x) and maximum (y) for each slot's hold time in seconds.
	/// </summary>
	public Vector2 HoldTimeRange2;

	public TrafficStatus[] TraffStatus;

	public Vector3 ExitVect;

	public Vector3 StationVect;

	public SpacestationMoveToExit()
	{
		FirstRun = true;
	}

	public virtual void Start()
	{
		// Sizes are read before the colliders are destroyed, and GenerateRandomPos uses only these
		// cached values, so StartAll must run after these lines.
		ExitVect = transform.Find("ExitPos").collider.bounds.size;
		StationVect = transform.Find("SpacePos").collider.bounds.size;
		UnityEngine.Object.Destroy(transform.Find("ExitPos").collider);
		UnityEngine.Object.Destroy(transform.Find("SpacePos").collider);
		StartAll();
	}

	public virtual void StartAll()
	{
		CargoShip = new GameObject[numberofShips];
		SpaceExit = new Vector3[numberofShips];
		ExitPos = new Vector3[numberofShips];
		Destination = new Vector3[numberofShips];
		HoldTime = new float[numberofShips];
		WaitingTime = new float[numberofShips];
		TraffStatus = new TrafficStatus[numberofShips];
		IsControlable = new bool[numberofShips];
		WaitingToCreateNewShip = new bool[numberofShips];
		int i = 0;
		while (i < numberofShips)
		{
			WaitingToCreateNewShip[i] = false;
			IsControlable[i] = true;
			// One hold time per slot, drawn once and reused both for time spent docked and for the
			// respawn delay.
			HoldTime[i] = UnityEngine.Random.Range(HoldTimeRange2.x, HoldTimeRange2.y);
			i++;
		}
		StartCoroutine(GenerateShipsRandomFirst());
		StartCoroutine(MonitorShips());
	}

	public virtual IEnumerator GenerateShipsRandomFirst()
	{
		int i = 0;
		while (i < numberofShips)
		{
			// Random.Range with int bounds excludes the upper bound, so Length is passed to let
			// every prefab be picked; with a single prefab the range is (0,1) and index 0 is used.
			int length = ShipPrefabs.Length;
			int upper = Math.Abs(length);
			int MaxShipLastArrayItem = upper;
			int RandomShip = UnityEngine.Random.Range(0, MaxShipLastArrayItem);
			GameObject ShipObj = ShipPrefabs[RandomShip];
			SpaceExit[i] = GenerateRandomPos("Space");
			ExitPos[i] = GenerateRandomPos("Exit");
			// Draws 0 or 1 and casts it to TrafficStatus only to choose between the two spawn
			// placements below; the status is overwritten with MovingToStation after spawning.
			int SendToAdjPos = UnityEngine.Random.Range(0, 2);
			TraffStatus[i] = (TrafficStatus)SendToAdjPos;
			Vector3 RandomVect = default(Vector3);
			if (TraffStatus[i] != TrafficStatus.Docking)
			{
				Vector3 VectDirection = ExitPos[i] - SpaceExit[i];
				float Distance = Vector3.Distance(ExitPos[i], SpaceExit[i]);
				// The offset is 5% to 90% of the distance: with points 200 units apart, the ship
				// appears 10 to 180 units from ExitPos along the direction from the space point
				// towards the exit point.
				float RandomValue = UnityEngine.Random.Range(Distance * (5.0f / 100.0f), Distance * (90.0f / 100.0f));
				RandomVect = ExitPos[i] + VectDirection.normalized * RandomValue;
			}
			else
			{
				RandomVect = SpaceExit[i];
			}
			CargoShip[i] = (GameObject)UnityEngine.Object.Instantiate(ShipObj, RandomVect, Quaternion.identity);
			TraffStatus[i] = TrafficStatus.MovingToStation;
			// Spawns one ship per frame.
			yield return null;
			i++;
		}
		FirstRun = false;
		yield return null;
	}

	/// <summary>
	/// Any value other than "Space" samples the exit volume. Each axis is uniform within the cached
	/// size centred on the child's current position: a size of (40,10,20) at (100,0,0) gives x in
	/// 80..120, y in -5..5 and z in -10..10.
	/// </summary>
	public virtual Vector3 GenerateRandomPos(string coll)
	{
        float stationVectX = default(float);
        float stationVectY = default(float);
        float stationVectZ = default(float);
        Vector3 pos = default(Vector3);
		if (coll == "Space")
		{
            stationVectX = StationVect.x;
            stationVectY = StationVect.y;
            stationVectZ = StationVect.z;
			pos = transform.Find("SpacePos").position;
		}
		else
		{
            stationVectX = ExitVect.x;
            stationVectY = ExitVect.y;
            stationVectZ = ExitVect.z;
			pos = transform.Find("ExitPos").position;
		}
		return new Vector3(UnityEngine.Random.Range(pos.x - stationVectX / 2.0f, pos.x + stationVectX / 2.0f), UnityEngine.Random.Range(pos.y - stationVectY / 2.0f, pos.y + stationVectY / 2.0f), UnityEngine.Random.Range(pos.z - stationVectZ / 2.0f, pos.z + stationVectZ / 2.0f));
	}

	public virtual IEnumerator MonitorShips()
	{
		while (true)
		{
			int i = 0;
			while (i < numberofShips)
			{
				// Unity's null check makes a destroyed ship read false here, which is how a slot
				// learns its ship reached the exit.
				if ((bool)CargoShip[i])
				{
					// Once docked long enough the slot moves to the exit leg; IsControlable was
					// set true on docking, so the block below sends the new target.
					if (TraffStatus[i] == TrafficStatus.Docking && !(Time.time <= HoldTime[i] + WaitingTime[i]))
					{
						TraffStatus[i] = TrafficStatus.MovingToExit;
					}
					// HasReachedStation runs here and again below; either call can switch the slot
					// to Docking and record the time.
					if (TraffStatus[i] == TrafficStatus.MovingToStation && !HasReachedStation(CargoShip[i], SpaceExit[i], i))
					{
						Destination[i] = SpaceExit[i];
						if (IsControlable[i])
						{
							CargoShip[i].SendMessage("SetTargetDirection", Destination[i]);
							IsControlable[i] = false;
						}
						HasReachedStation(CargoShip[i], SpaceExit[i], i);
					}
					if (TraffStatus[i] == TrafficStatus.MovingToExit)
					{
						Destination[i] = ExitPos[i];
						if (IsControlable[i])
						{
							CargoShip[i].SendMessage("SetTargetDirection", Destination[i]);
							IsControlable[i] = false;
						}
						HasReachedExit(CargoShip[i], ExitPos[i], i);
					}
				}
				else
				{
					// WaitingToCreateNewShip keeps later one-second passes from starting a second
					// WaitForIt for the same empty slot.
					if (!WaitingToCreateNewShip[i] && !FirstRun)
					{
						StartCoroutine(WaitForIt(i));
					}
				}
				i++;
			}
			yield return new WaitForSeconds(1.0f);
		}
	}

	public virtual IEnumerator WaitForIt(int i)
	{
		// Polls every frame until HoldTime seconds have passed since this moment.
		WaitingTime[i] = Time.time;
		WaitingToCreateNewShip[i] = true;
		while (true)
		{
			if (!(Time.time <= HoldTime[i] + WaitingTime[i]))
			{
				GenerateNewCargoShip(i);
				WaitingToCreateNewShip[i] = false;
				yield break;
			}
			yield return null;
		}
	}

	public virtual void GenerateNewCargoShip(object i)
	{
		int length = ShipPrefabs.Length;
		int upper = Math.Abs(length);
		int MaxShipLastArrayItem = upper;
		int RandomShip = UnityEngine.Random.Range(0, MaxShipLastArrayItem);
		GameObject ShipObj = ShipPrefabs[RandomShip];
		SpaceExit[RuntimeServices.UnboxInt32(i)] = GenerateRandomPos("Space");
		ExitPos[RuntimeServices.UnboxInt32(i)] = GenerateRandomPos("Exit");
		// The new ship spawns at a fresh random point in the exit volume, separate from the stored
		// ExitPos it will later leave by.
		Vector3 SpawnPos = GenerateRandomPos("Exit");
		CargoShip[RuntimeServices.UnboxInt32(i)] = (GameObject)UnityEngine.Object.Instantiate(ShipObj, SpawnPos, Quaternion.identity);
		TraffStatus[RuntimeServices.UnboxInt32(i)] = TrafficStatus.MovingToStation;
		IsControlable[RuntimeServices.UnboxInt32(i)] = true;
	}

	public virtual void HasReachedExit(GameObject Ship, Vector3 Exit, int i)
	{
		float distance = Vector3.Distance(Ship.transform.position, Exit);
		// Within 20 units counts as arrived; destroying the ship empties the slot for MonitorShips
		// to refill.
		if (!(distance >= 20))
		{
			UnityEngine.Object.Destroy(Ship);
		}
	}

	public virtual bool HasReachedStation(GameObject Ship, Vector3 StationPos, int i)
	{
		float distance = Vector3.Distance(Ship.transform.position, StationPos);
		int final = 0;
		// Within 20 units the slot is marked as docking, its hold timer starts, and the one-time
		// target message is re-enabled for the exit leg; only this case returns true.
		if (!(distance >= 20))
		{
			TraffStatus[i] = TrafficStatus.Docking;
			WaitingTime[i] = Time.time;
			IsControlable[i] = true;
			final = 1;
		}
		return final != 0;
	}
}
