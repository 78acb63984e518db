/*
 * Tears down a ship when it is destroyed, or only powers it down for a while. `Start` caches the
 * unit manager, XP award, drop list and ship stats. `Destruction` is the coroutine that drives
 * everything, and it runs only once per object. When the ship is to be destroyed, it gives awards,
 * removes the ship from unit lists and waits for explosions. It then spawns a big explosion,
 * debris and module loot, releases cargo, may leave a wreck and finally destroys the object.
 * `Shipst` must be set before `Destruction`, `DisabledCount`, `CreateDebris` or
 * `NotifyDestruction` run, because each reads it without a null check.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpaceShipDestroyed : MonoBehaviour {

	/// <summary>
	/// Wreck prefabs. At most one is picked at random and spawned where the ship was.
	/// </summary>
	public Transform[] Wreck;
	public GameObject[] Bigexplosion;
	/// <summary>
	/// When set, its explosions are detonated and the destruction waits until they finish;
	/// otherwise it waits a fixed 0.2 seconds.
	/// </summary>
	public Transform ExplosionHandler;
	public bool DestroyStart = false;
	/// <summary>
	/// When true, `Destruction` only powers the ship down for `TimeDisabled` seconds and then
	/// restores `PercentBackFromDisabled` percent of its hit points; the object is not destroyed.
	/// </summary>
	public bool DisabledOnDestruction = false;
	public float TimeDisabled = 30f;
	public float PercentBackFromDisabled = 30f;
	public UnitManager UnitManag;
	public XPAward XPA;
	public DropOnDestruction DropAbles;
	public float EjectPercentage = 50f;
	public ShipStats Shipst;
	public bool DoCreateDebris = true;
	public bool CaptainEscapePod = false;
	public float DestructionObjDelay;
	/// <summary>
	/// The wreck spawns only when `Random.Range(0, 100)`, which returns 0 to 99, exceeds this
	/// value. With 25, the values 26 to 99 (74 of 100) give a wreck.
	/// </summary>
	public int totalDestructchance = 25;
	public bool DoDropModules = true;
	/// <summary>
	/// Zero means the first module eject picks a random direction and stores it here. A non-zero
	/// value is read as a local direction relative to the ship.
	/// </summary>
	public Vector3 ModuleSpecificDropDirection = Vector3.zero;

	/// <summary>
	/// Components are looked up by object name ("UnitManager", "DropAbles"); a missing object
	/// leaves the matching field null.
	/// </summary>
	public virtual void Start () {
		if (GameObject.Find("UnitManager"))
			UnitManag = (UnitManager)(GameObject.Find("UnitManager").GetComponent(typeof(UnitManager)));
		
		XPA = (XPAward)transform.GetComponent(typeof(XPAward));
		
		if (transform.Find("DropAbles"))
			DropAbles = (DropOnDestruction)(transform.Find("DropAbles").GetComponent(typeof(DropOnDestruction)));
		Shipst = (ShipStats)transform.GetComponent(typeof(ShipStats));
	}

	public virtual IEnumerator DisabledCount() {
		SendMessage("PowerDownAllModules", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(TimeDisabled);
		// Hit points are set, not added: with 30 percent and 200 max hit points the ship comes
		// back with 60, truncated to an int.
		Shipst.HitPoints = (int)((PercentBackFromDisabled/100)*Shipst.MaxHitpoints);
		SendMessage("PowerUpAllModules", SendMessageOptions.DontRequireReceiver);
	}

	public virtual IEnumerator Destruction (int damage) {
		int Language = 0;
		// The stored language index picks the notification text; indexes other than 0, 1 and 2
		// leave the message null.
		Language = PlayerPrefs.GetInt("Language", Language);
		string message = null;
		
		// `DestroyStart` makes repeated calls do nothing. It is not reset in this class, even
		// after a disable period.
		if (!(DestroyStart)) {
			print((name + " destroyed"));
			DestroyStart = true;
			
			// Only player ships whose `ShipType` converts to an int above 2 post a GUI
			// notification.
			if ((transform.tag == "Player") && ((int)Shipst.ShipType > 2)) {
				Transform Notifier = GameObject.Find("Gui").transform.Find("NotifierQ");
				if (Notifier) {
					if (Language == 0)
						message = Shipst.Name +" has been destroyed";
					if (Language == 1)
						message = Shipst.Name +" wurde zerst" + "\u00f6"+"rt";
					if (Language == 2)
						message = ("Корабль" + Shipst.Name) +"уничтожен";
					((NotifierQueuer)Notifier.transform.GetComponent(typeof(NotifierQueuer))).AddMessageToQueue(message, string.Empty);
				}
			}
			if ((Drone)transform.GetComponent(typeof(Drone)))
				((Drone)transform.GetComponent(typeof(Drone))).DroneDestroyed();
			
			BroadcastMessage("ActionDroneDestroyed", SendMessageOptions.DontRequireReceiver);
			if (transform.Find("AudioForOrders"))
				transform.Find("AudioForOrders").SendMessage("ShipDestroyedFunc", SendMessageOptions.DontRequireReceiver);
			if (transform.Find("AudioForOrders")) {
				transform.Find("ExteriorModules").BroadcastMessage("RemoveShoot", SendMessageOptions.DontRequireReceiver);
				transform.Find("ExteriorModules").BroadcastMessage("removeLaserParticleEffect", SendMessageOptions.DontRequireReceiver);
			}
			
			// The disable path starts its own coroutine and skips all loot, award and removal
			// steps below.
			if (DisabledOnDestruction)
				StartCoroutine(DisabledCount());
			else {
				if (DropAbles)
					StartCoroutine(DropAbles.DropItems());
				
				// `DynamicIsland` is reused as scratch for several unrelated objects: the AI
				// object, the game control object, the explosion prefab and the wreck prefab.
				GameObject DynamicIsland = null;
				if ((KillAward)transform.GetComponent(typeof(KillAward)))
					((KillAward)transform.GetComponent(typeof(KillAward))).GiveAward();
				if (XPA)
					XPA.AwardXP();
				if (UnitManag) {
					UnitManag.ClearUnitFromList(gameObject);
					UnitManag.MarkAsNotToLoad(transform);
				}
				if (transform.tag == "Enemy") {
					DynamicIsland = GameObject.Find("AI");
					if (DynamicIsland)
						DynamicIsland.SendMessage("ClearUnitFromList", gameObject);
				}
				DynamicIsland = GameObject.FindGameObjectWithTag("GameControl");
				if (DynamicIsland)
					DynamicIsland.SendMessage("RemoveMeFromList", gameObject, SendMessageOptions.DontRequireReceiver);
				
				if (ExplosionHandler) {
					ExplosionHandler.SendMessage("DetonateAll", SendMessageOptions.DontRequireReceiver);
					// Waits for the longest explosion, `highest`, plus half a second, so the ship
					// stays in place while its explosions play.
					yield return new WaitForSeconds(((ExplosionScriptManager)ExplosionHandler.GetComponent(typeof(ExplosionScriptManager))).highest + 0.5f);
				} else
					yield return new WaitForSeconds(0.2f);
				
				bool Nuke = false;
				if (Bigexplosion.Length > 0) {
					// The int overload of `Random.Range` excludes the upper bound, so every index
					// of `Bigexplosion` can be chosen.
					DynamicIsland = Bigexplosion[UnityEngine.Random.Range(0, Bigexplosion.Length)];
					Instantiate(DynamicIsland, transform.position, transform.rotation);
					
					// A prefab whose name contains "Nuke" adds one extra second before the ship
					// object is destroyed.
					if (DynamicIsland.name.Contains("Nuke"))
						Nuke = true;
				}
				
				if (DoCreateDebris)
					CreateDebris();
				if (DoDropModules)
					DropModules();
				
				ShipCargo SC = (ShipCargo)transform.GetComponent("ShipCargo");
				if (SC)
					SC.DestructionAndReleaseCargo();
				if ((bool)transform.GetComponent(typeof(PickupLoot)))
					((PickupLoot)transform.GetComponent(typeof(PickupLoot))).enabled = false;
				
				BroadcastMessage("ActionDroneDestroyed", SendMessageOptions.DontRequireReceiver);
				
				// Debris, module loot and cargo are already out when this delay starts; the wreck
				// appears only after it.
				yield return new WaitForSeconds(DestructionObjDelay);
				GameObject NewWreck = null;
				if (Wreck.Length > 0) {
					if (UnityEngine.Random.Range(0, 100) > totalDestructchance) {
						DynamicIsland = Wreck[UnityEngine.Random.Range(0, Wreck.Length)].gameObject;
						if (DynamicIsland) {
							NewWreck = (GameObject)Instantiate(DynamicIsland, transform.position, transform.rotation);
							NewWreck.name = DynamicIsland.name;
							if ((ObjectStructure)NewWreck.gameObject.GetComponent(typeof(ObjectStructure)))
								((ObjectStructure)NewWreck.gameObject.GetComponent(typeof(ObjectStructure))).debrisMult = (int)Shipst.ShipType;
							// Copying mass and velocities lets the wreck keep drifting and
							// spinning the way the ship was.
							if ((bool)NewWreck.rigidbody) {
								NewWreck.rigidbody.mass = transform.rigidbody.mass;
								NewWreck.rigidbody.velocity = transform.rigidbody.velocity;
								NewWreck.rigidbody.angularVelocity = transform.rigidbody.angularVelocity;
							}
							
							// Requires a `SpaceShip` component on this ship; its selected material
							// is passed on so the wreck looks the same.
							int mat = ((SpaceShip)transform.GetComponent(typeof(SpaceShip))).SelectedMaterial;
							
							NewWreck.BroadcastMessage("SetCustomMaterial", mat, SendMessageOptions.DontRequireReceiver);
							
							Component[] sos1 = NewWreck.GetComponentsInChildren(typeof(ObjectStructure));
							// Every structure piece of the wreck takes the killing damage after 3
							// seconds and is marked to destruct on a timer.
							for (int Num = 0; Num < sos1.Length; Num++) {
								ObjectStructure structure = (ObjectStructure)sos1[Num].GetComponent(typeof(ObjectStructure));
								structure.StartCoroutine(structure.ApplyDelayedDamage(3f, damage));
								structure.MeshNumber = mat;
								structure.TimerDestruct = true;
							}
							
							if ((CombatLayerChanger)NewWreck.GetComponent(typeof(CombatLayerChanger)))
								((CombatLayerChanger)NewWreck.GetComponent(typeof(CombatLayerChanger))).VisibleOnStart = true;
						}
					}
				}
				
				if (Nuke) {
					yield return new WaitForSeconds(1f);
				}

				// Nothing after this runs for the ship, so every spawn and message must come
				// before it.
				Destroy(gameObject);
				
				yield break;
			}
		}
	}

	public virtual void CreateDebris () {
		UnityEngine.Object[] objectToLoad = Resources.LoadAll("Debris", typeof(GameObject));
		// A `ShipType` of 0 counts as size 1.
		int shipsize = unchecked((int)Shipst.ShipType);
		
		if (shipsize == 0)
			shipsize = 1;
		// The int `Range(-1, 2)` returns -1, 0 or 1, so after the decrement the count is -size-1,
		// -1 or size-1. A size 3 ship rolling 1 makes 2 pieces; size 0 or 1 never makes debris.
		int PiecesToCreate = UnityEngine.Random.Range(-1, 2) * shipsize;
		PiecesToCreate--;
		if (PiecesToCreate <= 0)
			return;
		for (int i = 0; i < PiecesToCreate; i++) {
			// The "Debris" resources folder must hold at least one GameObject for this index to be
			// valid.
			UnityEngine.Object DynamicIsland = objectToLoad[UnityEngine.Random.Range(0, objectToLoad.Length)];
			UnityEngine.Object Clone = Instantiate(DynamicIsland, transform.position, transform.rotation);
			GameObject Wd = (GameObject)Clone;
			Wd.transform.collider.enabled = false;
			Wd.name = "Debris";
			// The value lies between -1 and 5*size-1. Positive values become the loot amount;
			// otherwise the piece loses its `SaveGameID` and, only in that case, its `Loot`.
			int RandInt = UnityEngine.Random.Range(-1, 5 * shipsize);
			Wd.AddComponent("Loot");
			Loot Lt = (Loot)Wd.GetComponent(typeof(Loot));
			Lt.TimerDesctruct = true;
			Lt.TradeTypeNumber = 1;
			Wd.SendMessage("ActivateColliders");
			if (RandInt > 0)
				Lt.Amount = RandInt;
			else {
				if (Wd.GetComponent(typeof(SaveGameID))) {
					Destroy(Wd.GetComponent(typeof(SaveGameID)));
					if (Wd.GetComponent(typeof(Loot)))
						Destroy(Wd.GetComponent(typeof(Loot)));
				}
			}
			// Each axis offset is an int from -10 to 9. The push is normalized to a magnitude of
			// 1000 and applied at a randomly offset point, so pieces also spin.
			Vector3 Direction = Wd.rigidbody.transform.position - new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10));
			Wd.rigidbody.AddForceAtPosition(Direction.normalized * 1000, transform.position - new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10)));
		}
	}

	public virtual void DropModules () {
		Transform ExteriorModulesTransform = transform.Find("ExteriorModules");
		Transform InteriorModulesTransform = transform.Find("InteriorModules");
		int Num;
		int Length;
		
		// An exterior module at or below half structure is passed on with 30 percent chance, while
		// a healthier one is always passed on. `CreateModuleLootAndEject` then keeps only about 30
		// percent of these, giving about 9 percent and 30 percent overall.
		if (ExteriorModulesTransform) {
			Num = 0;
			Component[] allModulesExt = ExteriorModulesTransform.GetComponentsInChildren(typeof(ModuleBase));
			Length = allModulesExt.Length;
			for (; Num < Length; ++Num) {
				if (((ModuleBase)allModulesExt[Num])) {
					if (((ModuleBase)allModulesExt[Num]).StructurePerc <= 0.5f) {
						if (UnityEngine.Random.Range(0f, 1f) < 0.3f) {
							CreateModuleLootAndEject(((ModuleBase)allModulesExt[Num]).transform);
						}
					} else
						CreateModuleLootAndEject(((ModuleBase)allModulesExt[Num]).transform);
				}
			}
		}
		
		if (InteriorModulesTransform) {
			Num = 0;
			Component[] allModules = InteriorModulesTransform.GetComponentsInChildren(typeof(ModuleBase));
			Length = allModules.Length;
			for (; Num < Length; ++Num) {
				// Interior modules count only when `LootAble`; damaged ones pass with 35 percent,
				// about 10.5 percent overall after the eject roll.
				if (((ModuleBase)allModules[Num]) && ((ModuleBase)allModules[Num]).LootAble) {
					if (((ModuleBase)allModules[Num]).StructurePerc <= 0.5f) {
						if (UnityEngine.Random.Range(0f, 1f) < 0.35f) {
							CreateModuleLootAndEject(((ModuleBase)allModules[Num]).transform);
						}
					} else
						CreateModuleLootAndEject(((ModuleBase)allModules[Num]).transform);
				}
			}
		}
	}

	public virtual void CreateModuleLootAndEject (Transform trans) {
		// Returns early in about 70 percent of calls, so most modules passed in are dropped
		// without loot.
		if (UnityEngine.Random.Range(0f, 1f) < 0.7f)
			return;
		
		GameObject Md = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
		Vector3 direction;
		
		if (Md.GetComponent(typeof(ModuleBase)))
			((ModuleBase)Md.GetComponent(typeof(ModuleBase))).Structure = UnityEngine.Random.Range(1, ((ModuleBase)Md.GetComponent(typeof(ModuleBase))).Structure);
		Md.name = "Loot";
		Md.transform.collider.enabled = false;
		((Loot)Md.GetComponent("Loot")).Module = true;
		((Loot)Md.GetComponent("Loot")).ModuleN = ((ModuleBase)trans.GetComponent(typeof(ModuleBase))).ModuleName;
		((Loot)Md.GetComponent("Loot")).TimerDesctruct = true;
		Md.SendMessage("ActivateColliders");
		// The real module is moved under the loot object and hidden, so it travels with the loot
		// instead of being destroyed with the ship.
		trans.parent = Md.transform;
		trans.gameObject.SetActive(false);
		// The random direction is written into the field, so later ejects from this ship take the
		// else branch and reuse it as a local direction.
		if (ModuleSpecificDropDirection == Vector3.zero) {
			int RandomModuleEjectDirection = UnityEngine.Random.Range(-10, 10);
			ModuleSpecificDropDirection = new Vector3(RandomModuleEjectDirection, RandomModuleEjectDirection, RandomModuleEjectDirection);
			ModuleSpecificDropDirection += new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(-0.2f, 0.2f), 0f);
			direction = Md.rigidbody.transform.position - ModuleSpecificDropDirection;
		} else
			direction = transform.TransformDirection(ModuleSpecificDropDirection);
		Debug.DrawRay(transform.position, -direction, Color.red, 3f);
		// `direction` is not normalized, so its length scales the launch speed.
		Md.rigidbody.velocity = direction * 30;
	}

	public virtual void NotifyDestruction () {
		float ShortestDistance = 1000000f;
		float DistanceToPlayerUnit = 0;
		float RadarRangeTemp = 0;
		GameObject CloserUnit = null;
		// Finds the nearest non-null player unit within radar range plus 100. It needs `UnitManag`
		// to be set.
		foreach (GameObject PlayerUnit in UnitManag.PlayerUnitsList) {
			if (PlayerUnit) {
				DistanceToPlayerUnit = Vector3.Distance(transform.position, PlayerUnit.transform.position);
				RadarRangeTemp = Shipst.RadarRange + 100;
				if (DistanceToPlayerUnit > RadarRangeTemp)
					continue;
				if (DistanceToPlayerUnit >= ShortestDistance)
					continue;
				ShortestDistance = DistanceToPlayerUnit;
				CloserUnit = PlayerUnit;
			}
		}
		
		// Only non-player ships report an enemy kill, and only to that nearest unit.
		if (((bool)CloserUnit) && (transform.tag != "Player"))
			CloserUnit.BroadcastMessage("EnemyDestroyed", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Draws the configured module drop direction in the editor, 15 units long.
	/// </summary>
	public virtual void OnDrawGizmos () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawRay(transform.position, transform.TransformDirection(ModuleSpecificDropDirection) * 15);
	}

}
