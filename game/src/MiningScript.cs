/*
 * Runs a drone's mining cycle. BecomeMiner starts a loop that runs every frame: it raycasts toward
 * the target and then either runs Mine or steers the ship toward the target. Mined amounts build
 * up per trade index in TradeAmount and in OnBoardMinerals. When MinerFull or DroppingOffMinerals
 * is set, DropOfMinerals sends the ship to the mother ship and unloads the cargo into the mother
 * ship's ShipCargo. Orders such as MineNearest and ClearTargetMiningData change the shared flags
 * between frames, and RayBool keeps the beam effects in step with mining.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class MiningScript : MonoBehaviour
{
	public GameObject Asteroid;
	public float MiningRate = 0.5f;
	public UnityScript.Lang.Array TradeName = new UnityScript.Lang.Array();
	/// <summary>
	/// Holds the cargo for each trade index, filled from the pair that the target's Mine returns,
	/// and is emptied after unloading. There are 50 slots, so returned indices must fall in 0..49.
	/// </summary>
	public int[] TradeAmount = new int[50];
	public int OnBoardMinerals;
	public int MaximumMinerals = 100;
	/// <summary>
	/// Starting at -10 lets the first pull happen at once.
	/// </summary>
	private float lastShot  = -10.0f;
	private object ShipScript;
	private object game;
	public bool MinerFull;
	public bool IsMining;
	public bool DroppingOffMinerals;
	public float DistanceFromAsteroid;
	public GameObject MotherShip;
	public Transform MiningRay;
	public GameObject DirtAndDust;
	/// <summary>
	/// These four values are the layer bits for layers 8, 2, 9 and 10. The constructor joins them
	/// into CombinedMask, and the raycast uses its complement to skip those layers.
	/// </summary>
	private int PlaneSelector = 256;
	private int IgnoreRaycast = 4;
	private int Bullet = 512;
	private int IgnoreColl = 1024;
	private int CombinedMask;
	
	public int StartMiningDist = 100;
	public float MinerRateMod = 1;
	private object AccessPoint;
	public bool ShowData;
	
	public MiningScript()
	{
		CombinedMask = PlaneSelector | IgnoreRaycast | Bullet | IgnoreColl;
	}
	
	public virtual void Start()
	{
		TradeName = TradeStuff.TradeName;

		// Replaces the prefab reference with a hidden instance parented to the ship, so RayBool
		// moves this copy.
		DirtAndDust = (GameObject) UnityEngine.Object.Instantiate(DirtAndDust, this.transform.position, Quaternion.identity);
		DirtAndDust.SetActive(false);
		DirtAndDust.transform.parent = this.transform;

		ShipScript = this.transform.GetComponent("SpaceShip");
		if (!(Component) ShipScript)
		{
			ShipScript = this.transform.GetComponent("Fighter");
		}

		if(!MiningRay)
		{
			MiningRay = this.transform.Find("Mining Ray");
		}

		MiningRay.light.active = false;
	}
	
	/// <summary>
	/// For lvl 2 the factor is 2.3, so MiningRate 0.5 becomes about 0.217 and MaximumMinerals 100
	/// becomes 230. Levels of 0 or less change nothing, and each call compounds on the current
	/// values.
	/// </summary>
	public virtual void SetLevel(int lvl)
	{
		if (lvl > 0)
		{
			MiningRate /= lvl*1.15f;
			
			MaximumMinerals = (int) (MaximumMinerals * (lvl*1.15f));
		}
	}
	
	/// <summary>
	/// When no mother ship is assigned, it is taken from the Drone component, which Mine and
	/// FindNearestType need.
	/// </summary>
	public virtual void BecomeMiner()
	{
		StartCoroutine("DoMiningLoop");
		if(!MotherShip)
		{
			MotherShip = ((Drone) GetComponent(typeof(Drone))).MotherShip;
		}
	}
	
	public virtual void StopBeingMiner()
	{
		print("Stop Being Miner");
		// StopAllCoroutines also ends a Mine or DropOfMinerals step that is still running.
		StopCoroutine("DoMiningLoop");
		StopAllCoroutines();
		ClearTargetMiningData();
	}
	
	/// <summary>
	/// Each pass waits on Mine or DropOfMinerals when either runs, so the later checks in that pass
	/// happen only after the step ends.
	/// </summary>
	public virtual IEnumerator DoMiningLoop()
	{
		while (true)
		{
			
			if (Input.GetButtonDown("DockOrder") && ((SpaceShip) GetComponent(typeof(SpaceShip))).ShipSelected)
			{
				this.SendMessage("ClearTargetMiningData", SendMessageOptions.DontRequireReceiver);
				
				print("d mining");
			}
			if (Input.GetButtonDown("ReturnOrder") && ((SpaceShip) GetComponent(typeof(SpaceShip))).ShipSelected)
			{
				DroppingOffMinerals = true;
				print("r");
			}
			if (Asteroid && IsMining)
			{

				// RayCastDist stays at 1000 unless the ray hits the target itself or a collider
				// whose rigidbody belongs to it. An object in between therefore blocks mining.
				float RayCastDist = 1000;
				Vector3 AsteroidDir = Asteroid.transform.position - transform.position;
				AsteroidDir.Normalize();
				
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast((this.transform.position + this.transform.forward*3), AsteroidDir, out hit, 100, ~CombinedMask))
				{
					if (hit.collider.gameObject == Asteroid)
					{
						RayCastDist = hit.distance;
					}
					else if (hit.collider.attachedRigidbody && hit.collider.attachedRigidbody.gameObject == Asteroid)
					{
						RayCastDist = hit.distance;
					}
					
				}
				
				// With a hit at 40 units, StartMiningDist at 100 and space left, the beam goes on
				// at the hit point and one Mine step runs. A miss leaves 1000, so the ship is
				// steered toward the target instead.
				if(RayCastDist < StartMiningDist && !MinerFull)
				{
					RayBool(true, hit.point);
					yield return StartCoroutine(Mine());
				}
				else
				{
					this.transform.SendMessage("SetTargetDirectionObj", Asteroid);
					RayBool(false, this.transform.position);
				}
				
			}
			else
			{
				RayBool(false, this.transform.position);
			}
			
			if (MinerFull == true)
			{
				RayBool(false, this.transform.position);
				DroppingOffMinerals = true;
			}
			
			if (DroppingOffMinerals == true)
			{
				RayBool(false, this.transform.position);
				yield return StartCoroutine(DropOfMinerals());
			}
			
			if (Asteroid && IsMining && Asteroid.tag != "Minerable" && Asteroid.tag != "Wreck")
			{
				SetTargetAsteroid(FindNearestType("Minerable"));
			}
			
			if (!Asteroid)
			{
				DockWithMotherShip2();
			}
			
			yield return null;
		}
				
	}
	
	public virtual void MineNearest()
	{
		((Drone) transform.GetComponent(typeof(Drone))).ChangeDroneType(DroneTypes.Mining);
		IsMining = true;
		DroppingOffMinerals = false;
		SetTargetAsteroid(FindNearestType("Minerable"));
	}
	
	public virtual void ReturnToMotherShip()
	{
		print("Return to mother");
		ClearTargetMiningData();
		DroppingOffMinerals = true;
	}
	
	/// <summary>
	/// The assignment after SetTargetAsteroid keeps go as the target even when go is null,
	/// replacing any Wreck that call found.
	/// </summary>
	public virtual void MineAsteroid(GameObject go)
	{
		((Drone) transform.GetComponent(typeof(Drone))).ChangeDroneType(DroneTypes.Mining);
		SetTargetAsteroid(go);
		Asteroid = go;
		IsMining = true;
		DroppingOffMinerals = false;
	}
	
	public virtual void ReturnMinerals()
	{
		print("Return minerals");
		DroppingOffMinerals = true;
	}
	
	public virtual void ClearTargetMiningData()
	{
		print("Clearing Target mining data");
		RayBool(false, this.transform.position);
		Asteroid = null;
		IsMining = false;
	}
	
	public virtual void SetDirection(Vector3 Dest)
	{
		print("SetDirection");
		ClearTargetMiningData();
		StopBeingMiner();
	}
	
	public virtual void SetTargetDirection(Vector3 Dest)
	{
		print("SetTargetDirection");
		ClearTargetMiningData();
		StopBeingMiner();
	}
	
	public virtual IEnumerator Mine()
	{
		Component AsteroidScript = default(Component);
		this.transform.SendMessage("StopMoving");
		this.transform.SendMessage("LookAt", Asteroid.transform.position);
		if (Asteroid.tag != "Minerable" && Asteroid.tag != "Wreck")
		{
			yield return null;
			yield break;
		}
		if (Asteroid.tag == "Minerable")
		{
			AsteroidScript = Asteroid.GetComponent("MiningAsteroid");
			
		}
		
		if (!AsteroidScript)
		{
			AsteroidScript = Asteroid.GetComponent("WreckMineable");
		}
		
		if (OnBoardMinerals < MaximumMinerals)
		{
			// With the mother ship's miner perk, the interval shrinks by the value at index 19 of
			// PerkBonusString; otherwise the modifier resets to 1.
			if(((ShipStats) MotherShip.GetComponent(typeof(ShipStats))).Perks.MinerBool)
			{
				MinerRateMod = 1-PerkHandler.PerkBonusString[19];
			}
			else
			{
				MinerRateMod = 1;
			}
			
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(AsteroidScript, "MineRateMod")))
			{
				MinerRateMod *= Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(AsteroidScript, "MineRateMod"));
			}
			
			// With MiningRate 0.5, a modifier of 1 and lastShot at 10, the next pull comes once
			// Time.time passes 10.5.
			if (Time.time > MiningRate*MinerRateMod + lastShot)
			{
				// The returned x is the trade index and y is the amount added both to that slot
				// and to OnBoardMinerals.
				Vector2 MineArray = (Vector2) UnityScript.Lang.UnityRuntimeServices.Invoke(AsteroidScript, "Mine", new object[0], typeof(MonoBehaviour));
				TradeAmount[(int)MineArray.x] = (int) (TradeAmount[(int)MineArray.x]+MineArray.y);
				OnBoardMinerals = (int) (OnBoardMinerals + MineArray.y);
				lastShot = Time.time;
				// Only an exact match sets MinerFull here. A load that goes past the limit is
				// caught on the next step by the else branch.
				if (OnBoardMinerals == MaximumMinerals)
				{
					MinerFull = true;
				}
			}
			
		}
		else
		{
			MinerFull = true;
		}
		
		yield return null;
		
	}
	
	/// <summary>
	/// Stat switches the ray object, line, light, dust and sound together. The endpos value is
	/// where the beam ends and where the dust sits, facing the ship.
	/// </summary>
	public virtual void RayBool(bool Stat, Vector3 endpos)
	{
		if(!MiningRay)
		{
			MiningRay = this.transform.Find("Mining Ray");
		}
		
		MiningRay.gameObject.SetActive(Stat);
		LineRenderer Ray = (LineRenderer) MiningRay.GetComponent(typeof(LineRenderer));
		Ray.SetPosition(0, MiningRay.transform.position);
		Ray.SetPosition(1, endpos);
		
		Ray.renderer.enabled = Stat;
		MiningRay.light.enabled = Stat;
		DirtAndDust.SetActive(Stat);
		DirtAndDust.transform.position = endpos;
		DirtAndDust.transform.LookAt(transform);
		if (MiningRay.audio)
		{
			if (Stat)
			{
				if (!MiningRay.audio.isPlaying)
				{
					MiningRay.audio.Play();
				}
				
			}
			else
			{
				MiningRay.audio.Stop();
			}
			
		}
	}
	
	public virtual void Update()
	{
		if (Asteroid)
		{
			DistanceFromAsteroid = Vector3.Distance(Asteroid.transform.position, transform.position);
		}
		else
		{
			DistanceFromAsteroid = 1000;
		}
		
	}
	
	public virtual void StartMining()
	{
		SetTargetAsteroid(FindNearestType("Minerable"));
	}
	
	/// <summary>
	/// A null Target falls back to the nearest Wreck. If none is found either, the miner heads back
	/// to unload; otherwise mining is switched on.
	/// </summary>
	public virtual void SetTargetAsteroid(GameObject Target)
	{
		Asteroid = Target;
		if(!Asteroid)
		{
			Asteroid = FindNearestType("Wreck");
		}
		
		if (Asteroid == null)
		{
			DroppingOffMinerals = true;
		}
		else
		{
			IsMining = true;
		}
		
	}
	
	public virtual IEnumerator DropOfMinerals()
	{
		// The return order goes out every pass; unloading happens only within 17 units of the
		// spawn point.
		// The order goes to the ship script alone (none: no receiver, as before); this script's own
		// SetTargetDirection is a player's order that stops mining.
		if ((Component) ShipScript)
			UnityRuntimeServices.Invoke(ShipScript, "SetTargetDirection", new object[] { MotherShip.transform.Find("DroneSpawnPosition").position }, typeof(MonoBehaviour));
		// IsMining stays false while returning, so the mining branch is skipped until
		// SetTargetAsteroid turns it back on after unloading.
		DroppingOffMinerals = true;
		IsMining = false;
		if (MotherShip)
		{
			float dist = Vector3.Distance(this.transform.position, MotherShip.transform.Find("DroneSpawnPosition").position);
			
			if(dist < 17 && DroppingOffMinerals)
			{
				print("Dropping of minerals2");
				for (int i = 0; i < TradeAmount.Length; i++)
				{
					if (TradeAmount[i] > 0)
					{
						// Each non-empty index goes to the mother ship's cargo through its own
						// ChangeAmount coroutine, started on this script.
						StartCoroutine(((ShipCargo) MotherShip.GetComponent(typeof(ShipCargo))).ChangeAmount(TradeAmount[i], i));
						if(this.transform.tag == "Player")
						{
							if(GameObject.Find("SteamStuff"))
							{
								GameObject.Find("SteamStuff").SendMessage("Mining", new UnityScript.Lang.Array(new object[]{TradeAmount[i], i}), SendMessageOptions.DontRequireReceiver);
							}
						}
					}
					
				}
				
				int index = 0;
				for (int length = TradeAmount.Length; index < length; index++)
				{
					TradeAmount[index] = 0;
				}
				
				OnBoardMinerals = 0;
				print("Minerals Dropped off");
				MinerFull = false;
				DroppingOffMinerals = false;
				// Resuming the same target turns IsMining back on. With no target, the loop's next
				// pass sends the ship to dock.
				if (Asteroid)
				{
					SetTargetAsteroid(Asteroid);
				}
			}
		}
		
		yield return null;
	}
	
	public virtual void MoveTowardsTarget(Vector3 Target)
	{
		IsMining = false;
		Asteroid = null;
	}
	
	/// <summary>
	/// Finds the nearest object with the tag that is within 10000 units of this ship and within the
	/// mother ship's RadarRange of the mother ship. A Wreck also needs a WreckMineable component,
	/// and the method returns null when nothing qualifies.
	/// </summary>
	public virtual GameObject FindNearestType(string Type)
	{
		GameObject[] p = GameObject.FindGameObjectsWithTag(Type);
		GameObject Closest = null;
		
		int Dist = 10000;
		
		if (p != null)
		{
			foreach (GameObject go in p)
			{
				Vector3 direction = transform.position - go.transform.position;
				float MothetDist = Vector3.Distance(MotherShip.transform.position, go.transform.position);
				float RadarRange = ((ShipStats)MotherShip.GetComponent(typeof(ShipStats))).RadarRange;
				
				if (direction.magnitude < Dist && MothetDist <= RadarRange)
				{
					if(Type == "Wreck")
					{
						if ((WreckMineable)go.GetComponent(typeof(WreckMineable)))
						{
							Closest = go;
							// The stored distance is truncated to an int. A best match at 42.7 is
							// stored as 42, so a later object at 42.3 does not replace it.
							Dist = (int) direction.magnitude;
						}
					}
					else
					{
						Closest = go;
						Dist = (int) direction.magnitude;
					}
					
				}
			}
		}
		else if (p == null)
		{
			print("Type : " + Type + " not Found");
			return null;
			
		}
		
		return Closest;
	}
	
	/// <summary>
	/// Works like FindNearestType, but searches objects of Tag whose ShipStats type equals Name,
	/// within 100000 units and with no radar limit.
	/// </summary>
	public virtual GameObject FindNearestTypeGameObjectByTag(string Tag, string Name)
	{
		GameObject[] p = GameObject.FindGameObjectsWithTag(Tag);
		GameObject Closest = null;

		int Dist = 100000;
		
		if (p != null)
		{
			foreach (GameObject go in p)
			{
				ShipStats Stats = (ShipStats) go.transform.GetComponent(typeof(ShipStats));
				if(Name == Stats.GetShipType())
				{
					Vector3 direction = transform.position - go.transform.position;
					if (direction.magnitude < Dist)
					{
						Closest = go;
						Dist = (int) direction.magnitude;
					}
				}
			}
		}
		else if (p == null)
		{
			print("Type : " + typeof(Type) + " not Found");
			return null;
			
		}
		
		return Closest;
	}
	
	public virtual void DockWithMotherShip2()
	{
		SendMessage("DockWithMotherShip");
	}
	
	public virtual void OnGUI()
	{
		if(ShowData)
		{
			ShowDataGUI();
		}
	}
	
	public virtual void ShowDataGUI()
	{
		int OffsetX = -140;
		int OffSetY = 40;
		
		int Width = 200;
		int Height = 250;
			
		int ScreenPosX = 0;
		int ScreenPosY = 0;
			
		Camera MainCam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		
		ScreenPosX = (int) Mathf.Floor(MainCam.WorldToScreenPoint(transform.position).x + OffsetX);
		// The y value is flipped because WorldToScreenPoint counts from the bottom of the screen
		// while GUI areas count from the top.
		ScreenPosY = (int) Mathf.Floor(Screen.height - (MainCam.WorldToScreenPoint(transform.position).y) - OffSetY);
		
		GUILayout.BeginArea(new Rect(ScreenPosX, ScreenPosY, Width, Height));
		
		
		GUILayout.Label("Cargo : " + OnBoardMinerals + "/" + MaximumMinerals, GUILayout.Width(150));
		
		
		GUILayout.EndArea();
	}
	
	public virtual void OnMouseOver()
	{
		if(Application.loadedLevelName != "SolarSystem")
		{
			ShowData = true;
		}
	}
	
	/// <summary>
	/// Hides the cargo label one second after the pointer leaves.
	/// </summary>
	public virtual IEnumerator OnMouseExit()
	{
		yield return new WaitForSeconds(1);
		ShowData = false;
	}
	
}
