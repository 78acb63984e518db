/*
 * Drives a Unity rigidbody missile from launch to detonation. Start sets up sound, registration
 * with the UnitManager, a timed self-destruct and, for cluster rockets, hidden child missiles.
 * Each frame Update steers toward a fixed point or a predicted intercept on the target and sets
 * SpeedMod, which FixedUpdate then applies as forward thrust. Collisions, raycast hits, running
 * out of structure and the timeout all end in an explosion spawn followed by Kill. The exploding
 * flag makes sure only the first of these produces an explosion.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent (typeof (Rigidbody))]
public class Rocket : MonoBehaviour
{
	public MissType MissileType;
	public GameObject explosion;
	public float timeOut = 3.0f;
	public int lowDamage = 1;
	public int highDamage = 1;
	public float DamageMod = 1.0f;
	public int ExplosionRadius = 10;
	public bool TrackTarget = false;
	public float TrackTargetDelay = 1.0f;
	public float Trotation = 3.0f;
	public float Tspeed = 100.0f;
	public GameObject TTarget;
	public Transform Owner;
	public Transform OrgTurret = null;
	protected int poolnumber = -1;
	
	public int Structure = 5;
	public int OrgStructure = 5;
	public int EnergySignature = 5;
	
	public Vector3 EndPosition;
	public Vector3 fwd;
	
	public float DistanceToCluster = 50.0f;
	public GameObject ClusterMissile;
	public Transform[] ClusterMissiles;
	public GameObject CluserEffect;
	public int ClusterNumber = 4;
	
	protected Transform MyTransform;
	
	/// <summary>
	/// Layer bits for the plane-selector, built-in Ignore Raycast, bullet and ignore-collision
	/// layers. CombinedMask is the OR of all four, and CheckForProximitySphere inverts it.
	/// </summary>
	int PlaneSelector = 1 << 8;
	int IgnoreRaycast = 1 << 2;
	int Bullet = 1 << 9;
	int IgnoreColl = 1 << 10;
	int CombinedMask = (1 << 8) | (1 << 2) | (1 << 9) | (1 << 10);
	
	protected UnitManager UnitM;
	
	public string RocketTypeString = string.Empty;

	public float CollenableTime = 0.3f;
	
	public virtual IEnumerator Start()
	{
		// The collider stays off until EnableColl turns it back on after CollenableTime, so the
		// missile cannot hit anything right at its launch point. Mines return here with the
		// collider still off and skip all setup below.
		collider.enabled = false;
		
		if(MissileType == MissType.Mine)
			yield break;
		
		RocketTypeString = MissileType.ToString();
		audio.volume = PlayerPrefs.GetFloat("EffectVolume");
		
		StartCoroutine (EnableColl());
		
		// UnitM is resolved before AddToUnitManager runs, because that method does nothing while
		// UnitM is null.
		UnitM = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));

		AddToUnitManager();
		
		MyTransform = transform;
		TargetRandomColliderOnTarget();
		exploding = false;
		
		OrgStructure = Structure; 
		
		// Timeout self-destruct: if nothing else detonates the missile, Explode runs timeOut
		// seconds after launch.
		Invoke("Explode", timeOut);
		
		StartCoroutine (StartSound());
			
		if(MissileType == MissType.ClusterRocket)
		{
			ClusterMissiles = new Transform[ClusterNumber];
			
			for(int i = 0; i < ClusterNumber; i++)
			{
				// Each sub-missile is spawned at this rocket, hidden and parented so it travels
				// along with it. It inherits the target and owner. The yield spreads the spawning
				// over frames, one per frame.
				ClusterMissiles[i] = ((GameObject) Instantiate(ClusterMissile, transform.position, Quaternion.EulerAngles(Random.Range(45,90),Random.Range(45,90),0))).transform;
				ClusterMissiles[i].gameObject.SetActive(false);
				ClusterMissiles[i].parent = transform;
				((Rocket) ClusterMissiles[i].GetComponent(typeof(Rocket))).TrackRocket(TTarget);
				((Rocket) ClusterMissiles[i].GetComponent(typeof(Rocket))).SetOrigin(Owner, OrgTurret);
				yield return 0;
			}
		}
		
		// ClusterCode starts only after the loop finishes, so every ClusterMissiles entry is
		// filled by the time it reads them.
		if (MissileType == MissType.ClusterRocket)
			StartCoroutine(ClusterCode());
		if(TrackTargetDelay > 0)
			if(TrackTarget)
				StartCoroutine(HoldTracking());
		
		if(reduceTrot)
			Invoke("ReduceTrotation", ReduceTimedelay);
	}
	
	public virtual IEnumerator ClusterCode()
	{
		// The random wait of 0.5 to 1 second staggers the check. After that, distance to the
		// target is tested once per second.
		yield return new WaitForSeconds(Random.Range(0.5f, 1));
		
		while(1 ==1)
		{
			if(TTarget)
			{
				if(Vector3.Distance(transform.position, TTarget.transform.position) < DistanceToCluster)
				{
					for(int i = 0; i < ClusterNumber; i++)
					{
						ClusterMissiles[i].gameObject.SetActive(true);
						// Unparenting and activating the sub-missiles before Explode means they
						// survive when Kill destroys this object. They take this rocket's tag.
						ClusterMissiles[i].parent = null;
						ClusterMissiles[i].tag = transform.transform.tag;
					}
					
					Explode();
				}
			}
			
			yield return new WaitForSeconds(1);
		}
	}
	
	public virtual IEnumerator HoldTracking()
	{
		// Tracking is switched off for TrackTargetDelay seconds, so the missile first flies
		// straight on its launch heading.
		TrackTarget = false;
		
		yield return new WaitForSeconds(TrackTargetDelay);
		
		TrackTarget = true;
	}
	
	public AudioClip[] Audio;
	public float SoundDelay = 0.5f;
	
	public virtual IEnumerator StartSound()
	{
		
		// A random clip is chosen when several are assigned. The sound then starts after
		// SoundDelay, together with the optional "Jet" child.
		if(Audio.Length > 0)
			audio.clip = Audio[Random.Range(0, Audio.Length)];
		
		audio.volume = PlayerPrefs.GetFloat("EffectVolume");
		
		yield return new WaitForSeconds(SoundDelay);
		
		audio.Play();
		
		if(transform.Find("Jet"))
		{
			transform.Find("Jet").gameObject.SetActive(true);
			transform.Find("Jet").renderer.enabled = true;
		}
	}
	
	public bool reduceTrot = true;
	public float ReduceTimedelay = 2.0f;
	
	public virtual void ReduceTrotation()
	{
		// A late-flight change made via Invoke from Start. For example, Trotation 3 becomes 0.45
		// and Tspeed 100 becomes 130, so the missile turns less and pushes harder.
		Trotation *= 0.15f;
		Tspeed *= 1.3f;
	}
	
	public virtual void RemoveFromUnitManager()
	{
		if(UnitM)
			UnitM.RemoveMissileUnit(this.gameObject);
	}
	
	public virtual void AddToUnitManager()
	{
		if(UnitM)
			UnitM.AddMissileUnit(this.gameObject);
	}
	
	public bool SeekNewTarget = false;
	
	public Vector3 targetDir;
	public Vector3 forward;
	public float angle;
	
	public Quaternion targetRotation;
	
	public float SpeedMod;
	
	public float FixedDistanceToExplode = 10.0f;
	
	public virtual void Update() 
	{
		if(MissileType == MissType.Mine || MissileType == MissType.CorvetteSizedMissile)
			return;
		
		// A zero deltaTime (for example while paused) would give zero-degree RotateTowards steps,
		// so the frame is skipped.
		if(Time.deltaTime == 0)
			return;
		
		fwd = MyTransform.forward;
		
		// Full thrust by default. Either steering branch lowers it to 0.6 when the velocity is
		// more than 15 degrees off the target direction, so the missile can turn before speeding
		// away.
		SpeedMod = 1.0f;
		
		if(FixedDestination)
		{
			targetRotation = Quaternion.LookRotation(EndPosition - transform.position);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, Time.deltaTime * Trotation);
						
			targetDir = EndPosition - transform.position;
			forward = transform.rigidbody.velocity.normalized;
			angle = Vector3.Angle(targetDir, forward);
			
			// Fixed-destination flight detonates once within FixedDistanceToExplode of EndPosition
			// instead of waiting for a collision.
			if(targetDir.magnitude < FixedDistanceToExplode)
				Explode();
			
			if(angle > 15.0f)
					SpeedMod = 0.6f;
			
		} else {
			
			if(TrackTarget)
			{
				if(!TTarget)
				{
					if(SeekNewTarget)
					{
						// A lost target is replaced only when SeekNewTarget is set.
						// FindClosestEnemy returns null without an Owner.
						TTarget = FindClosestEnemy();
						TargetRandomColliderOnTarget();
					}
				}
			}
			
			if(!TargetCollider)
				TargetRandomColliderOnTarget();
			
			if(TrackTarget && TTarget && TargetCollider)
			{
				if(!TargetRigidbody)
				{
					if(TargetCollider)
						TargetRigidbody = TargetCollider.collider.attachedRigidbody;
				}
				
				if(TargetRigidbody)
				{
					Vector3 dist	= TargetCollider.transform.position - transform.position;
			        	Vector3 velocity = TargetRigidbody.velocity - transform.transform.rigidbody.velocity;
			         	// Relative position and relative velocity give the time until interception
			         	// at speed Tspeed. The missile then aims at where the target will be after
			         	// that time.
			         	float intercept = AimAhead(dist, velocity, Tspeed);
			          	Quaternion rot = new Quaternion();
			         	// AimAhead returns -1 when there is no solution, and the division can give
			         	// infinity. In both cases the missile aims straight at the target collider
			         	// instead.
			         	if(intercept > 0 && intercept != Mathf.Infinity)
					{
			           		Vector3 leadPoint = TargetCollider.transform.position + intercept * velocity;
			            			rot = Quaternion.LookRotation(leadPoint - transform.position);
			         	} else  {
			            			rot = Quaternion.LookRotation(TargetCollider.transform.position - transform.position);
			            		}
					
					transform.rotation = Quaternion.RotateTowards(transform.rotation, rot, Time.deltaTime * Trotation);
					
						targetDir = TargetCollider.transform.position - transform.position;
						forward = transform.rigidbody.velocity.normalized;
						angle = Vector3.Angle(targetDir, forward);
					
						if(angle > 15.0f)
							SpeedMod = 0.6f;
				}
			}
		}
	}
		
	public virtual void FixedUpdate() 
	{
		// Thrust is scaled by frame time and SpeedMod. For example, Tspeed 100, deltaTime 0.02 and
		// SpeedMod 0.6 give a relative force of 120.
		rigidbody.AddRelativeForce (Vector3.forward * Tspeed * Time.deltaTime * 100 * SpeedMod);
	}
	
	public virtual Vector3 simpleVector3(Vector3 vect)
	{
		// Rounds each component to one decimal, e.g. 1.26 becomes 1.3 and -0.04 becomes -0.
		float x = Mathf.Round((vect.x * 10))/10;
		float y = Mathf.Round((vect.y * 10))/10;
		float z = Mathf.Round((vect.z * 10))/10;
		
		return new Vector3(x, y, z);
	}
	
	public float ProxSpehereSize = 3.0f;
	public float ForceMod = 150.0f;
	
	public virtual void CheckForProximitySphere()
	{
		// Colliders on the four masked layers are excluded. Other rockets inside ProxSpehereSize
		// (but not this rocket's own rigidbody root) push this one away, keeping missiles from
		// bunching.
		var hitColliders = Physics.OverlapSphere(transform.position, ProxSpehereSize, ~CombinedMask);
		
		foreach (Collider hit in hitColliders) 
		{
			if(hit.transform.root.rigidbody != transform.rigidbody)
			{
				if(hit.transform.GetComponent("Rocket"))
				{
					Vector3 useForce = hit.transform.position - transform.position;
					useForce = useForce.normalized;
					
					rigidbody.AddForce( useForce * -Tspeed * Time.deltaTime, ForceMode.Force);
				}
			}
		}
	}
	
	/// <summary>
	/// Solves |delta + vr·t| = muzzleV·t, i.e. a·t² + b·t + c = 0, and returns the root (-b -
	/// √det)/(2a) in its 2c/(√det - b) form. Example: a stationary target 100 away with muzzleV 100
	/// gives a = -10000, b = 0, c = 10000, det = 4e8, so t = 20000/20000 = 1 second.
	/// </summary>
	public virtual float AimAhead( Vector3 delta, Vector3 vr, float muzzleV ) 
	{
		float a = Vector3.Dot( vr, vr ) - muzzleV*muzzleV;
		float b = 2.0f * Vector3.Dot( vr, delta );
		float c = Vector3.Dot( delta, delta );
		
		float det = b*b - 4.0f*a*c;
		if( det <= 0 )
			return -1;
		else
			return 2.0f*c/(Mathf.Sqrt(det) - b );
   }
	
	public virtual void ApplyLightningCloudDamage(int dmg)
	{
		// Element 0 is the damage that ApplyDamage reads. Each call applies it six times.
		Array DamageArray = new Array(new object[] { dmg, 0 });
		
		for(int i = 0; i < 6; i++)
			ApplyDamage(DamageArray);
	}
	
	public virtual void ApplyCloudDamage(int dmg)
	{
		Array DamageArray = new Array(new object[] { dmg, 0 });
		
		for(int i = 0; i < 6; i++)
			ApplyDamage(DamageArray);
	}

	public virtual void ApplyPressureDamage(int dmg)
	{
		Array DamageArray = new Array(new object[] { dmg, 0 });
		
		for(int i = 0; i < 6; i++)
			ApplyDamage(DamageArray);
	}
	
	public virtual void SetDamage(int low, int high, int RocketRad)
	{
		lowDamage = low;
		highDamage = high;
		ExplosionRadius = RocketRad;
	}
	
	public bool exploding;
	
	public virtual void RaycastHitColl(RaycastHit RayCastH)
	{
		Vector3 HitNormal = RayCastH.normal;
		
		// Ignores a ray that hit this missile itself. Apart from that, this handles ray hits the
		// same way OnCollisionEnter handles contacts.
		if(RayCastH.collider.gameObject == this.gameObject)
			return;
		
		if(MissileType == MissType.Mine)
			return;
				
		if (exploding || enabled == false)
			return;
		
		exploding = true;
		
		var rot = Quaternion.FromToRotation(Vector3.up, RayCastH.normal);
				
		GameObject explo = (GameObject) Instantiate(explosion, RayCastH.point, rot);
		var advExp = (ExplosionAdvanced) explo.GetComponent(typeof(ExplosionAdvanced));
		
		if(!advExp)
			advExp = (ExplosionAdvanced) explo.AddComponent(typeof(ExplosionAdvanced));
			
		bool _IsNuke = false;
		
		if(MissileType == MissType.Nuke)
			_IsNuke = true;
		
		// DamageMod is applied with rounding up, e.g. lowDamage 3 times 1.5 gives 4.5, which
		// becomes 5. The result is written back into the fields.
		lowDamage = Mathf.CeilToInt(lowDamage * DamageMod);
		highDamage = Mathf.CeilToInt(highDamage * DamageMod);
		
		if(Owner)
			advExp.SetDamage(lowDamage, highDamage, ExplosionRadius, RayCastH, HitNormal, transform.position, fwd, _IsNuke, Owner);
		else
			advExp.SetDamage(lowDamage, highDamage, ExplosionRadius, RayCastH, HitNormal, transform.position, fwd, _IsNuke);
				
		Kill();
	}
	
	public virtual void Destruction()
	{
		Explode();
	}
	
	public virtual void OnCollisionEnter(Collision collision) 
	{
		if(MissileType == MissType.Mine)
			return;
		
		if (exploding || enabled == false)
			return;
		
		exploding = true;
		
		// Only the first contact point positions and orients the explosion. Its normal becomes the
		// explosion's up axis.
		ContactPoint contact = collision.contacts[0];
		Vector3 normal = contact.normal;
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
		
		GameObject explo = (GameObject) Instantiate(explosion, contact.point, rot);
		var advExp = (ExplosionAdvanced) explo.GetComponent(typeof(ExplosionAdvanced));
		
		if(!advExp)
			advExp = (ExplosionAdvanced) explo.AddComponent(typeof(ExplosionAdvanced));
		
		bool _IsNuke = false;
		
		if(MissileType == MissType.Nuke)
			_IsNuke = true;
		
		lowDamage = Mathf.CeilToInt(lowDamage * DamageMod);
		highDamage = Mathf.CeilToInt(highDamage * DamageMod);
		
		if(Owner)
			advExp.SetDamage(lowDamage, highDamage, ExplosionRadius, contact, normal, transform.position, fwd, _IsNuke, Owner);
		else
			advExp.SetDamage(lowDamage, highDamage, ExplosionRadius, contact, normal, transform.position, fwd, _IsNuke);
		
		if(contact.otherCollider.attachedRigidbody)
			contact.otherCollider.attachedRigidbody.AddExplosionForce(Random.Range(lowDamage, highDamage) * ForceMod, transform.position, 3, 0.0f);
		
		Kill();
	}
	
	public virtual void Explode () 
	{
		// A mine hands detonation to its MineScript. Every other type, and a mine that is already
		// exploding, continues below, where exploding blocks a second explosion.
		if(MissileType == MissType.Mine && !exploding)
		{
			((MineScript) GetComponent(typeof(MineScript))).Explode();
		} else {
		
			if (exploding)
				return;
			
			exploding = true;
			
			GameObject explo = (GameObject) Instantiate(explosion, transform.position, transform.rotation);
			var advExp = (ExplosionAdvanced) explo.GetComponent(typeof(ExplosionAdvanced));
			
			if(!advExp)
				advExp = (ExplosionAdvanced) explo.AddComponent(typeof(ExplosionAdvanced));
			
			bool _IsNuke = false;
			
			lowDamage = Mathf.CeilToInt(lowDamage * DamageMod);
			highDamage = Mathf.CeilToInt(highDamage * DamageMod);
			
			if(MissileType == MissType.Nuke)
				if(Structure <= 0)
				{
					_IsNuke = true;
					advExp.SetDamage(lowDamage /10, lowDamage /5, ExplosionRadius, false);
				} else
					advExp.SetDamage(lowDamage, highDamage, ExplosionRadius, true);
			else
				advExp.SetDamage(lowDamage, highDamage, ExplosionRadius, _IsNuke);
			
			Kill();
		}
	}
	
	public virtual void ApplyDamage(Array DamageArray)
	{
		var dmg = DamageArray[0];
		
		// Damage counts only while structure remains, so hits after destruction do not trigger
		// another Explode.
		if(Structure > 0)
		{
			Structure -= System.Convert.ToInt32(dmg);
			
			if(Structure <= 0)
			{
				// A missile shot down explodes with half its damage and radius, truncated, e.g. 5
				// becomes 2. Explode then applies DamageMod on top of that.
				lowDamage = (int)(lowDamage *0.5f);
				highDamage = (int)(highDamage *0.5f);
				ExplosionRadius = (int)(ExplosionRadius *0.5f);
				
				Explode();
			}
		}
				
	}
	
	public virtual void SetOrigin(Transform org, Transform turr)
	{
		Owner = org;
		OrgTurret = turr;
	}
	
	public virtual void Kill()
	{
		RemoveFromUnitManager();
		
		if(MissileType == MissType.Mine)
			UnitManager.GetInstance().MarkAsNotToLoad(transform);
		
		if(transform.Find("Exhaust2"))
		{
			if(((ParticleSystem) transform.Find("Exhaust2").GetComponent(typeof(ParticleSystem))))
				((ParticleSystem) transform.Find("Exhaust2").GetComponent(typeof(ParticleSystem))).loop = false; // make sure it ends..
			// Exhaust2 is detached, with looping off, so its trail can finish after the missile
			// object is destroyed.
			transform.Find("Exhaust2").parent = null;
		}
				
		ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		
		if(emitter)
			emitter.emit = false;
		
		Destroy(gameObject);
	}
	
	public virtual IEnumerator EnableColl()
	{
		yield return new WaitForSeconds(CollenableTime);
		collider.enabled = true;
	}
	
	public virtual void TrackRocket(GameObject Target)
	{
		TTarget = Target;
		TrackTarget = true;
	}
	
	public virtual void TrackRocket(float sp, float rot, GameObject Target)
	{
		TTarget = Target;
		TrackTarget = true;
		Trotation = rot;
		Tspeed = sp;
	}
	
	public bool FixedDestination = false;
	
	public virtual void NukePositionExplosion(Vector3 Pos)
	{
		EndPosition = Pos;
		TrackTarget = true;
		FixedDestination = true;
	}
	
	public virtual void NukePositionExplosion(float sp, float rot, Vector3 Pos)
	{
		EndPosition = Pos;
		TrackTarget = true;
		Trotation = rot;
		Tspeed = sp;
		FixedDestination = true;
	}
	
	public virtual void UpdateTargetList(Array Target)
	{
		// Iterates backwards so that RemoveAt does not shift entries that have not been checked
		// yet. Entries that are not live GameObjects are removed.
		for(int i = Target.Count - 1; i >= 0; i--)
		{
			if(!(Target[i] as GameObject))
				Target.RemoveAt(i);
		}
	}
	
	public virtual GameObject FindClosestEnemy()
	{
		if(!Owner)
			return null;
		
		// The owner's target list is read by name through runtime reflection from its SpaceShip
		// component, then pruned by UpdateTargetList.
		var knaCon = Owner.GetComponent("SpaceShip");
		var ptarget = UnityRuntimeServices.GetProperty(knaCon, "Target");
		
		GameObject closest = null;
		int distance = 1000;
		var position = transform.position;
		
		if(Boo.Lang.Runtime.RuntimeServices.ToBool(ptarget))
		{
			UpdateTargetList((Array) ptarget);
			
			foreach(GameObject t in (Array) ptarget)
			{
				if(t)
				{
					Vector3 diff = transform.position - t.transform.position;
					
					if(t.GetComponent(typeof(ShipStats)))
						if(diff.magnitude < distance)
						{
							closest = t;
							distance = (int) diff.magnitude;
						}
				}
			}
			
		} else if(ptarget == null)
			return null;
		
		return closest;
	
	}
	
	public Transform TargetCollider;
	public Rigidbody TargetRigidbody;
	
	public virtual void TargetRandomColliderOnTarget()
	{
		if(TTarget)
		{
			TargetRigidbody = TTarget.rigidbody;
			
			// When the target has InteriorModules children, one is picked at random as the aim
			// point. Otherwise the target root is used.
			if(TTarget.transform.Find("InteriorModules"))
				if(TTarget.transform.Find("InteriorModules").childCount > 0)
					TargetCollider = TTarget.transform.Find("InteriorModules").GetChild(Random.Range(0, TTarget.transform.Find("InteriorModules").childCount));
				else
					TargetCollider = TTarget.transform;
			else
				TargetCollider = TTarget.transform;
		}
	}
	
	public Vector3 DestOffset = Vector3.zero;
	
	public virtual void OnDrawGizmosSelected() 
	{
		// The red sphere shows the explosion radius and the yellow sphere shows the
		// proximity-repulsion radius in the editor.
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, ExplosionRadius);
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, ProxSpehereSize);
	}
	
	public virtual void Main () {}
}
