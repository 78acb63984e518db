/*
 * Steers one ship in a Unity scene by turning orders, stances and radar contacts into forces and
 * turns on its Rigidbody. Start registers the ship with the unit manager and then runs two endless
 * coroutines: UpdateAllSeenTargetList rebuilds Target once a second, and otherstuff calls
 * AttackController and stateAct every tenth of a second to choose an Enemy and a
 * CurrentMovementState. FixedUpdate calls MovementController on each physics step. It reads that
 * state together with MovePosition, TargetGameObject and Enemy, and produces a thrust direction
 * (diffMC) and a point to face (RotatetoMe). Order methods such as SetTargetDirection, Attack and
 * StopMoving mostly rewrite these shared fields and DistanceRange, and reach sibling components
 * for weapons, orbits, drones and audio through SendMessage and BroadcastMessage.
 */
using System;
using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// RequireComponent makes Unity add a Rigidbody whenever this component is attached. Awake caches
/// it in RigidB, and every thrust and turn below goes through that body.
/// </summary>
[System.Serializable]
[AddComponentMenu("Ships/Spaceship")]
[RequireComponent(typeof(Rigidbody))]
public class SpaceShip : MonoBehaviour
{
	// Types of ships
	public MeshC MeshType = MeshC.Pirates;

	// Select what material to use
	public int SelectedMaterial = -1;

	// Attack ranges
	public int AttackRange = 60;
	/// <summary>
	/// Stopping distance for plain move orders. Awake copies it into DistanceRange, and StopMoving
	/// and the move-order setters restore it there. Attack orders replace DistanceRange with
	/// AttackRange or a share of FireRange.
	/// </summary>
	protected float MoveRange = 30f;
	/// <summary>
	/// In the Attacking state the ship closes on Enemy only while it is farther than this. The
	/// orbit test uses FireRange - 30, and TrackAndFollow stops at this distance. CheckFireRange
	/// acts only when it equals 100000.
	/// </summary>
	public int FireRange = 150;
	public int MaxFireRange = 150;
	public float FollowRange = 50f;
	/// <summary>
	/// Dogfighting closer than this starts a break-off, and farther than five times this ends it.
	/// With 20, the ship turns away under 20 units and comes back to attack once it is beyond 100.
	/// </summary>
	public float BreakOffRange = 20;
	public float BreakOffTime = 3f;

	// Ship stances
	public WStance WeaponStance;
	/// <summary>
	/// CurrentMovementState picks the MovementController branch on every physics step. CurrentState
	/// is the order stateAct is carrying out (MoveOrder while a move runs), and BehavioralState is
	/// the stance it falls back to afterwards.
	/// </summary>
	public MovementState CurrentMovementState;
	public State CurrentState;
	public State BehavioralState;
	public float selfRightSpeed = 0.1f;
	public bool SelfRightBool = true;

	// Speed and Rotation settings
	public float Speed = 1;
	/// <summary>
	/// When false, FixedUpdate skips MovementController entirely, and otherstuff resets the
	/// movement values once and leaves its loop.
	/// </summary>
	public bool SystemsOnLine = true;
	public bool OrderAble = true;
	private float moveSpeed = 0.0f;
	private Vector3 moveDirection = Vector3.zero;

	public float RotationSpeed = 2.0f;

	// Target Info
	public int SeekTargetDistance = 100;
	public bool TemporaryControlOverShip = false;

	public bool IsAttackable = true;
	public bool CanBeCaptured = true;
	public bool CanBeBoarded = true;

	// Ship selected
	public bool ShipSelected = false;
	// Place to move
	public Vector3 MovePosition = Vector3.zero;

	// Fleet Manager
	private object CombatLink;

	// Game Controller
	private object GameC;
	private bool GameMovement = true;
	private ShipStats ShipSt;

	public float DistanceRange;

	public float DebugDistance = 1;

	// Target GameObject
	public GameObject Enemy;
	public Vector3 LastknownEnemyPosition;
	/// <summary>
	/// Candidate targets. UpdateAllSeenTargetList replaces this array once a second with the unit
	/// manager's seen list, plus AddToTargets and TargetsPingingMe. FindClosestEnemy searches it
	/// whenever PrefTargets is empty.
	/// </summary>
	public Array Target = new Array();
	/// <summary>
	/// Objects that announced themselves through the AddToTarget message. The radar loop drops an
	/// entry once it is farther from this ship than its own RadarRange.
	/// </summary>
	public Array TargetsPingingMe = new Array();
	public Array SeenTarget = new Array();

	// Attacking variable
	public bool Attacking = false;

	//True if player move order
	public bool MoveOrder = false;
	/// <summary>
	/// While set, NewNeutral and NewAggressive pick no new Enemy and AttackController does not
	/// order weapons to fire. Attack orders and EnableFire clear it.
	/// </summary>
	public bool HoldFireOrder = false;

	/// Using the mouse orbiting script vs reading mouse position while also controlling the camera makes it
	/// really hard to do this any other way
	private bool CameraControlDestination = true;
	Vector3 TargetPositionFromCamera = Vector3.zero;

	/// Rotation factor for ship
	private Quaternion targetRotation; // a temporary variable to store the calculated target orientation

	Vector3 NewMoveOrder = Vector3.zero;

	// Work with target gameobjects being moved
	public GameObject TargetGameObject;

	public float ProxLength = 10f;
	/// <summary>
	/// One radius serves several jobs: the proximity overlap, the danger test for fast bodies in
	/// CollResult, the start offset of radar rays and the length of an obstacle detour.
	/// </summary>
	public float ProxSphereSize = 10f;
	/// <summary>
	/// Written by each move order. CheckForObstacleInFront uses the distance left to this point as
	/// the length of its forward ray.
	/// </summary>
	Vector3 OriginalDestination = Vector3.zero;

	private Transform DirectionRay;

	public bool CheckForProximity = true;
	public bool CheckForProximityForward = true;

	public bool RotateShip = true;

	/// <summary>
	/// Dogfighting flag. While it is set, MovementController also skips the angle-based SpeedMod
	/// cuts, so a breaking-off ship keeps its full thrust.
	/// </summary>
	private bool BreakingOff;
	/// <summary>
	/// Copied from Destination at the end of the thrust path. Update points the DirectionRay
	/// objects at it, so the forward obstacle ray looks along the path being flown.
	/// </summary>
	private Vector3 CollisionLook;

	int PlaneSelector = 1 << 8;
	int IgnoreRaycast = 1 << 2;
	int Bullet = 1 << 9;
	int IgnoreColl = 1 << 10;
	int ShipColl = 1 << 12;
	/// <summary>
	/// Layers that the casts skip. Every raycast, sphere cast and overlap that passes ~CombinedMask
	/// hits all layers except the ones whose bits are set here.
	/// </summary>
	int CombinedMask = (1 << 8) | (1 << 2) | (1 << 9) | (1 << 10) | (1 << 20) | (1 << 23) | (1 << 15) | (1 << 27);

	/// <summary>
	/// Sum of the 45-degree steps made by rot. Each time it reaches 360 it resets and Direction2
	/// pitches by degreechange.
	/// </summary>
	float TotalRotate = 0;

	public bool Thrust = false;

	public float degreechange = 10;

	/// <summary>
	/// Update calls rot only while this is true.
	/// </summary>
	private bool RotateRot = false;

	public bool Moddable = true;
	public bool Sellable = true;
	public bool CanBeMod = true;
	// Speed of travel ship and modifier to last
	public float CurrentShipVelocity;

	/// <summary>
	/// Cached in Awake, but only after the enabled check returns, so every later use depends on
	/// Awake having run to completion.
	/// </summary>
	private Transform MyTransform;
	/// <summary>
	/// Child object holding the weapon modules. Weapon orders are broadcast through it, and each
	/// broadcast is skipped when the child is missing.
	/// </summary>
	private Transform ExteriorModulePL;
	protected ShipDamageControl DamageC;

	// Not mobile, rotate and shoot stationary, mining station comes to mind
	public bool NotMobile = false;

	/// <summary>
	/// Set for drones. It skips the sphere cast for the target ahead, the MoveToDestination
	/// slow-downs and the push from the proximity sphere.
	/// </summary>
	public bool DroneMySelf = false;

	protected Transform Direction1;
	protected Transform Direction2;

	protected Vector3 flatFwd = Vector3.zero;
	protected Quaternion fwdRotation = Quaternion.identity;
	protected float SelfRightAngle;
	public float ShipZAngle;
	protected Vector3 AnglCroll;

	protected RaycastHit hit;
	protected Vector3 fwd;
	protected Vector3 Up;

	//How fast Ship "flips around"
	public float mult = 0.5f;

	protected Transform detector;
	protected RaycastHit CFOhit;
	public bool printWhatsInFront = false;
	public bool HitTargetGameObject = false;

	public float sidedetectionLength = 5;

	/// <summary>
	/// Colliders found by the latest proximity overlap.
	/// </summary>
	public Collider[] a_colliders;

	protected RaycastHit Proxhit;
	protected Vector3 diff;
	protected Vector3 DirToGO = Vector3.zero;

	/// <summary>
	/// Movement states saved before a stance took over. NewAggressive restores AggressiveOldstate
	/// when Enemy is lost, and StopEvade restores EvasiveOldstate. Move and stop orders overwrite
	/// all three, so after a fight or an escape the ship resumes the latest order.
	/// </summary>
	public MovementState AggressiveOldstate;
	public MovementState NeutralOldstate;
	public MovementState EvasiveOldstate;

	protected bool StopEvadeBool = false;

	public bool AutomaticTargeting = true;

	// Do a side to lock position
	public bool SideAttacker = false;

	/// <summary>
	/// Euler offsets that RotateSideToShip adds to the look-at rotation. The default turns the ship
	/// 25 degrees about y away from the straight line to Enemy.
	/// </summary>
	public Vector3 amount = new Vector3(0, 25f, 0);
	public bool DogFighter = false;


	/// <summary>
	/// Random break-off heading. Each axis is drawn from a positive range and flipped with even
	/// odds, and RotatetoMe aims at 1000 times this vector past the enemy.
	/// </summary>
	public Vector3 newPos;
	//End

	/************************************************

	 * This lot is all calculations for movement

	 **************************************************/
	protected Vector3 Destination = Vector3.zero;
	/// <summary>
	/// Thrust direction built on each step by MovementController's switch. Vector3.zero means no
	/// main thrust this step. Its sign and meaning change between branches: it points away from the
	/// target while breaking off.
	/// </summary>
	protected Vector3 diffMC = Vector3.zero;
	/// <summary>
	/// World point the ship turns toward. Vector3.zero makes RotateTowardsTarget return without
	/// turning.
	/// </summary>
	protected Vector3 RotatetoMe = Vector3.zero;

	protected float SpeedModMC = 1f;

	protected Rigidbody RigidB;
	protected Vector3 forwardMC = Vector3.zero;

	protected float RigidbodySpeed;
	public float angleMC;

	/// <summary>
	/// Throttle fraction between 0 and 1. It caps CTimeTillMaxSpeed at TimeTillMaxSpeed times this
	/// value, and below 0.05 it clears Thrust.
	/// </summary>
	public float ThrottleSpeedMod = 1;
	/// <summary>
	/// CTimeTillMaxSpeed as a share of TimeTillMaxSpeed, clamped by MovementController so it never
	/// exceeds ThrottleSpeedMod.
	/// </summary>
	public float ThrottleProgress;

	/// <summary>
	/// Thrust multiplier for each step. MovementController starts it at the global ship speed
	/// setting, then lowers it to 0.3, 0.7 or 0.9 for large turning angles or for the last 100
	/// units of waypoint travel.
	/// </summary>
	public float SpeedMod = 1;

	//Used for collisions
	public bool DoPositionAdjustment = false;
	/// <summary>
	/// When set, turning uses RotateAwayFromTarget and thrust goes through ReverseThrust.
	/// </summary>
	public bool DoReverseThrust = false;

	public bool Kamikaze = false;

	/// <summary>
	/// While true, the last turn toward or away from RotatetoMe in the thrust path is skipped.
	/// </summary>
	protected bool OutofControl = false;

	/// <summary>
	/// Band for the drone orbit. Beyond MaxOrbitDistance the drone adds forward force; inside
	/// MinOrbitDistance it flips Speed and pushes the other way.
	/// </summary>
	public float MaxOrbitDistance = 180;
	public float MinOrbitDistance = 120;

	/// <summary>
	/// Turns on the throttle ramp. Update moves CTimeTillMaxSpeed up by real time while Thrust is
	/// set and down to zero otherwise, and CurrentSpeedMod scales SpeedMod in the thrust path.
	/// </summary>
	public bool UseTimeTillMax;
	public float TimeTillMaxSpeed = 5f;
	public float CTimeTillMaxSpeed = 5f;
	public float CurrentSpeedMod;

	/// <summary>
	/// Set by GroupMove. Thrust then uses FleetSpeed with ForceMode.Acceleration, which ignores
	/// mass, so every ship in the group gains speed at the same rate.
	/// </summary>
	public bool FleetMovement = false;

	public float FleetSpeed = 100;

	public float EnemyDistance;
	/// <summary>
	/// Set by CollResult when the forward ray hit something that counts as an obstacle.
	/// MovementController then requests a detour.
	/// </summary>
	public bool CollisionInFront = false;
	/// <summary>
	/// While true, MovementController steers toward newdirection instead of the destination. It
	/// clears once newdirection is within 10 units of the ship, and orders clear it as well.
	/// </summary>
	public bool newDir = false;
	public Vector3 newdirection = new Vector3();

	/// <summary>
	/// Guard for RandomSideMovement. It stays set while a bob runs, so a second start exits at
	/// once.
	/// </summary>
	public bool Bobbing;
	bool Breakingoff;
	/// <summary>
	/// When set, the arrival checks in the MoveToDestination branches are skipped, and within
	/// FireRange - 30 of Enemy the ship orbits instead of closing in.
	/// </summary>
	public bool OrbitEnemy = false;

	//End all calculations

	// Oringal Rotation and Ship Rotation
	public int side1;
	/// <summary>
	/// With side1 above and back1 below, these are degree offsets added to yaw, pitch and roll when
	/// RotateShipAround aims at Enemy in the Stop and Attacking states.
	/// </summary>
	public int up1;
	public int back1;
	public float Rotmodifier = 0.05f;
	/// <summary>
	/// Up vector for RotateTowardsTarget. ShipOrbitAroundTarget casts its components to int and
	/// uses them as counts of 90-degree steps.
	/// </summary>
	public Vector3 RotateUp = Vector3.up;
	/// <summary>
	/// Extra factor on the turn rate, used only by RotateTowardsTarget.
	/// </summary>
	public float DevRoationMod = 1;

	/***********************************************************************/

	// Distance in which to stop by
	public bool HasReachedDestination = true;
	public GameObject OrderAttackTarget = null;
	/// <summary>
	/// When set, AttackController sends AttackTargetModule with this object instead of AttackTarget
	/// with Enemy.
	/// </summary>
	protected GameObject ModuleTarget = null;
	// Systems needed for selection of targets
	public Array SelectedTargetList = new Array();
	/// <summary>
	/// FireNuke returns at once while this is false.
	/// </summary>
	public bool CanFireNuke = false;
	/// <summary>
	/// Overwritten by every FindClosestInTarget call. When it is not empty, FindClosestEnemy
	/// searches it instead of Target.
	/// </summary>
	public Array PrefTargets = new Array();
	// Ship types (Type values 0 to 9) the player ranks first, second and third in the ship menu
	public int[] PriorityTargets = new int[3];
	public UnitManager UnitManag;
	//Ignore the following targets when selecting targets
	public GameObject[] IgnoreTargets;
	/// <summary>
	/// Objects appended to Target on every radar refresh, whether or not they were seen.
	/// </summary>
	public GameObject[] AddToTargets;
	/// <summary>
	/// Seen lists per category. HostilesSeenByRadar picks one by DetectionType 0, 1 or 2 and grows
	/// it in place across calls, and ResetArrays replaces all four.
	/// </summary>
	public Array FriendlySeenTargets = new Array();
	public Array NeutralSeenTargets = new Array();
	public Array HostileSeenTargets = new Array();
	public Array SeenTargets = new Array();
	/// <summary>
	/// Scratch flag for the radar methods: it marks that the current object passed the visibility
	/// test and is not yet listed.
	/// </summary>
	public bool RSeen = false;

	// Change DefaultR for ship mass control, makes ship bigger rad radius and easier to detect, and smaller ships harder to detect
	public int RadarMassModDetector = 200;
	/// <summary>
	/// When true, HostilesSeenByRadar returns null without scanning.
	/// </summary>
	public bool TestReturnNull;

	/// <summary>
	/// Set for player move orders. MoveToDestination then zeroes Speed whenever the ship faces more
	/// than 10 degrees off the target, so it turns in place before it thrusts.
	/// </summary>
	public bool PrecisionMovement = false;

	/// <summary>
	/// Set with RotAtDest by SetRotationAtDestination. Once the ship has stopped,
	/// MovementController starts one delayed LookAt toward RotAtDest and clears the flag.
	/// </summary>
	public bool SetRotAtDest = false;
	public Vector3 RotAtDest = Vector3.zero;

	public bool WillSeekUnknownTargetIfNoEnemy = true;

	public bool UseBoundingBoxes = true;

	public bool MouseOver = true;
	public bool LaserBoost;
	public bool MissileBarrage;
	public bool CannonFrenzy;
	public bool PlasmaHoldF;
	public bool TorpedoHoldF;
	public bool CannonHoldF;
	public bool MissileHoldF;
	public bool LaserHoldF;

	/// <summary>
	/// Data for the selection boxes. DrawBoundingBox gathers renderers once, fills Boxes with eight
	/// corner markers, and derives center and size from the combined renderer bounds.
	/// </summary>
	public Renderer[] renderers;
	public Transform MeshParent;
	public Transform[] Boxes;
	public Vector3 center;
	public Vector3 size;
	public Bounds combinedBounds = new Bounds();

	/// <summary>
	/// Inertia and the companion components are set up before the enabled check. PickupLoot, the
	/// cached transforms and the values read from ShipStats are set only when the component is
	/// enabled.
	/// </summary>
	public virtual void Awake()
	{
		// Set all the values for speed and mass
		SetInertia();

		// Attached Factory Module
		if (((FactoryInfo)transform.GetComponent(typeof(FactoryInfo))))
		{
			(((FactoryInfo)transform.GetComponent(typeof(FactoryInfo)))).enabled = true;
		}

		// Ships tagged Player or left untagged take targets from orders only. Any other tag picks
		// targets automatically in stateAct.
		if (transform.tag == "Player" || transform.tag == "Untagged")
		{
			AutomaticTargeting = false;
		}
		else
		{
			AutomaticTargeting = true;
		}

		// Adds ShipDamageControl when it is absent, so DamageC is set either way.
		if (!((ShipDamageControl)transform.GetComponent(typeof(ShipDamageControl))))
			DamageC = (ShipDamageControl) this.gameObject.AddComponent(typeof(ShipDamageControl));
		else
			DamageC = (ShipDamageControl) this.gameObject.GetComponent(typeof(ShipDamageControl));

		// A disabled component stops here, leaving MyTransform, ShipSt and RigidB unset.
		if (!(this.enabled))
		{
			return;
		}

		if (!((PickupLoot)transform.GetComponent(typeof(PickupLoot))))
		{
			this.gameObject.AddComponent(typeof(PickupLoot));
		}

		//just in case it wasnt set in the editor
		MyTransform = this.transform;
		Direction1 = MyTransform.Find("DirectionRay2/Direction");
		Direction2 = MyTransform.Find("DirectionRay2");
		// Forward direction at spawn. GetDirection returns it.
		moveDirection = transform.TransformDirection(Vector3.forward);
		DistanceRange = MoveRange;

		// Get the ShipStats
		ShipSt = (ShipStats)transform.GetComponent("ShipStats");
		DirectionRay = transform.Find("DirectionRay");

		// Base speed and turn rate come from ShipStats when it is present. MovementController
		// reloads both from ShipStats on every step, so these values only hold until the first
		// physics step.
		if (ShipSt)
		{
			Speed = ShipSt.GetSpeed();
			RotationSpeed = ShipSt.GetRotationSpeed();
		}

		ExteriorModulePL = MyTransform.Find("ExteriorModules");

		// Every force and velocity read in this class goes through this cached body.
		RigidB = transform.rigidbody;
	}

	public virtual IEnumerator SetColltoCont()
	{
		yield return new WaitForSeconds(2);
		this.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
	}

	public virtual IEnumerator Start()
	{
		// Check to see if there is a mesh directory, and if there is switch the material to what the SWITCH MATERIAL states,
		// this is so the defenders can have custom paints on the ship
		if (this.transform.Find("Mesh"))
		{
			// A SwitchMaterial under Mesh supplies the paint only when none was set beforehand.
			// The value -1 means unset, and only values from 0 up are broadcast to the mesh.
			if (((SwitchMaterial)this.transform.Find("Mesh").GetComponentInChildren(typeof(SwitchMaterial))) && SelectedMaterial == - 1)
			{
				SelectedMaterial = ((SwitchMaterial)this.transform.Find("Mesh").GetComponentInChildren(typeof(SwitchMaterial))).SelectedMaterial;
			}

			if (SelectedMaterial > - 1)
			{
				this.transform.Find("Mesh").BroadcastMessage("SetCustomMaterial", SelectedMaterial, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Must run before combat starts, so that the modules can set their ranges when FireRange
		// holds the value 100000.
		this.CheckFireRange();

		// The collision-mode change runs on its own. Registration is awaited, so UnitManag is
		// assigned before the radar loop asks it for the seen list.
		StartCoroutine(SetColltoCont());
		yield return StartCoroutine(this.AddToUnitManager());
		// The radar's target list and the drive's loop: nothing else starts them.
		StartCoroutine(UpdateAllSeenTargetList());
		StartCoroutine(otherstuff());
	}

	/// <summary>
	/// Same material choice as Start, for calls made after spawn, for example after
	/// SetSelectedMaterial.
	/// </summary>
	public virtual void SetMesh()
	{
		if (this.transform.Find("Mesh"))
		{
			if (((SwitchMaterial)this.transform.Find("Mesh").GetComponentInChildren(typeof(SwitchMaterial))) && SelectedMaterial == -1)
			{
				SelectedMaterial = ((SwitchMaterial)this.transform.Find("Mesh").GetComponentInChildren(typeof(SwitchMaterial))).SelectedMaterial;
			}

			if (SelectedMaterial > -1)
			{
				this.transform.Find("Mesh").BroadcastMessage("SetCustomMaterial", SelectedMaterial, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void SetAsPlayer()
	{
		CurrentState = State.Neutral;
		BehavioralState = State.Neutral;
	}

	public virtual void SetSelectedMaterial(int val)
	{
		SelectedMaterial = val;
	}

	/// <summary>
	/// Acts only when FireRange is exactly 100000 and the ExteriorModules child exists; any other
	/// value is left as it is.
	/// </summary>
	public virtual void CheckFireRange()
	{
		if (FireRange == 100000 && this.transform.Find("ExteriorModules"))
		{
			this.transform.Find("ExteriorModules").BroadcastMessage("SetMinMaxRangeToSpaceShip", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Re-tags the ship and each direct child of Colliders, then switches automatic targeting: off
	/// for Player, on for any other tag. The exterior modules are told either way, and
	/// SetStartColor lets a colour component follow the new owner.
	/// </summary>
	public virtual void SetTag(String newTag)
	{
		this.transform.tag = newTag;

		//////STUFF TO CHANGE THE TAG OF COLLIDERS because the bullets dont have a script and i dont know how to check for whats behind a collider
		if (MyTransform && MyTransform.Find("Colliders"))
		{
			Transform child;
			foreach (Transform child_loopVariable in MyTransform.Find("Colliders"))
			{
				child = child_loopVariable;
				child.tag = this.transform.tag;
			}
		}
		if (newTag == "Player")
		{
			this.SendMessage("AddMovePlane", SendMessageOptions.DontRequireReceiver);
			AutomaticTargeting = false;
			if (transform.tag == "Player" && ((ShipStats)transform.GetComponent(typeof(ShipStats))).ShipType != Type.Drone && WeaponStance == WStance.Aggressive)
			{
				this.transform.Find("ExteriorModules").BroadcastMessage("SetAutomaticTargeting", AutomaticTargeting, SendMessageOptions.DontRequireReceiver);
			}

			if (ExteriorModulePL)
			{
				ExteriorModulePL.BroadcastMessage("SetAutomaticTargeting", AutomaticTargeting, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			// Modules set to automatic target
			AutomaticTargeting = true;
			if (ExteriorModulePL)
			{
				ExteriorModulePL.BroadcastMessage("SetAutomaticTargeting", AutomaticTargeting, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Change the ship colour to reflect the new owners ship colour
		this.transform.SendMessage("SetStartColor", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Debug helper that prints the size of each target list to the console.
	/// </summary>
	public virtual void LoopThroughTargets()
	{
		print(transform.name + " Start ");
		print("PrefTargets " + PrefTargets.length);
		print("Target " + Target.length);
		print("TargetsPingingMe " + TargetsPingingMe.length);
		print("SeenTarget  " + SeenTarget.length);
		print("SeenTargets  " + SeenTargets.length);
		print(transform.name + " End ");
	}

	public virtual void RemoveFromUnitManager()
	{
		this.UnitManag.ClearUnitFromList(this.gameObject);
	}

	/// <summary>
	/// Waits 0.1 seconds, finds the UnitManager object by name when none was assigned, then
	/// registers this ship through the static instance.
	/// </summary>
	public virtual IEnumerator AddToUnitManager()
	{
		yield return new WaitForSeconds(0.1f);
		if (!(this.UnitManag)) this.UnitManag = (UnitManager) GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		UnitManager.GetInstance().AddShipUnit(this.gameObject);
	}

	/// <summary>
	/// Stores the rounded roll angle for player ships. For example, a z angle of 30 becomes 30 -
	/// 360 = -330, which passes the check unchanged, and Abs gives 330.
	/// </summary>
	public virtual void CalculateShipAngleForward()
	{
		this.ShipZAngle = Mathf.Round(MyTransform.eulerAngles.z);
		this.ShipZAngle -= 360;
		if (!(this.ShipZAngle <= 360))
		{
			this.ShipZAngle -= 360;
		}

		this.ShipZAngle = Mathf.Abs(this.ShipZAngle);
	}

	public virtual void Update()
	{
		// Nothing runs while the game is paused with a time scale of 0.
		if (Time.timeScale == 0)
		{
			return;
		}

		if (MyTransform.tag == "Player")
		{
			CalculateShipAngleForward();
		}

		// Throttle ramp example: with TimeTillMaxSpeed 5 and ThrottleSpeedMod 0.6,
		// CTimeTillMaxSpeed climbs to 3 while thrusting, giving CurrentSpeedMod = 3 / 5 * 0.6 =
		// 0.36. Without thrust it falls by one per second to zero.
		if (UseTimeTillMax)
		{
			if (Thrust)
			{
				if (!(this.CTimeTillMaxSpeed >= this.TimeTillMaxSpeed * this.ThrottleSpeedMod))
				{
					this.CTimeTillMaxSpeed += Time.deltaTime;
					if (!(this.CTimeTillMaxSpeed <= this.TimeTillMaxSpeed * this.ThrottleSpeedMod))
					{
						this.CTimeTillMaxSpeed = this.TimeTillMaxSpeed * this.ThrottleSpeedMod;
					}
				}
			}
			else
			{
				if (!(this.CTimeTillMaxSpeed <= 0))
				{
					this.CTimeTillMaxSpeed -= Time.deltaTime;
					if (!(this.CTimeTillMaxSpeed >= 0))
					{
						this.CTimeTillMaxSpeed = 0;
					}
				}
			}

			this.CurrentSpeedMod = this.CTimeTillMaxSpeed / TimeTillMaxSpeed * ThrottleSpeedMod;
		}

		// Points the ray objects at the last destination, so the obstacle check looks along the
		// path being flown rather than along the nose.
		if ((bool) DirectionRay && CheckForProximityForward)
		{
			DirectionRay.transform.LookAt(CollisionLook);
			Direction2.LookAt(CollisionLook);
			if (RotateRot) rot();
		}

		// Shown for inspection only; the movement code reads RigidB.velocity directly.
		CurrentShipVelocity = this.RigidB.velocity.magnitude;
	}

	/// <summary>
	/// Sets the ramp to full at once. CurrentSpeedMod becomes 1 whatever the throttle is, until
	/// Update recomputes it on the next frame while UseTimeTillMax is set.
	/// </summary>
	public virtual void SetTrustToMax()
	{
		this.CTimeTillMaxSpeed = this.TimeTillMaxSpeed;
		this.CurrentSpeedMod = 1;
	}

	// Calculate new moveposition direction avoiding obstacle
	public virtual Vector3 AfunctionObstacle3()
	{
		Vector3 localHit;

		localHit = DirectionRay.transform.forward - CFOhit.point;
		localHit = localHit.normalized * ProxSphereSize * 1.2f;

		newDir = true;
		return localHit;
	}

	/// <summary>
	/// Spins Direction2 about its own forward axis by a random angle plus 45 degrees. After eight
	/// calls TotalRotate reaches 360 and the ray tilts by degreechange, so successive probes sweep
	/// a cone.
	/// </summary>
	public virtual void rot()
	{
		Direction2.transform.Rotate(Vector3.forward * UnityEngine.Random.Range(0, 360), Space.Self);
		Direction2.transform.Rotate(Vector3.forward * 45, Space.Self);

		TotalRotate += 45;
		if (!(TotalRotate < 360))
		{
			TotalRotate = 0;
			Vector3 angles = Direction2.transform.localEulerAngles;
			angles.x = Direction2.transform.localEulerAngles.x + degreechange;
			Direction2.transform.localEulerAngles = angles;
		}
	}

	/// <summary>
	/// Returns false on every path shown. Its real outputs are the CollisionInFront and
	/// HitTargetGameObject flags and CFOhit, which MovementController and AfunctionObstacle3 read.
	/// </summary>
	public virtual bool CheckForObstacleInFront()
	{
		// With forward checks off, the flags keep whatever values they had before.
		if (!CheckForProximityForward)
		{
			return false;
		}

		if (Thrust)
		{
			Vector3 forw = DirectionRay.transform.forward;

			// The ray length is the distance left to OriginalDestination, clamped to 1..400. A
			// ship 650 units away probes 400; one already on the spot probes 1, so nothing beyond
			// the goal counts as an obstacle.
			float DistanceLimitToChange = Vector3.Distance(OriginalDestination, MyTransform.position);
			float newProxLength;

			if (!(DistanceLimitToChange >= ProxLength))
			{
				newProxLength = DistanceLimitToChange;
			}
			else
			{
				newProxLength = DistanceLimitToChange;
			}

			if (!(newProxLength < 400))
			{
				newProxLength = 400;
			}

			if (!(newProxLength > 0))
			{
				newProxLength = 1;
			}

			// Both flags are cleared on each thrusting check, so a stale hit lasts only until the
			// next check.
			CollisionInFront = false;
			HitTargetGameObject = false;

			// A 20-unit sphere swept along diffMC for DistanceRange + 50 flags only whether the
			// first thing hit belongs to TargetGameObject. MoveToDestination then halts on that
			// flag; it never sets CollisionInFront.
			if (CurrentMovementState == MovementState.MoveToDestination && !DroneMySelf && Physics.SphereCast(DirectionRay.position, 20f, diffMC, out hit, DistanceRange + 50, ~CombinedMask))
			{
				if ((bool) hit.collider.attachedRigidbody && hit.collider.attachedRigidbody.gameObject == TargetGameObject)
				{
					HitTargetGameObject = true;
				}
			}

			// The forward ray decides whether there is an obstacle. CollResult interprets what it
			// hit.
			if (Physics.Raycast(DirectionRay.transform.position, forw, out this.CFOhit, newProxLength, ~CombinedMask) == true)
			{
				return this.CollResult(this.CFOhit, newProxLength);
			}
		}

		return false;
	}

	/// <summary>
	/// Sets CollisionInFront from the hit and returns false whatever it finds.
	/// </summary>
	public virtual bool CollResult(RaycastHit CFOhit, float newProxLength)
	{
		if (printWhatsInFront)
		{
			print(transform.name + " " + CFOhit.collider.name + "  ");
			if (CFOhit.collider.attachedRigidbody) print(CFOhit.collider.attachedRigidbody);

			print(transform.name + " " + newProxLength);
		}

		if ((bool) CFOhit.collider)
		{
			// Drones and eels ignore the body they belong to or are after: the drone's mother
			// ship, the boarding target, the eel's attack target, and for a miner the asteroid it
			// is mining.
			if ((bool) ((Drone) MyTransform.GetComponent(typeof(Drone))) || (bool) ((EelScript) MyTransform.GetComponent(typeof(EelScript))))
			{
				//If colision is a target, charge into it at full power
				if ((bool) CFOhit.collider.attachedRigidbody)
				{
					//Is the object Hit the mother ship drone gets spawned from
					if ((bool) ((Drone) MyTransform.GetComponent(typeof(Drone))) && (CFOhit.collider.attachedRigidbody.gameObject == ((Drone)MyTransform.GetComponent(typeof(Drone))).MotherShip))
					{
						CollisionInFront = false;
						return false;
					}

					if ((bool) ((DroneBoarding) MyTransform.GetComponent(typeof(DroneBoarding))) && (bool) ((DroneBoarding) MyTransform.GetComponent(typeof(DroneBoarding))).Target && (CFOhit.collider.attachedRigidbody.gameObject == ((DroneBoarding)MyTransform.GetComponent(typeof(DroneBoarding))).Target.gameObject))
					{
						CollisionInFront = false;
						return false;
					}

					if ((bool) ((EelScript) MyTransform.GetComponent(typeof(EelScript))) && (bool) ((EelScript) MyTransform.GetComponent(typeof(EelScript))).AttackTarget && (CFOhit.collider.attachedRigidbody.gameObject == ((EelScript)MyTransform.GetComponent(typeof(EelScript))).AttackTarget))
					{
						CollisionInFront = false;
						return false;
					}
				}

				//if miner hits Target its minging its going to ignore it 
				if (CFOhit.collider.tag == "Minerable" && (bool) ((MiningScript) MyTransform.GetComponent(typeof(MiningScript))) && (((MiningScript)MyTransform.GetComponent(typeof(MiningScript))).Asteroid == CFOhit.collider.gameObject))
				{
					CollisionInFront = false;
					return false;
				}
			}

			// Ignore all the loot
			if (CFOhit.transform.name == "Loot" || CFOhit.transform.name == "Rocket" || CFOhit.transform.name == "PlaneSelector")
			{
				CollisionInFront = false;
			}
			else
			{
				// Hits on objects named Loot, Rocket or PlaneSelector are ignored above. From
				// here, hitting the ship being approached or this ship itself never counts as an
				// obstacle.
				if ((bool) CFOhit.collider.attachedRigidbody)
				{
					if ((CFOhit.collider.attachedRigidbody.gameObject == TargetGameObject) || (CFOhit.collider.attachedRigidbody.gameObject == gameObject))
					{
						CollisionInFront = false;
						return false;
					}

					//Check velocity of collider. If it is higher, and will intersect with our position add some detection
					if (!(CFOhit.collider.attachedRigidbody.velocity.magnitude <= 10) && !(Vector3.Distance(CFOhit.point + CFOhit.collider.attachedRigidbody.velocity, MyTransform.position + this.RigidB.velocity) <= ProxSphereSize))
					{
						CollisionInFront = false;
						return false;
					}
				}
				// Static colliders, bodies moving at 10 or less, and fast bodies predicted to come
				// close all count. The prediction adds one second of velocity to both positions
				// and compares the gap with ProxSphereSize, so a fast ship moving away is ignored.
				CollisionInFront = true;
			}
		}

		return false;
	}

	/// <summary>
	/// One-off overlap that stores the nearby colliders without acting on them.
	/// </summary>
	public virtual void CheckForProxItems()
	{
		if (CheckForProximity)
		{
			a_colliders = Physics.OverlapSphere(MyTransform.position, this.ProxSphereSize, ~CombinedMask);
		}
	}

	/// <summary>
	/// Runs once a second until the component is disabled. It sums unit vectors toward each nearby
	/// collider and pushes the ship the opposite way, so two neighbours on opposite sides cancel
	/// out.
	/// </summary>
	public virtual IEnumerator CheckForProximitySphere()
	{
		while (true)
		{
			if (!(enabled)) yield break;

			a_colliders = null;

			if (CheckForProximity)
			{
				a_colliders = Physics.OverlapSphere(MyTransform.position, ProxSphereSize, 0);

				// Bodies count unless they are this ship, tagged Loot, carry a Drone component, or
				// this ship is a drone. Colliders without a Rigidbody always count.
				DirToGO = Vector3.zero;

				foreach (Collider col in a_colliders)
				{
					//if the collider has a RigidBody
					if ((bool) col.attachedRigidbody)
					{
						//if the object is the ship, or a Loot ignore it.. 
						if (col.attachedRigidbody != rigidbody && col.transform.tag != "Loot" && !((Drone) col.attachedRigidbody.gameObject.GetComponent(typeof(Drone))) && !DroneMySelf)
						{
							diff = col.transform.position - MyTransform.position;
							diff = diff.normalized;
							DirToGO = DirToGO + diff;
						}
					}
					else
					{
						//no Rigid body means obstacle again
						diff = col.transform.position - MyTransform.position;
						diff = diff.normalized;
						DirToGO = DirToGO + diff;
					}
				}
				//Here we add the force so the ship can avoid Obstacles
				this.rigidbody.AddForce(DirToGO * -Speed * Time.deltaTime * 20, ForceMode.Force);
			}

			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Puts stateAct into MoveOrder and clears HasReachedDestination. The MovementController branch
	/// is left to the caller, and Move picks one on the next tick.
	/// </summary>
	public virtual void SetMoveState()
	{
		if (this.CurrentState != State.MoveOrder)
		{
			this.CurrentState = State.MoveOrder;
		}

		this.SendMessage("DirectOrder", SendMessageOptions.DontRequireReceiver);
		HasReachedDestination = false;
	}

	public virtual void SetAggressiveState()
	{
		this.CurrentState = State.Aggressive;
		this.BehavioralState = State.Aggressive;
	}

	public virtual void SetNeutralState()
	{
		this.CurrentState = State.Neutral;
		this.BehavioralState = State.Neutral;
	}

	public virtual void SetEvasiveState()
	{
		this.BehavioralState = State.Evasive;
		this.CurrentState = State.Evasive;
	}

	/// <summary>
	/// Averages the positions of live targets that carry ShipStats into MovePosition and switches
	/// to Evading. The Evading branch then flies straight away from that average point.
	/// </summary>
	public virtual void NewEvasive()
	{
		Vector3 tag = new Vector3();
		int numTargets = 0;
		if ((this.Target != null))
		{
			if (this.Target.length > 0)
			{
				// An escape already in progress is not recomputed, so the point to flee from stays
				// fixed until the state changes.
				if (!(this.CurrentMovementState == MovementState.Evading))
				{
					GameObject go;
					foreach (GameObject go_loopVariable in Target)
					{
						go = go_loopVariable;
						if ((bool) go && (bool) ((ShipStats) go.GetComponent(typeof(ShipStats))))
						{
							tag = tag + go.transform.position;
							numTargets++;
						}
					}

					// With no live ship among the targets there is nothing to evade.
					if (numTargets == 0) return;
					// Example: targets at x = 100 and x = 300 give a point at x = 200, and the
					// ship flees along the line from 200 through itself.
					tag = tag / numTargets;

					MovePosition = tag;

					// Move to the oppisite direction in which an enemy is approaching
					EvasiveOldstate = CurrentMovementState;
					CurrentMovementState = MovementState.Evading;

					Enemy = null;
					TargetGameObject = null;
				}
			}
			else
			if (!(this.StopEvadeBool) && !(this.CurrentMovementState == MovementState.Stop))
			{
				// With the target list empty, StopEvade runs once, after 5 seconds, to restore the
				// earlier movement state.
				this.StartCoroutine_Auto(this.StopEvade(5f));
			}
		}
	}

	/// <summary>
	/// Restores EvasiveOldstate, then calls StopMoving. StopMoving returns at once when the
	/// restored state is already Stop, so in that case the other fields are left as they are.
	/// </summary>
	public virtual IEnumerator StopEvade(float time)
	{
		StopEvadeBool = true;
		yield return new WaitForSeconds(time);
		CurrentMovementState = EvasiveOldstate;
		StopMoving();
	}

	/// <summary>
	/// Only picks a target; the neutral stance never changes the movement state here.
	/// </summary>
	public virtual void NewNeutral()
	{
		// if enemy is found, set it as targetgameobject and begin chasing the enemy, break if player orders it
		if (!(this.Enemy) && !(this.HoldFireOrder))
		{
			this.Enemy = this.FindClosestEnemy();
		}
	}

	/// <summary>
	/// Picks the nearest enemy, then switches to Attacking unless the ship is in LookAt or fire is
	/// held. The previous movement state is saved so it can come back when Enemy is lost.
	/// </summary>
	public virtual void NewAggressive()
	{
		if (!(this.Enemy) && !(this.HoldFireOrder))
		{
			this.Enemy = this.FindClosestEnemy();
		}

		//Retaliate even if a enemy is found
		if (!(this.CurrentMovementState == MovementState.LookAt) && !(this.HoldFireOrder))
		{
			if (this.Enemy)
			{
				// With a ShipOrbit component, the state turns to Attacking only while no orbiter
				// exists yet, and StartOrbit is called on every tick while Enemy is set.
				if (!(this.CurrentMovementState == MovementState.Attacking))
				{
					this.AggressiveOldstate = this.CurrentMovementState;
					if ((bool) ((ShipOrbit)transform.GetComponent(typeof(ShipOrbit))))
					{
						if (!(bool) (((ShipOrbit)transform.GetComponent(typeof(ShipOrbit))).Orbiter))
						{
							this.CurrentMovementState = MovementState.Attacking;
						}
					}
					else
					{
						this.CurrentMovementState = MovementState.Attacking;
					}
				}

				if ((bool) ((ShipOrbit)transform.GetComponent(typeof(ShipOrbit))))
				{
					((ShipOrbit)transform.GetComponent(typeof(ShipOrbit))).StartOrbit(this.Enemy.transform);
				}
			}

			// Without an enemy, the ship returns to the saved state, except while SeekTarget is
			// still searching for one.
			if (!(this.Enemy) && !(this.CurrentMovementState == MovementState.SeekTarget))
			{
				//Lost him...
				this.CurrentMovementState = this.AggressiveOldstate;
				this.Enemy = null;
			}
		}
	}

	/// <summary>
	/// Runs on the 0.1-second loop. A move order is carried out first, and for non-player ships it
	/// also picks targets. The stance handlers follow only when automatic targeting is on.
	/// </summary>
	public virtual void stateAct()
	{
		if (this.CurrentState == State.MoveOrder)
		{
			this.Move();
			//if player doesnt do anything after the hit move order the ship acts neutral again
			if (MyTransform.tag != "Player")
			{
				this.NewNeutral();
			}
		}

		// An enemy whose tag is no longer hostile is dropped before the stance handlers run, so
		// they can pick a new one.
		if (this.AutomaticTargeting)
		{
			if (this.Enemy && !(UnitManager.GetInstance().IsTagHostile(transform.tag, Enemy.tag)))
			{
				this.Enemy = null;
			}

			if (this.BehavioralState == State.Aggressive)
			{
				this.NewAggressive();
			}

			// Neutral and evasive stances act only when the ship is neither attacking nor under a
			// move order. The aggressive stance above acts either way.
			if (!(this.Attacking) && !(this.CurrentState == State.MoveOrder))
			{
				if (this.BehavioralState == State.Neutral)
				{
					this.NewNeutral();
				}

				if (this.BehavioralState == State.Evasive)
				{
					this.NewEvasive();
				}
			}
		}
	}

	/// <summary>
	/// Resets all three saved states too, so when a stance gives up its target the ship goes back
	/// to its waypoints.
	/// </summary>
	public virtual void SetFollowWaypointsState()
	{
		this.SendMessage("DestroyOrbit", SendMessageOptions.DontRequireReceiver);
		this.CurrentMovementState = MovementState.FollowingWaypoints;
		this.AggressiveOldstate = MovementState.FollowingWaypoints;
		this.EvasiveOldstate = MovementState.FollowingWaypoints;
		this.NeutralOldstate = MovementState.FollowingWaypoints;
		HasReachedDestination = false;
	}

// Moving ///////////////////////////////////////

	public virtual void Move()
	{
		// FreeMove is kept as it is. Otherwise the state is forced to MoveToDestination, and once
		// HasReachedDestination is true CurrentState returns to BehavioralState, which ends the
		// move order for stateAct.
		bool LocalReachedDestination = true;
		if (!(this.CurrentMovementState == MovementState.FreeMove))
		{
			this.CurrentMovementState = MovementState.MoveToDestination;
			if (this.HasReachedDestination == LocalReachedDestination)
			{
				this.CurrentState = this.BehavioralState;
			}
		}

		Attacking = false;
	}

	/// <summary>
	/// Drive loop: every 0.1 seconds it runs AttackController and then stateAct, in that order, so
	/// targets are checked before the stance acts on them.
	/// </summary>
	public virtual IEnumerator otherstuff()
	{
		while (true)
		{
			// Taking systems offline resets the movement values once and leaves the loop.
			if (!(this.SystemsOnLine))
			{
				this.Thrust = false;
				this.Speed = this.ShipSt.GetSpeed();
				this.RotationSpeed = this.ShipSt.GetRotationSpeed();
				// The turn rate scales with 200 / mass: a base rate of 2 becomes 1 at mass 400 and
				// 4 at mass 100.
				this.RotationSpeed = this.RotationSpeed * (200 / this.RigidB.mass);
				this.diffMC = Vector3.zero;
				this.RotatetoMe = Vector3.zero;
				this.SpeedMod = 1;

				// Reset to normal
				this.CurrentSpeedMod = this.CurrentSpeedMod * this.ThrottleSpeedMod;
				break;
			}

			this.AttackController();
			this.stateAct();

			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual void FixedUpdate()
	{
		if (this.NotMobile)
		{
			// SHIP IS NOT MOB, RETURN
			return;
		}

		if (SystemsOnLine)
		{
			this.MovementController();
		}
	}

	/// <summary>
	/// Player ships only refill Enemy from the selected targets. Other ships drop enemies that
	/// share their tag or are not hostile, then fire at an enemy they can see, chase one they
	/// cannot see when aggressive, or clear it.
	/// </summary>
	public virtual void AttackController()
	{
		if (MyTransform.tag == "Player")
		{
			// Cacluate targets		
			if (!(bool) this.Enemy && this.SelectedTargetList.length > 0)
			{
				UpdateSelectedTargetList();
				this.Enemy = this.FindClosestInTarget(this.SelectedTargetList);
			}
		}
		else
		//If the ShipTag member is hostile to enemy tag, attack unless manual or obedient fire
		{
			// free target is potented object is null, i.e. has been destroyed
			if ((bool) this.Enemy)
			{
				// Same-tag enemies are cleared, for example after a capture or a re-tag. NoTarget
				// goes out only when no module target is still engaged.
				if (Enemy.tag == transform.tag)
				{
					this.Enemy = null;
					if (!(bool) this.ModuleTarget)
					{
						MyTransform.BroadcastMessage("NoTarget", SendMessageOptions.DontRequireReceiver);
					}
				}

				//if target is not within hostile list, target is null
				if ((bool) this.Enemy && !(UnitManager.GetInstance().IsTagHostile(MyTransform.tag, Enemy.tag)))
				{
					this.Enemy = null;
					MyTransform.BroadcastMessage("NoTarget", SendMessageOptions.DontRequireReceiver);
				}
			}

			//Order the ship to attack the enemy, broadcast -- not manual targeting
			if ((bool) this.Enemy && this.TargetIsSeen(this.Enemy) && !(this.HoldFireOrder) && transform.tag != "player")
			{
				// A module target takes priority over the whole ship for the weapon order.
				if (!((bool) this.ModuleTarget))
				{
					MyTransform.BroadcastMessage("AttackTarget", Enemy, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					MyTransform.BroadcastMessage("AttackTargetModule", ModuleTarget, SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			if (CurrentState == State.Aggressive && (bool) this.Enemy && MyTransform.tag != "Player")
			{
				// Enemy not seen by radar, move to Location where enemy was seen last
				this.LastknownEnemyPosition = this.Enemy.transform.position;
				// An unseen enemy is chased at its current position through the SeekTarget state.
				this.SetCombatDirection(this.LastknownEnemyPosition);
			}
			else
			{
				// We dont have any more enemies, clear and we are not attacking
				Enemy = null;
				Attacking = false;
			}
		}
	}

	public virtual void SetThrottleSpeedMod(float newThrottleSpeed)
	{
		this.ThrottleSpeedMod = newThrottleSpeed;
	}

	/// <summary>
	/// Pushes relative to the ship, opposite Dir, at half the main thrust scale.
	/// </summary>
	public virtual void SideTopThrust(Vector3 Dir)
	{
		this.RigidB.AddRelativeForce(Dir * -Speed * 0.5f * Time.deltaTime * 100, ForceMode.Force);
	}

	/// <summary>
	/// Each physics step, the switch sets Destination, the thrust direction diffMC and the aim
	/// point RotatetoMe for the current state. The common code after it applies thrust and
	/// rotation. A branch that sets Speed to 0 asks for a turn in place.
	/// </summary>
	public virtual void MovementController()
	{
		// A stopped ship other than the player's, moving slower than 1, skips the whole step, so
		// it neither brakes nor turns.
		if (CurrentMovementState == MovementState.Stop)
		{
			if (!(rigidbody.velocity.magnitude >= 1.0f) && transform.tag != "Player")
			{
				return;
			}
		}

		// Each step starts from fresh values: Thrust off, Speed and turn rate reloaded from
		// ShipStats. A change a branch makes to Speed therefore lasts only this step.
		Thrust = false;
		Speed = ShipSt.GetSpeed();

		// Get RotationSpeed and Modifier for mass.
		RotationSpeed = ShipSt.GetRotationSpeed();
		RotationSpeed = RotationSpeed * (200 / RigidB.mass);

		diffMC = Vector3.zero;
		forwardMC = RigidB.velocity.normalized;

		RotatetoMe = Vector3.zero;
		SpeedMod = GameSettings.GetInstance().GlobalShipSpeedMod;

		//Reset to normal
		CurrentSpeedMod = CurrentSpeedMod * ThrottleSpeedMod;

		DoPositionAdjustment = false;

		// Dogfighters switch to Dogfighting whenever they have an enemy, whatever state was set by
		// an order.
		if (DogFighter && (bool)Enemy) { CurrentMovementState = MovementState.Dogfighting; }

		switch (CurrentMovementState)
		{
			// MovePosition is used as a direction here: the seek point lies 300 times MovePosition
			// from the ship. The seek ends in Stop once that point is within 70% of FireRange (105
			// with 150).
			case MovementState.SeekTarget:

				//if we dont succeed in finding the target within distancerange, go back to where we came from
				Destination = this.transform.position + MovePosition * 300;
				if (!(Vector3.Distance(MyTransform.position, Destination) <= FireRange * 0.7f))
				{
					diffMC = Destination - MyTransform.position;
					diffMC = MovePosition;
					RotatetoMe = Destination;
				}
				else
				{
					CurrentMovementState = MovementState.Stop;
				}

				break;

			// Outside FireRange the ship thrusts toward Enemy. Inside, diffMC stays zero, so the
			// ship only turns: toward Enemy, or sideways when SideAttacker is set.
			case MovementState.Attacking:
				if (!(bool)(Enemy))
				{
					break;
				}

				// Is the targeted enemy within firing distance, if not move towards it
				Destination = Enemy.transform.position;
				if (!(Vector3.Distance(MyTransform.position, Destination) <= FireRange))
				{
					diffMC = Destination - MyTransform.position;
					diffMC = diffMC.normalized;
					RotatetoMe = Destination;
				}
				else
				{
					if (!(Vector3.Distance(MyTransform.position, Destination) >= FireRange + 5))
					{
						// ROTATE AROUND TARGET IF WITHIN FIRING RANGE
						if (this.SideAttacker)
						{
							RotateSideToShip(Destination);
						}
					}
					RotatetoMe = Destination;
				}
				break;

			// The ship attacks head-on until it is closer than BreakOffRange, then flies away from
			// the enemy while facing a random point past it. It turns back once it is more than
			// five times BreakOffRange away.
			case MovementState.Dogfighting:
				if (!(bool) Enemy)
				{
					break;
				}

				Destination = Enemy.transform.position;

				EnemyDistance = Vector3.Distance(Destination, transform.position);
				if (!(EnemyDistance >= BreakOffRange) && !BreakingOff)
				{
					BreakingOff = true;

					// Each axis starts positive (x 0.5..1, y 0.7..1, z 0.5..1), and each sign then
					// flips on a rounded coin toss.
					newPos = new Vector3(UnityEngine.Random.Range(.5f, 1f), UnityEngine.Random.Range(.7f, 1f), UnityEngine.Random.Range(0.5f, 1f));
					if (Mathf.Round(UnityEngine.Random.Range(0f, 1f)) == 0)
						newPos.x = newPos.x * -1;

					if (Mathf.Round(UnityEngine.Random.Range(0f, 1f)) == 0)
						newPos.y = newPos.y * -1;

					if (Mathf.Round(UnityEngine.Random.Range(0f, 1f)) == 0)
						newPos.z = newPos.z * -1;
				}

				if (!(EnemyDistance <= BreakOffRange * 5))
				{
					BreakingOff = false;
				}

				// Breaking off: diffMC points away from the enemy while RotatetoMe points past it.
				// The thrust path decides which of the two the ship actually follows.
				if (BreakingOff == true)
				{
					//Evade
					RotatetoMe = Destination + newPos * 1000;

					diffMC = Destination - MyTransform.position;
					diffMC = diffMC.normalized * -1;
				}
				else
				{
					//Attack
					RotatetoMe = Destination;

					diffMC = Destination - MyTransform.position;
					diffMC = diffMC.normalized;
				}

				break;

			// Follows TargetGameObject and halts once the ray ahead hits that object or the ship
			// is inside DistanceRange. A halted ship faces 30 units ahead of its own nose.
			case MovementState.Following:
				if (!(bool) TargetGameObject)
				{
					//If this Target is null
					CurrentMovementState = MovementState.Stop;
					break;
				}
				Destination = TargetGameObject.transform.position;
				RotatetoMe = Destination;

				diffMC = Destination - MyTransform.position;
				diffMC = diffMC.normalized;

				bool AlreadySlowd = false;

				// The first thing the ray hits must belong to the followed object; a body in
				// between does not trigger the halt.
				if (Physics.Raycast(DirectionRay.position, diffMC, out hit, DistanceRange, ~CombinedMask))
				{
					if ((bool) hit.collider.attachedRigidbody && (hit.collider.attachedRigidbody.gameObject == TargetGameObject))
					{
						Speed = 0;
						RotatetoMe = MyTransform.position + MyTransform.forward * 30;
						DoPositionAdjustment = true;
						AlreadySlowd = true;
					}
				}

				float distanceToTarget = Vector3.Distance(MyTransform.position, Destination);
				if (!(distanceToTarget >= DistanceRange) && !AlreadySlowd)
				{
					// It get's to close to the object: Stop it
					Speed = 0;
					RotatetoMe = MyTransform.position + MyTransform.forward * 30;
					DoPositionAdjustment = true;
					AlreadySlowd = true;
				}

				// Full speed is restored only when neither halt applied.
				if (!AlreadySlowd)
				{
					Speed = this.ShipSt.GetSpeed();
				}

				break;

			// Uses Enemy as the tracked object when none is set, and stops when there is neither.
			// Inside DistanceRange, Speed 0 makes the ship turn in place toward the target.
			case MovementState.AttackAndTrack:

				if (!(bool) TargetGameObject)
				{
					if ((bool) Enemy)
					{
						// Set Targetgo to enemy
						TargetGameObject = Enemy;
					}
					else
					{
						CurrentMovementState = MovementState.Stop;
						break;
					}
				}

				Destination = TargetGameObject.transform.position;

				RotatetoMe = Destination;

				diffMC = Destination - MyTransform.position;
				diffMC = diffMC.normalized;

				float tem = Vector3.Distance(this.MyTransform.position, Destination);

				if (!(tem >= DistanceRange))
				{
					Speed = 0;
				}
				else
				{
					Speed = this.ShipSt.GetSpeed();
				}

				break;

			// DoFollowWaypointsCheck is sent before MovePosition is read here. Within 100 units of
			// the waypoint SpeedMod drops to 0.3.
			case MovementState.FollowingWaypoints:
				MyTransform.SendMessage("DoFollowWaypointsCheck", SendMessageOptions.DontRequireReceiver);

				Destination = MovePosition;
				RotatetoMe = Destination;

				this.diffMC = Destination - MyTransform.position;
				this.diffMC = diffMC.normalized;

				if (!(Vector3.Distance(MyTransform.position, Destination) >= 100))
				{
					this.SpeedMod = 0.3f;
				}

				break;

			// The destination lies on the line from the threat point through the ship, twice
			// RadarRange beyond the threat. With RadarRange 500 it sits 1000 from MovePosition,
			// and the escape ends in Stop once the ship itself is 1000 away.
			case MovementState.Evading:

				Destination = MovePosition;
				diffMC = MyTransform.position - MovePosition;
				diffMC = diffMC.normalized;

				Destination = Destination + diffMC * this.ShipSt.RadarRange * 2;

				RotatetoMe = Destination;

				//Sets the position further away when its at a reasonable distance
				float distToEnemy = Vector3.Distance(MyTransform.position, MovePosition);

				if (distToEnemy >= this.ShipSt.RadarRange * 2)
				{
					CurrentMovementState = MovementState.Stop;
					HasReachedDestination = true;
				}

				break;

// Movement State for Movement to Destination when GameObject is NULL aka a player 
			case MovementState.MoveToDestination:

				// A set TargetGameObject overrides MovePosition on every step, so the destination
				// follows a moving object.
				if ((bool) TargetGameObject)
				{
					Destination = TargetGameObject.transform.position;
					MovePosition = Destination;
				}
				else
				{
					Destination = MovePosition;
				}

				RotatetoMe = Destination;

				diffMC = Destination - MyTransform.position;
				diffMC = diffMC.normalized;

				// angleMC measures against the nose here. In the thrust path it is recomputed
				// against the velocity direction.
				angleMC = Vector3.Angle(Destination - MyTransform.position, MyTransform.forward);

				DebugDistance = Vector3.Distance(MyTransform.position, Destination);

				if (DroneMySelf) { }
				else if (!Kamikaze)
				{
					// Kamikaze ships and drones skip this halt, so they fly on into the target.
					if (Physics.Raycast(DirectionRay.position, diffMC, out hit, DistanceRange + 50, ~CombinedMask))
					{
						if ((bool) hit.collider.attachedRigidbody && (hit.collider.attachedRigidbody.gameObject == TargetGameObject))
						{
							if (PrecisionMovement) Speed = 0;
							RotatetoMe = MyTransform.position + MyTransform.forward * 30;
							DoPositionAdjustment = true;
							AlreadySlowd = true;
						}
					}
				}

				// With PrecisionMovement, a ship facing more than 10 degrees off the destination
				// turns in place first.
				if (!(angleMC <= 10) && !DroneMySelf)
				{
					if (PrecisionMovement) Speed = 0;
				}

				// Set by the sphere cast in CheckForObstacleInFront when the target object is
				// straight ahead.
				if (HitTargetGameObject && !DroneMySelf)
				{
					Speed = 0;
					RotatetoMe = MyTransform.position + MyTransform.forward * 30;
					DoPositionAdjustment = true;
					AlreadySlowd = true;
				}

				// Arrival inside DistanceRange (30 with the default MoveRange) resets the saved
				// states to Stop and sends StopMoving. SendMessage reaches every component on this
				// object that has a StopMoving method.
				if (!(this.DebugDistance >= this.DistanceRange) && !this.OrbitEnemy && !this.Kamikaze)
				{
					this.AggressiveOldstate = MovementState.Stop;
					this.NeutralOldstate = MovementState.Stop;
					this.EvasiveOldstate = MovementState.Stop;
					this.HasReachedDestination = true;
					this.Thrust = false;
					this.SendMessage("StopMoving");
				}

				break;
// Movement State for Movement to Destination when GameObject is A FRIENDLY SHIP OR TARGET or STATION
			case MovementState.MoveToDestinationGO:

				// When the target object is gone, the ship stops where it is, facing 30 units
				// ahead.
				if (this.TargetGameObject)
				{
					this.Destination = this.TargetGameObject.transform.position;
					this.MovePosition = this.Destination;
				}
				else
				{
					TargetGameObject = null;
					Destination = MyTransform.position + MyTransform.forward * 30;
					StopMoving();
				}

				RotatetoMe = Destination;

				diffMC = Destination - MyTransform.position;
				diffMC = diffMC.normalized;

				float distanceToDestination = Vector3.Distance(MyTransform.position, Destination);

				// Same arrival rule as MoveToDestination, without the forward-ray and angle halts.
				if (!(distanceToDestination >= this.DistanceRange) && !this.OrbitEnemy && !this.Kamikaze)
				{
					this.AggressiveOldstate = MovementState.Stop;
					this.NeutralOldstate = MovementState.Stop;
					this.EvasiveOldstate = MovementState.Stop;
					this.HasReachedDestination = true;
					this.SendMessage("StopMoving");
				}

				break;

			// FreeMove never ends by itself. Inside DistanceRange the ship just holds, Speed 0 and
			// facing ahead, until another order arrives.
			case MovementState.FreeMove:

				Destination = MovePosition;
				RotatetoMe = Destination;

				diffMC = Destination - MyTransform.position;
				diffMC = diffMC.normalized;

				DebugDistance = Vector3.Distance(MyTransform.position, Destination);

				if (!(this.DebugDistance > this.DistanceRange))
				{
					Speed = 0;
					RotatetoMe = MyTransform.position + MyTransform.forward * 30;
					DoPositionAdjustment = true;
				}
				break;

			case MovementState.Stop:

				// Above a speed of 20 a force against the velocity brakes the ship; slower drift
				// is left alone.
				if (!(this.RigidB.velocity.magnitude <= 20))
				{
					Vector3 velNormal = this.rigidbody.velocity.normalized;

					this.RigidB.AddForce(velNormal * -Speed * 1f * Time.deltaTime * 200, ForceMode.Force);
				}

				this.Thrust = false;
				// Faces a point far ahead of the nose, which keeps the current heading.
				RotatetoMe = MyTransform.position + MyTransform.forward * 350;

				break;

			// Only turns toward MovePosition; diffMC stays zero, so no thrust is applied.
			case MovementState.LookAt:

				RotatetoMe = this.MovePosition;

				break;
		}

		//Rotate Ship
		if (Speed == 0)
		{
			// Speed 0 means turn only. No force is added on this step, and the obstacle flags are
			// not read.
			if (!DoReverseThrust)
				RotateTowardsTarget(RotatetoMe);
			else
				RotateAwayFromTarget(RotatetoMe);
		}
		else
		{
			// A fresh detour is requested only while something is ahead and the ship is not
			// stopping.
			if (this.CheckForProximityForward && this.CurrentMovementState != MovementState.LookAt)
			{
				if (this.CollisionInFront && this.CurrentMovementState != MovementState.Stop)
				{
					newdirection = AfunctionObstacle3();
				}
				else
				{
					this.newDir = false;
				}
			}

			RigidbodySpeed = this.RigidB.velocity.magnitude;

			// angle to target
			angleMC = Vector3.Angle(Destination - MyTransform.position, forwardMC);

			DebugDistance = Vector3.Distance(MyTransform.position, Destination);

			// Once the distance left is below the current speed (for example 40 units away at 50
			// units per second), a force against diffMC brakes the ship before it overshoots.
			if (!(DebugDistance >= RigidbodySpeed) && !newDir && !Kamikaze)
			{
				RigidB.AddForce(diffMC * -Speed * 1f * Time.deltaTime * 200, ForceMode.Force);

				if (Speed > 0 && CurrentMovementState != MovementState.Stop)
				{
					Thrust = true;
				}
			}

			// Rotate towards new direction if there is one (Rotate away from obstacles)
			if (newDir)
			{
				// Steers around the obstacle. The detour ends once newdirection is within 10 units
				// of the ship.
				RotatetoMe = newdirection;
				diffMC = newdirection - MyTransform.position;
				diffMC = diffMC.normalized;
				angleMC = Vector3.Angle(newdirection - MyTransform.position, forwardMC);

				if (!(Vector3.Distance(newdirection, MyTransform.position) >= 10))
				{
					newDir = false;
					newdirection = Vector3.zero;
				}

				DebugDistance = Vector3.Distance(newdirection, Destination);

				if (!(DebugDistance >= RigidbodySpeed) && CurrentMovementState != MovementState.Stop)
				{
					if (!Kamikaze)
						RigidB.AddForce(diffMC * -Speed * 1f * Time.deltaTime * 100, ForceMode.Force);
				}
			}

			// SpeedMod by distance and angle. Within 200, more than 15 degrees off gives 0.3.
			// Farther out, more than 15 gives 0.9 and more than 35 gives 0.7; for example, 500
			// away at 40 degrees ends at 0.7.
			if (!(DebugDistance >= 200))
			{
				if (!(angleMC <= 15.0f) && !BreakingOff)
				{
					SpeedMod = 0.3f;
				}
			}
			else
			{
				if (!(angleMC <= 15.0f) && !BreakingOff)
				{
					SpeedMod = 0.9f;
				}
				if (!(angleMC <= 35.0f) && !BreakingOff)
				{
					SpeedMod = 0.7f;
				}
			}

			// Within FireRange - 30 (120 with 150) the ship orbits: drones circle on their own,
			// and other ships orbit TargetGameObject while still thrusting along diffMC. Farther
			// out it closes in at full power.
			if (this.OrbitEnemy && (bool)Enemy)
			{
				if (!(DebugDistance >= (FireRange - 30)))
				{
					if (ShipSt.GetShipType() == Type.Drone.ToString())
					{
						DroneOrbitAroundTarget(Enemy.transform);
					}
					else
					{
						if (UseTimeTillMax)
						{
							SpeedMod *= CurrentSpeedMod;
						}

						if (TargetGameObject)
						{
							ShipOrbitAroundTarget(TargetGameObject.transform, SpeedMod);
						}
						RigidB.AddForce(diffMC * Speed * SpeedMod * Time.deltaTime * 200, ForceMode.Force);
					}
				}
				else
				{
					RigidB.AddForce(diffMC * Speed * SpeedMod * Time.deltaTime * 200, ForceMode.Force);
					RotateTowardsTarget(RotatetoMe);
				}

				if (Speed > 0 && CurrentMovementState != MovementState.Stop) Thrust = true;
			}
			else
			{
				// A non-zero diffMC only gates the thrust. The force is then applied along the
				// nose, so the ship speeds up where it faces while RotateTowardsTarget brings the
				// nose round to the target.
				if (diffMC != Vector3.zero)
				{
					if (UseTimeTillMax)
					{
						SpeedMod *= CurrentSpeedMod;
					}
					diffMC = MyTransform.forward.normalized;

					if (DoReverseThrust)
					{
						diffMC = newdirection - MyTransform.position;
						diffMC = diffMC.normalized * -1;

						ReverseThrust(diffMC);
					}
					else
					{
						if ((FleetMovement))
						{
							// The boost ignores SpeedMod and uses ten times FleetSpeed. It
							// switches itself off once the ship is more than 10 degrees off
							// course.
							if (ShipSt.LongDistanceTravelBoost)
							{
								RigidB.AddForce(diffMC * FleetSpeed * 10 * Time.deltaTime * 190, ForceMode.Acceleration);
								if (!(angleMC <= 10)) { ShipSt.LongDistanceTravelBoost = false; }
							}
							else
							{
								RigidB.AddForce(diffMC * FleetSpeed * SpeedMod * Time.deltaTime * 190, ForceMode.Acceleration);
							}
						}
						else
						{
							RigidB.AddForce(diffMC * Speed * SpeedMod * Time.deltaTime * 200, ForceMode.Force);
						}

						if (Speed > 0 && CurrentMovementState != MovementState.Stop) Thrust = true;

						// Near a halted target, an extra push along newdirection at a quarter of
						// the main scale.
						if (DoPositionAdjustment)
						{
							diffMC = newdirection - MyTransform.position;
							diffMC = diffMC.normalized;

							RigidB.AddForce(diffMC * -Speed * 0.5f * Time.deltaTime * 100, ForceMode.Force);
						}
					}
				}

				// Are looking towards enemy, soo ..
				if (HasReachedDestination && SetRotAtDest && CurrentMovementState == MovementState.Stop)
				{
					// The look starts half a second after stopping and only once per
					// SetRotationAtDestination call.
					StartCoroutine(looktoDestDelay(0.5f));
					SetRotAtDest = false;
				}

				// Cruizer like ships orbit around ENEMY
				if (Enemy != null && CurrentMovementState == MovementState.Stop)
				{
					// This and the later RotateTowardsTarget both slerp the rotation on the same
					// step, so the final facing blends the two aims.
					RotateShipAround(Enemy.transform, side1, up1, back1);
				}

				if (Enemy != null && CurrentMovementState == MovementState.Attacking)
				{
					RotateShipAround(Enemy.transform, side1, up1, back1);
				}

				if (Speed <= 0 && CurrentMovementState == MovementState.AttackAndTrack) RotateShipAround(TargetGameObject.transform, side1, up1, back1);
				if (!OutofControl)
				{
					if (DoReverseThrust)
					{
						RotateAwayFromTarget(RotatetoMe);
					}
					else
					{
						RotateTowardsTarget(RotatetoMe);
					}
				}
			}

			// Throttle under 5% counts as idle for Thrust, so effects that read GetThrust stay
			// off.
			if (ThrottleSpeedMod < 0.05f) { Thrust = false; }

			// Example: TimeTillMaxSpeed 5, CTimeTillMaxSpeed 4 and throttle 0.6 give progress 0.8,
			// which clamps to 0.6 and pulls CTimeTillMaxSpeed back to 3.
			ThrottleProgress = CTimeTillMaxSpeed / TimeTillMaxSpeed;

			if (!(this.ThrottleProgress < this.ThrottleSpeedMod))
			{
				this.ThrottleProgress = this.ThrottleSpeedMod;
				this.CTimeTillMaxSpeed = this.TimeTillMaxSpeed * this.ThrottleProgress;
			}

			CollisionLook = Destination;
		}
	}

	/// <summary>
	/// Pushes against the given direction at a quarter of the main thrust scale.
	/// </summary>
	public virtual void ReverseThrust(Vector3 diffMC)
	{
		RigidB.AddForce(diffMC * -Speed * 0.5f * Time.deltaTime * 100, ForceMode.Force);
	}

	/// <summary>
	/// Rolls the drone 90 degrees from its aim at the target and pushes it sideways at 30% power,
	/// so it circles. The Speed flip inside the minimum distance lasts only until
	/// MovementController reloads Speed on the next step.
	/// </summary>
	public virtual void DroneOrbitAroundTarget(Transform Enemy)
	{
		float SecondaryVelocity = 0.3f;

		RotateShipAroundDr(Enemy, 0, 0, 1);
		diffMC = MyTransform.right.normalized;
		RigidB.AddForce(diffMC * Speed * SecondaryVelocity * Time.deltaTime * 200, ForceMode.Force);
		Thrust = true;
		if (!(Vector3.Distance(Enemy.position, MyTransform.position) <= MaxOrbitDistance))
		{
			RigidB.AddForce(MyTransform.forward.normalized * Speed * SecondaryVelocity * Time.deltaTime * 200, ForceMode.Force);
		}

		if (!(Vector3.Distance(Enemy.position, MyTransform.position) >= MinOrbitDistance))
		{
			Speed *= -1;
			RigidB.AddForce(MyTransform.forward.normalized * Speed * SecondaryVelocity * Time.deltaTime * 200, ForceMode.Force);
		}
	}

	/// <summary>
	/// Turns in 90-degree steps given by RotateUp, then thrusts along the nose, so the path bends
	/// round the target.
	/// </summary>
	public virtual void ShipOrbitAroundTarget(Transform Enemy, float SpeedMod)
	{
		RotateShipAroundDr(Enemy, (int)RotateUp.x, (int)RotateUp.y, (int)RotateUp.z);

		diffMC = MyTransform.forward.normalized;
		RigidB.AddForce(diffMC * Speed * SpeedMod * Time.deltaTime * 200, ForceMode.Force);
		Thrust = true;
	}

	/// <summary>
	/// Thrust then uses speed as an acceleration, so faster and slower ships in the group keep
	/// pace.
	/// </summary>
	public virtual void GroupMove(float speed)
	{
		FleetSpeed = speed;
		FleetMovement = true;
	}

	public virtual void SingleMove()
	{
		FleetMovement = false;
		print("single Move");
	}

	/// <summary>
	/// After the delay it enters the LookAt state facing RotAtDest.
	/// </summary>
	public virtual IEnumerator looktoDestDelay(float i)
	{
		yield return new WaitForSeconds(i);
		LookAt(RotAtDest);
	}

	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so right and up are each -1 or 0 and the
	/// bob lasts 3 or 4 seconds, pushing once per frame.
	/// </summary>
	public virtual IEnumerator RandomSideMovement()
	{
		if (this.Bobbing)
		{
			yield break;
		}

		int right = UnityEngine.Random.Range(-1, 1);
		int up = UnityEngine.Random.Range(-1, 1);
		float starttime = Time.time;
		int stop = UnityEngine.Random.Range(3, 5);
		this.Bobbing = true;

		while (this.Bobbing)
		{
			this.RigidB.AddRelativeForce(Vector3.right * right * -Speed * 0.5f * Time.deltaTime * 100, ForceMode.Force);
			this.RigidB.AddRelativeForce(Vector3.up * up * -Speed * 0.5f * Time.deltaTime * 100, ForceMode.Force);

			if (!(Time.time <= starttime + stop))
			{
				this.Bobbing = false;
			}

			yield return null;
		}
	}

	public virtual void RotateDegrees(Vector3 TargetAngle)
	{
		MyTransform.Rotate(TargetAngle);
	}

	/// <summary>
	/// Faces directly away from the point, turning smoothly at RotationSpeed.
	/// </summary>
	public virtual void RotateAwayFromTarget(Vector3 Target)
	{
		// Supposed to Look 180 degress away from position.
		if (RotateShip)
		{
			Vector3 HeadingVector = Target - MyTransform.position;

			HeadingVector.Normalize();
			HeadingVector *= -1;

			targetRotation = Quaternion.LookRotation(HeadingVector);

			// Smoothly rotate towards the target point.
			MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, targetRotation, Time.deltaTime * RotationSpeed);
		}
	}

	/// <summary>
	/// Aims at the target, then adds the angles in amount (y first, then x, then z) before
	/// slerping.
	/// </summary>
	public virtual void RotateSideToShip(Vector3 Target)
	{
		Quaternion q = Quaternion.LookRotation(Target - MyTransform.position);

		q.eulerAngles = new Vector3(q.eulerAngles.x, q.eulerAngles.y + amount.y, q.eulerAngles.z);
		q.eulerAngles = new Vector3(q.eulerAngles.x + amount.x, q.eulerAngles.y, q.eulerAngles.z);
		q.eulerAngles = new Vector3(q.eulerAngles.x, q.eulerAngles.y, q.eulerAngles.z + amount.z);

		MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, q, Time.deltaTime * RotationSpeed);
	}

	/// <summary>
	/// Uses the current Enemy and the side1, up1 and back1 offsets.
	/// </summary>
	public virtual void RotateShipAround()
	{
		RotateShipAround(Enemy.transform, side1, up1, back1);
	}

	//When target is the same(Side,Up,Back is 0;
	public virtual void RotateShipAround(Transform Target, int Side, int up, int back)
	{
		if (!(bool)(Target))
		{
			return;
		}
		// Offsets are in degrees: with Side 90 the ship settles 90 degrees to the side of the
		// target.
		Quaternion q = Quaternion.LookRotation(Target.position - MyTransform.position);

		q.eulerAngles = new Vector3(q.eulerAngles.x, q.eulerAngles.y + Side, q.eulerAngles.z);
		q.eulerAngles = new Vector3(q.eulerAngles.x + up, q.eulerAngles.y, q.eulerAngles.z);
		q.eulerAngles = new Vector3(q.eulerAngles.x, q.eulerAngles.y, q.eulerAngles.z + back);

		MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, q, Time.deltaTime * RotationSpeed);
	}

	/// <summary>
	/// Offsets here are counts of 90-degree steps, and the ship's current forward serves as the up
	/// vector, so Side 1 turns it a quarter turn off the target.
	/// </summary>
	public virtual void RotateShipAroundDr(Transform Target, int Side, int up, int back)
	{
		if (!(bool)(Target))
			return;
		// x is front and back, y is left and right
		Quaternion q = Quaternion.LookRotation(Target.position - MyTransform.position, MyTransform.forward);
		q.eulerAngles = new Vector3(q.eulerAngles.x, q.eulerAngles.y + 90 * Side, q.eulerAngles.z);
		q.eulerAngles = new Vector3(q.eulerAngles.x + 90 * up, q.eulerAngles.y, q.eulerAngles.z);
		q.eulerAngles = new Vector3(q.eulerAngles.x, q.eulerAngles.y, q.eulerAngles.z + 90 * back);
		MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, q, Time.deltaTime * RotationSpeed);
	}

	/// <summary>
	/// Multiplies the look at OrbitE by part of a look at TargetE, then clears RotatetoMe.
	/// </summary>
	public virtual void RotateShipInOrbit(Transform OrbitE, Transform TargetE, int back)
	{
		Quaternion q;
		Quaternion q2;

		q = Quaternion.LookRotation(OrbitE.position - MyTransform.position);

		q2 = Quaternion.LookRotation(TargetE.position - MyTransform.position, Vector3.right);

		q2.x = 0;
		q2.y = 0;

		q = q * q2;

		RotatetoMe = Vector3.zero;

		MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, q, Time.deltaTime * RotationSpeed);
	}

	public virtual void RotateTowardsTarget(Vector3 Target)
	{
		// A zero target means no aim point was set. Aiming at the ship's own position is skipped
		// as well, because it gives no direction to look along.
		if (Target == Vector3.zero) return;

		if (RotateShip && (Target - MyTransform.position) != Vector3.zero)
		{
			targetRotation = Quaternion.LookRotation(Target - MyTransform.position, RotateUp);

			MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, targetRotation, Time.deltaTime * RotationSpeed * DevRoationMod);
		}
	}

	/// <summary>
	/// Equal unit inertia on all axes makes the body respond to torque the same way on every axis.
	/// </summary>
	public virtual void SetInertia()
	{
		this.rigidbody.inertiaTensor = new Vector3(1f, 1f, 1f);
	}

// Order to Suborndinate (CPU routines and logic)
	public virtual void LookAt(Vector3 Target)
	{
		// Drops any orbit, switches to the LookAt state and plays the order sound through the
		// AudioForOrders child.
		this.SendMessage("DestroyOrbit", SendMessageOptions.DontRequireReceiver);
		this.CurrentMovementState = MovementState.LookAt;
		if ((bool) ((ShipAudioHandler)this.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))))
		{
			((ShipAudioHandler)this.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).LookOrder();
		}

		this.MovePosition = Target;
	}

	public virtual Vector3 TargetPosPrediction(GameObject LeadTarget)
	{
		Vector3 PN = LeadTarget.transform.position;
		Vector3 VP = LeadTarget.transform.forward.normalized;

		float VP2 = LeadTarget.transform.root.rigidbody.velocity.magnitude;
		VP2 = 1;

		float VT2 = MyTransform.root.rigidbody.velocity.magnitude;
		VT2 = 1;

		return PN + VP * VP2;
	}

	/// <summary>
	/// Copies pose recursively, matching children by name. A child of dst with no same-named child
	/// in src keeps its pose, and so do its descendants.
	/// </summary>
	public static void CopyTransformsRecurse(Transform src, Transform dst)
	{
		dst.position = src.position;
		dst.rotation = src.rotation;
		Transform child;
		foreach (Transform child_loopVariable in dst)
		{
			child = child_loopVariable;
			Transform curSrc = src.Find(child.name);
			if ((bool) curSrc)
			{
				CopyTransformsRecurse(curSrc, child);
			}
		}
	}

	public virtual void IsAttacking(Boolean IsAttackingB)
	{
		this.Attacking = IsAttackingB;
		this.MoveOrder = true;
		this.HoldFireOrder = false;
	}

	/// <summary>
	/// Player ships set Enemy here only for fighters and drones; otherwise the target is only taken
	/// off the ignore list. Every ship tracks the combatant, uses AttackRange as its stopping
	/// distance and orders its modules to attack.
	/// </summary>
	public virtual void Attack(GameObject Combatant)
	{
		if (!(Combatant))
			return;

		SelectedTargetList.length = 0;

		// for a player we need to have him remove the target from the ingore list
		if (MyTransform.tag != "Player")
		{
			this.Enemy = Combatant;
		}
		else
		{
			StartCoroutine(RemoveFromIgnoreTarget(Combatant));
		}

		if (ShipSt.ShipType.ToString() == "Fighter" || ShipSt.ShipType.ToString() == "Drone")
		{
			this.Enemy = Combatant;
		}

		TargetGameObject = Combatant;

		DistanceRange = AttackRange;

		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("AttackOrder", Combatant, SendMessageOptions.DontRequireReceiver);
		}

		Attacking = true;
		HoldFireOrder = false;
	}

	/// <summary>
	/// TrackAndFollow sets DistanceRange to FireRange, and this method then lowers it to 80%, so
	/// the later assignment wins: 150 gives 120.
	/// </summary>
	public virtual void AttackAndTrackSelectedUnit(GameObject Combatant)
	{
		if (transform.tag == "Player") { StartCoroutine(RemoveFromIgnoreTarget(Combatant)); }
		SelectedTargetList.length = 0;

		Enemy = Combatant;
		TrackAndFollow(Combatant);
		TargetGameObject = Combatant;

		//Use 80% of max range, enemy might have more range than us
		DistanceRange = FireRange * 0.8f;

		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("AttackOrder", Combatant, SendMessageOptions.DontRequireReceiver);
		}

		Attacking = true;
		HoldFireOrder = false;
	}

	/// <summary>
	/// Turrets engage the target while the ship's movement and Enemy stay unchanged.
	/// </summary>
	public virtual void AttackOrderToExteriorOnly(GameObject Combatant)
	{
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("AttackTarget", Combatant, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Attack a moudle
	public virtual void AttackModule(GameObject module)
	{
		// Modules are told to attack this module. Player ships keep Enemy unchanged but still move
		// toward it.
		ModuleTarget = module;
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("AttackTargetModule", module, SendMessageOptions.DontRequireReceiver);
		}

		if (MyTransform.tag != "Player") { this.Enemy = module; }
		TargetGameObject = module;

		DistanceRange = AttackRange;

		Attacking = true;
		HoldFireOrder = false;
	}

	/// <summary>
	/// Keeps the whole list for later refills by AttackController, picks the nearest entry as Enemy
	/// and moves into Attacking toward it.
	/// </summary>
	public virtual void Attack(Array Targets)
	{
		SelectedTargetList = Targets;
		HoldFireOrder = false;

		if ((Targets != null))
		{
			DistanceRange = AttackRange;

			// Set the closest ship to an enemy
			Enemy = FindClosestInTarget(Targets);

			// If this.transform has a player tag, then we should take this target off the ignore list
			if (transform.tag == "Player") { StartCoroutine(RemoveFromIgnoreTarget(Enemy)); }

			if ((bool) Enemy)
			{
				TargetGameObject = Enemy;

				BroadcastMessage("AttackTarget", Enemy, SendMessageOptions.DontRequireReceiver);

				// All in the fleet will move to attack
				SetCombatDirection(Enemy);
			}
		}
	}

//Special Attacks
	public virtual void FireNuke(Vector3 Position, GameObject obj)
	{
		//Can't even fire nukes make
		if (!CanFireNuke) { return; }
		//no ammo
		if (((ShipCargo) this.transform.GetComponent(typeof(ShipCargo))).NukeAmmo == 0) { return; }

		// Fires only with the ability enabled and ammo left. Ammo is read from ShipCargo, so a
		// ship without that component cannot pass the check.
		ShipSt.Perks.perklist.BroadcastMessage("NuclearCodesPerkActivated", SendMessageOptions.DontRequireReceiver);

		print("Creating nuke");
		// Will Mimic firing behaviour, its not homing but it does the same damage of a kinetic blast of that size in the radius specified

		Transform DroneSpawn = this.transform.Find("DroneSpawnPosition");
		Vector3 dronespawn = DroneSpawn.position;

		GameObject RobotInstance;
		RobotInstance = (GameObject) Instantiate(Resources.Load("Projectile prefabs/Nuke"), dronespawn, this.transform.rotation);
		RobotInstance.collider.enabled = false;

		((ShipCargo) this.transform.GetComponent(typeof(ShipCargo))).NukeAmmo = ((ShipCargo) this.transform.GetComponent(typeof(ShipCargo))).NukeAmmo - 1;

		Rocket ProRocket = (Rocket) RobotInstance.GetComponent(typeof(Rocket));
		// A homing nuke marks both tags hostile to each other. A nuke aimed at a point instead
		// checks for hostility within the explosion radius.
		if ((bool) obj)
		{
			ProRocket.TrackRocket(obj);

			UnitManag.CheckForHostility(gameObject.tag, obj.tag);
			UnitManag.CheckForHostility(obj.tag, gameObject.tag);
		}
		else
		{
			// Check for hostilies within radius
			ProRocket.NukePositionExplosion(Position);
			StartCoroutine(UnitManag.CheckForHostilityWithinRange(Position, ProRocket.ExplosionRadius, gameObject.tag));
		}

		RobotInstance.tag = transform.tag;

		RobotInstance.name = "Nuke";

		ProRocket.Owner = this.transform;
	}

	public virtual float GetSpeed()
	{
		return Speed;
	}

	public virtual void SetSpeed(float newSpeed)
	{
		Speed = newSpeed;
	}

	/// <summary>
	/// Player ships keep Enemy unchanged; only the weapons are told.
	/// </summary>
	public virtual void GroupAttack(GameObject Combatant)
	{
		if (transform.tag != "Player")
		{
			this.Enemy = Combatant;
		}

		DistanceRange = AttackRange;
		transform.BroadcastMessage("AttackTarget", Combatant, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Returns at once when the ship is already stopped, so repeated calls leave the fields
	/// untouched. Otherwise it cancels movement, attack, orbit, waypoints and boost, and hands
	/// CurrentState back to the stance.
	/// </summary>
	public virtual void StopMoving()
	{
		if (CurrentMovementState == MovementState.Stop) return;

		this.MovePosition = MyTransform.position;

		newDir = false;

		Attacking = false;
		// No move orders
		MoveOrder = false;

		// Back to the move stopping distance after any attack range.
		DistanceRange = MoveRange;

		this.SendMessage("DestroyOrbit", SendMessageOptions.DontRequireReceiver);
		this.CurrentMovementState = MovementState.Stop;
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);
		this.CurrentState = this.BehavioralState;

		AggressiveOldstate = MovementState.Stop;
		NeutralOldstate = MovementState.Stop;
		EvasiveOldstate = MovementState.Stop;

		// moveOrder
		OriginalDestination = MovePosition;
		MyTransform.BroadcastMessage("SetFollowWaypoints", false, SendMessageOptions.DontRequireReceiver);

		HasReachedDestination = true;
		TargetGameObject = null;

		this.SendMessage("DirectOrder", SendMessageOptions.DontRequireReceiver);
	}

	//this do not stop the gameobject from following a given move area
	public virtual void StopMovingScriptOrder()
	{
		// Like StopMoving, but with no early return and without touching MoveOrder or sending
		// DirectOrder.
		print(transform.name + " StopMovingScriptOrder");
		MovePosition = MyTransform.position;
		newDir = false;
		Attacking = false;
		DistanceRange = MoveRange;

		this.SendMessage("DestroyOrbit", SendMessageOptions.DontRequireReceiver);
		CurrentMovementState = MovementState.Stop;
		AggressiveOldstate = MovementState.Stop;
		NeutralOldstate = MovementState.Stop;
		EvasiveOldstate = MovementState.Stop;
		this.MyTransform.BroadcastMessage("SetFollowWaypoints", false);

		CurrentState = BehavioralState;

		// moveOrder
		OriginalDestination = MovePosition;

		HasReachedDestination = true;
		TargetGameObject = null;

		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Forgets the enemy and tells all child components that there is no target.
	/// </summary>
	public virtual void StopAttack()
	{
		Attacking = false;
		Enemy = null;

		this.MyTransform.BroadcastMessage("NoTarget", SendMessageOptions.DontRequireReceiver);
	}

	// Hold Fire
	public virtual void HoldFire()
	{
		// The HoldFireOrder value itself (true) is the argument of both broadcasts. EnableFire
		// sends false.
		HoldFireOrder = true;
		Enemy = null;
		MyTransform.BroadcastMessage("AttackTarget", HoldFireOrder, SendMessageOptions.DontRequireReceiver);
		MyTransform.BroadcastMessage("AttackTargetModule", HoldFireOrder, SendMessageOptions.DontRequireReceiver);
	}

	// In here to avoid copying and pasting
	public virtual void ClearTarget()
	{
		Enemy = null;
		TargetGameObject = null;
	}

	public virtual void EnableFire()
	{
		HoldFireOrder = false;
		MyTransform.BroadcastMessage("AttackTarget", HoldFireOrder, SendMessageOptions.DontRequireReceiver);
		MyTransform.BroadcastMessage("AttackTargetModule", HoldFireOrder, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// True only when the enemy is strictly closer than AttackRange.
	/// </summary>
	public virtual bool IsTargetWithinRange(GameObject Enemy)
	{
		if ((bool) Enemy && !((MyTransform.position - Enemy.transform.position).magnitude >= AttackRange))
			return true;
		return false;
	}

	/// <summary>
	/// Picks an entry uniformly at random; the int overload of Random.Range excludes TargetNum.
	/// </summary>
	public virtual GameObject AttackRandomInTarget()
	{
		GameObject targ = null;

		if ((Target != null))
		{
			int TargetNum = Target.length;
			targ = (GameObject) Target[UnityEngine.Random.Range(0, TargetNum)];
			return targ;
		}
		else
		if (Target == null)
		{
			StopAttack();
			MovePosition = MyTransform.position;
			return null;
		}

		return targ;
	}

	public virtual void SetTargetList(GameObject[] targetList)
	{
		Target = targetList;
	}

	//SET TARGETS, Gameobjects, should be done when all object is being loaded, returns nothing because it cant happen yet
	public virtual void AddToTargetList(GameObject targetobj)
	{
		if (Target == null) { Target = new Array(); }

		Target.Push(targetobj);
	}

	//really only used to updat PrefTargets if objects are destroyed, or when there is a SelectedTargetList being used
	public virtual void UpdatePrefTargetList()
	{
		// Walks a copy so removals do not disturb the loop, while i tracks the position in the
		// live list. Example: [A, null, B] keeps A (i becomes 1), removes index 1, then keeps B at
		// index 1, giving [A, B].
		int i = 0;
		foreach (GameObject targ in new Array(PrefTargets))
		{
			if (!(bool) targ)
			{
				PrefTargets.RemoveAt(i);
			}
			else i++;
		}
	}

	//Maintain the array and cleant up any null objects it may contain
	//this is mostly done to ensure that the array's length variable reports the correct information.
	public virtual IEnumerator UpdateTargetList()
	{
		// Ignored targets are removed first, one per frame; the null entries are cleaned
		// afterwards.
		yield return StartCoroutine(TargetIgnoreFunc());
		int i = 0;
		foreach (GameObject targ in new Array(Target))
		{
			if (!(bool) targ) Target.RemoveAt(i);
			else i++;
		}
	}

	//really only used to updat PrefTargets if objects are destroyed, or when there is a SelectedTargetList being used
	public virtual void UpdateSelectedTargetList()
	{
		// Same copy-and-index cleanup as UpdatePrefTargetList.
		int i = 0;
		foreach (GameObject targ in new Array(SelectedTargetList))
		{
			if (!(bool) targ)
			{
				SelectedTargetList.RemoveAt(i);
			}
			else i++;
		}
	}

	//The MAIN Function thats equivanlent to UpdateTargetList for Seen Targets
	//this function will scan it's vicinity for units and store the seen units
	//into a ship's unique list.
	public virtual IEnumerator UpdateAllSeenTargetList()
	{
		// Runs once a second for the life of the ship. Any exception is printed and the loop
		// carries on, so one bad entry does not stop the radar.
		int i = 0;
		while (true)
		{
			try
			{
				// Will Ping all Ship In range friendly and not friendly, this will effect AI    
				if (UnitManag)
				{
					// Replaced wholesale on each pass, so additions made to Target between passes
					// last one second.
					Target = UnitManag.IsShipSeenList2(MyTransform.tag);
				}
				else
				{
					Target.length = 0;
				}

				if ((AddToTargets != null) && AddToTargets.Length > 0)
				{
					Target = Target.Concat(AddToTargets);
				}

				// Add targets pinging my system, this also includes notifications via combatlink so allow player to take action
				foreach (GameObject pings in new Array(TargetsPingingMe))
				{
					// For bad objects
					if (!(bool) pings && TargetsPingingMe.length > 0)
					{
						TargetsPingingMe.Remove(pings);
					}

					// The pinging ship's own RadarRange decides when it drops out of this list.
					if ((bool) pings && !(Vector3.Distance(pings.transform.position, transform.position) <= ((ShipStats) pings.GetComponent(typeof(ShipStats))).RadarRange) && TargetsPingingMe.length > 0 && pings)
					{
						i = 0;
						foreach (GameObject dd in new Array(TargetsPingingMe))
						{
							// Found it, remove it
							if (dd == pings)
							{
								TargetsPingingMe.RemoveAt(i);
							}
							else i++;
						}
					}
				}

				// Pinging ships are added even when the unit manager did not list them as seen.
				if ((Target != null) && (TargetsPingingMe.length > 0) && (TargetsPingingMe != null))
				{
					Target = Target.Concat(TargetsPingingMe);
				}
			}
			catch (Exception ee)
			{
				print(ee);
			}

			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Clears the matching slot to null, one slot per frame; the array keeps its length.
	/// </summary>
	public virtual IEnumerator RemoveFromIgnoreTarget(GameObject obj)
	{
		if (this.IgnoreTargets != null)
		{
			for (int i = 0; i < IgnoreTargets.Length; i++)
			{
				if (obj == IgnoreTargets[i])
				{
					IgnoreTargets[i] = null;
				}

				yield return null;
			}
		}
	}

	/// <summary>
	/// Removes ignored objects from Target, yielding one frame per entry.
	/// </summary>
	public virtual IEnumerator TargetIgnoreFunc()
	{
		if (IgnoreTargets != null)
		{
			foreach (GameObject targ in IgnoreTargets)
			{
				if ((bool) targ)
				{
					Target.Remove(targ);
				}
				yield return null;
			}
		}
	}

	//Reset the seen arrays each turn using the Update function so that
	//this array can be properly recyled.
	public virtual void ResetArrays()
	{
		// New arrays, not cleared ones, so lists already returned by HostilesSeenByRadar keep
		// their contents.
		FriendlySeenTargets = new Array();
		NeutralSeenTargets = new Array();
		HostileSeenTargets = new Array();
		SeenTargets = new Array();
	}

	// Depending on the tag and type, it loads the correct detection array into seentargets
	public virtual Array HostilesSeenByRadar(Array list, bool notify, int DetectionType)
	{
		// Scans list for objects this ship can detect and adds new ones to the category's seen
		// list, which it returns after pruning. DetectionType 0, 1 and 2 reuse the persistent
		// lists; 3 starts empty.
		if (TestReturnNull) return null;

		float SignalPow = 0;
		float TotalRadarDistance = 0;
		Vector3 dir;

		if (DetectionType == 0)
			SeenTargets = FriendlySeenTargets;
		else if (DetectionType == 1)
			SeenTargets = NeutralSeenTargets;
		else if (DetectionType == 2)
			SeenTargets = HostileSeenTargets;
		else if (DetectionType == 3)
			SeenTargets = new Array();

		float distance = 0;
		float newRadarMass = 0;

		// You cant be seen by one self either..
		for (int i = 0; i < SeenTargets.length; i++)
		{
			if (SeenTargets[i] == (object) gameObject)
			{
				SeenTargets.RemoveAt(i);
			}
		}

		// You cant see one self
		for (int i = 0; i < list.length; i++)
		{
			if (list[i] == (object) gameObject)
			{
				list.RemoveAt(i);
			}
		}

		// Detection example: RadarRange 500, SignalBeyondRadar 0, RadarMassModDetector 200 and
		// EnergySignature 50 give a mass term of 150, so the target is seen only within 350. An
		// EnergySignature of 200 gives the full 500.
		foreach (GameObject Target in list)
		{
			if ((bool)Target)
			{
				// Find Angle between, and find Range -- A quick workaround
				dir = Target.transform.position - MyTransform.position;
				dir.Normalize();

				// We must see if enemy is hidden by obstacles then we wont find it
				RaycastHit dirHit = new RaycastHit();

				// What if the target is not a ship but a supply drop, we must check if this type of object contains shipstats
				if (Target.GetComponent<ShipStats>() != null)
				{
					//signal location + distance from obstacles to signal (if smaller the larger the signal)
					TotalRadarDistance = Target.GetComponent<CombatLayerChanger>().SignalBeyondRadar;

					//actual distance that totalDistance can never exceed
					SignalPow = Target.GetComponent<ShipStats>().EnergySignature;
				}

				// The raw range check includes the target's SignalBeyondRadar, and the mass term
				// below narrows it.
				distance = Vector3.Distance(MyTransform.position, Target.transform.position);

				//Make sure it's within a possibility of being "seen"
				if (distance < ShipSt.RadarRange + TotalRadarDistance)
				{
					//we are scanning in forward Direction, it can be hidden from radar behind objects
					if (Physics.Raycast(transform.position + dir * ProxSphereSize, dir, out dirHit, ShipSt.RadarRange + TotalRadarDistance, ~CombinedMask))
					{
						// The ray starts ProxSphereSize out along dir. The first thing it hits
						// must have a Rigidbody; it is not compared with Target.
						if ((bool)dirHit.collider.attachedRigidbody)
						{
							//Masks the effect the radar has on a ship, if not using a mask, always on
							newRadarMass = RadarMassModDetector - SignalPow;

							//Radar Distance 
							if (!(newRadarMass + distance > ShipSt.RadarRange + TotalRadarDistance))
							{
								// We cant see if a unit has cloaked
								if (Target.GetComponent<CombatLayerChanger>() != null && MyTransform.tag == "Player")
								{
									if (Target.GetComponent<CombatLayerChanger>().Seen) RSeen = true;
								}
								else
									RSeen = true;

								//make sure entries to SeenTargets are unique..
								foreach (GameObject go in SeenTargets)
								{
									if (go == Target) RSeen = false;
								}

								if (RSeen)
								{
									SeenTargets.Add(Target);

									// Notify by playing sound effect, only on initial find
									if (notify && Target.GetComponent<ShipStats>() != null && MyTransform.tag == "Player" &&
										MyTransform.Find("AudioForOrders") && MyTransform.Find("AudioForOrders"))
									{
										//Play Audio only for fighters up, sensor drones are fighters. 1 = sensordrones
										if ((int)((ShipStats)MyTransform.GetComponent(typeof(ShipStats))).ShipType > 1)
											((ShipAudioHandler)MyTransform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).EnemyContact();
									}
								}//End Unique 

								// Hostile scans with active scan on tell the target, which adds
								// this ship to its TargetsPingingMe.
								if (ShipSt.ActiveScan && DetectionType == 2)
								{
									Target.SendMessage("AddToTarget", MyTransform.gameObject, SendMessageOptions.DontRequireReceiver);
								}
							}//End InRange
						}//End Collider
					}//End RayCast
				} // End Is in Range
			}
		}//End List Loop

		int z = 0;
		RSeen = false;

		// CleanList: a copy is walked, as entries leave the list; z stays on the list's entry (it moves on only past a kept one)
		foreach (GameObject ss in new Array(SeenTargets))
		{
			if (ss == null) SeenTargets.RemoveAt(z);

			if ((bool)ss)
			{
				// Hostile lists drop anything whose tag is no longer hostile.
				if (DetectionType == 2 && !UnitManag.IsTagHostile(MyTransform.tag, ss.tag)) SeenTargets.RemoveAt(z);

				// Player specific
				if ((bool)ss && MyTransform.tag == "Player")
				{
					// CombatLayerChanger will be on a ship doing special detection
					if (ss.GetComponent<CombatLayerChanger>())
					{
						// Property Stealth on target is set to true
						if (!(ss.GetComponent<CombatLayerChanger>().Seen) && (bool)(SeenTargets[z] as UnityEngine.Object))
							SeenTargets.RemoveAt(z);

						//always seen?
						if (ss.GetComponent<CombatLayerChanger>().AllwaysSeenBool)
						{
							TotalRadarDistance = 0;
							SignalPow = 0;

							if (ss.GetComponent<ShipStats>() != null)
							{
								//signal location + distance from obstacles to signal (if smaller the larger the signal)
								TotalRadarDistance = ss.GetComponent<CombatLayerChanger>().SignalBeyondRadar;

								//actual distance that totalDistance can never exceed
								SignalPow = ss.GetComponent<ShipStats>().EnergySignature;
							}

							distance = Vector3.Distance(MyTransform.position, ss.transform.position);

							// Always-seen targets still leave the list once they are beyond radar
							// range plus the mass term.
							if (!(distance <= ShipSt.RadarRange + TotalRadarDistance))
							{
								newRadarMass = RadarMassModDetector - SignalPow;

								//Check if its in viewing range with the added detection signal, if not remove it from target list
								if (!(newRadarMass + distance <= ShipSt.RadarRange + TotalRadarDistance) && (bool)(SeenTargets[z] as UnityEngine.Object))
								{
									SeenTargets.RemoveAt(z);
								}
							}
						}
					}
					// Friendly, Neutral, Enemy System
					if (!UnitManag.CheckIfTargetIsInCorrectList(ss.tag, DetectionType)) SeenTargets.RemoveAt(z);
				}
			}

			if (z < SeenTargets.length && SeenTargets[z] == (object)ss) z++;
		}//End Remove Stealth Tagets   

		return SeenTargets;
	}

//Unit Radar Scanner Maintenance Method
//similar to UpdateTargetListFunction;
	public virtual Array UnitsSeenByRadar(Array list)
	{
		// Lists objects within RadarRange plus five times their EnergySignature (500 + 20 * 5 =
		// 600) that are not already in SeenTargets. Neither list is changed.
		float locSignalPow = 0;

		Array AllSeenTargets = new Array();

		foreach (GameObject Target in list)
		{
			if ((bool)Target)
			{
				if (Target.GetComponent<ShipStats>() != null)
				{
					locSignalPow = Target.GetComponent<ShipStats>().EnergySignature;
				}

				//+distance provided by EnergySignature
				if (Vector3.Distance(MyTransform.position, Target.transform.position) < ShipSt.RadarRange + locSignalPow * 5)
				{
					RSeen = true;

					//make sure entries to SeenTargets are unique..
					foreach (GameObject go in SeenTargets)
					{
						if (go == Target) RSeen = false;
					}

					if (RSeen)
					{
						AllSeenTargets.Add(Target);
					}
				}
			}
		}

		return AllSeenTargets;
	}//End Function

	// Is the ship even able to see You
	public virtual bool CanISeeYou(GameObject go)
	{
		// A cloaked target (Seen false) is never visible. Otherwise visibility is simply strictly
		// within RadarRange.
		if ((bool)go.GetComponent<CombatLayerChanger>() && go.GetComponent<CombatLayerChanger>().Seen == false) return false;

		if (Vector3.Distance(MyTransform.position, go.transform.position) < ShipSt.RadarRange) return true;
		else return false;
	}

	/// <summary>
	/// Overwrites PrefTargets with the given list and returns its nearest live entry. A null list
	/// stops attacking and holds position instead.
	/// </summary>
	public virtual GameObject FindClosestInTarget(Array NewTargets)
	{
		GameObject Closest = null;
		int closestDist = 100000000;
		//attack the closest ship in the list
		PrefTargets = NewTargets;

		if ((NewTargets != null))
		{
			foreach (GameObject targ in NewTargets)
			{
				if (targ)
				{
					Vector3 diff = MyTransform.position - targ.transform.position;

					// The best distance is stored truncated to int. After a pick at 12.7 (stored
					// as 12), a later target at 12.3 does not replace it, because it is not below
					// 12; one at 11.9 does.
					if (!(diff.magnitude >= closestDist))
					{
						Closest = targ;
						closestDist = (int)diff.magnitude;
					}
				}
			}
		}
		else
		if (NewTargets == null)
		{
			StopAttack();
			MovePosition = MyTransform.position;
			return null;
		}

		return Closest;
	}

	/// <summary>
	/// Only targets carrying CombatLayerChanger can be seen here, within RadarRange plus their
	/// SignalBeyondRadar.
	/// </summary>
	public virtual bool CanISeeTarget(Transform Targ)
	{
		if ((bool) Targ)
		{
			float distance = Vector3.Distance(MyTransform.position, Targ.position);
			if ((bool) Targ.GetComponent<CombatLayerChanger>() && !(distance >= ShipSt.RadarRange + Targ.GetComponent<CombatLayerChanger>().SignalBeyondRadar))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns true when the enemy appears in the unit manager's seen list for the enemy's own tag,
	/// or when it is strictly within this ship's radar range. The latter also updates
	/// LastknownEnemyPosition.
	/// </summary>
	public virtual bool TargetIsSeen(GameObject Enemy)
	{
		if ((bool) Enemy)
		{
			float distance = Vector3.Distance(MyTransform.position, Enemy.transform.position);
			foreach (GameObject go in UnitManager.GetInstance().IsShipSeenList2(Enemy.tag))
			{
				// can you attack enemy, if its not in seen target list its not being seen and you shouldnt be able to atack it
				if (go == Enemy) { return true; }
			}

			if (!(distance >= ShipSt.RadarRange))
			{
				LastknownEnemyPosition = Enemy.transform.position;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Appends without a duplicate check. The radar loop prunes entries once they move out of their
	/// own radar range.
	/// </summary>
	public virtual void AddToTarget(GameObject newTarg)
	{
		TargetsPingingMe.Add(newTarg);
	}

	/// <summary>
	/// Searches PrefTargets, or Target when PrefTargets is empty, within SeekTargetDistance. Each
	/// pick shrinks the search radius to the picked distance, so later picks must be closer. With
	/// nothing found, it searches TargetsPingingMe within 100000.
	/// </summary>
	public virtual GameObject FindClosestEnemy()
	{
		float distance = 100000f;
		GameObject closestGO = null;
		int SeekTargetDistanceV2 = SeekTargetDistance;

		//Find the Enemy Priray Target, remove all null entries first
		// no main Target exists, use target maintained in Seen list
		Array ClosestTarget = new Array();
		UpdatePrefTargetList();
		if (PrefTargets.length == 0)
		{
			ClosestTarget = Target;
		}
		else
		{
			ClosestTarget = PrefTargets;
		}

		//Target is never null.. selected target list however can be..
		if ((ClosestTarget != null))
		{
			foreach (GameObject targ in ClosestTarget)
			{
				if (targ && !(Vector3.Distance(MyTransform.position, targ.transform.position) >= SeekTargetDistanceV2))
				{
					if (IgnoreTargets != null)
					{
						for (int i = 0; i < IgnoreTargets.Length; i++)
						{
							if ((bool) IgnoreTargets[i])
							{
								if (targ != IgnoreTargets[i])
								{
									closestGO = targ;
									SeekTargetDistanceV2 = (int)Vector3.Distance(MyTransform.position, targ.transform.position);
								}
							}
							else
								IgnoreTargets[i] = null;
						}
					}
					else
					{
						closestGO = targ;
						SeekTargetDistanceV2 = (int)Vector3.Distance(MyTransform.position, targ.transform.position);
					}
				}
			}
		}

		// look through targets pinging me
		if (!(bool)closestGO && TargetsPingingMe.length > 0)
		{
			SeekTargetDistanceV2 = (int)distance;

			foreach (GameObject targ in TargetsPingingMe)
			{
				if (targ && !(Vector3.Distance(MyTransform.position, targ.transform.position) >= SeekTargetDistanceV2))
				{
					if (IgnoreTargets != null)
					{
						foreach (GameObject ign in IgnoreTargets)
						{
							if (targ != ign)
							{
								closestGO = targ;
								SeekTargetDistanceV2 = (int)Vector3.Distance(MyTransform.position, targ.transform.position);
							}
						}
					}
					else
					{
						closestGO = targ;
						SeekTargetDistanceV2 = (int)Vector3.Distance(MyTransform.position, targ.transform.position);
					}
				}
			}
		}
		else if (ClosestTarget == null)
		{
			// there is no enemy, stop attack
			StopAttack();
			MovePosition = MyTransform.position;
			return null;
		}

		return closestGO;
	}

	/// <summary>
	/// Sets a new goal and stopping distance without changing CurrentMovementState, so the current
	/// branch carries on toward the new MovePosition.
	/// </summary>
	public virtual void SetWaypointDirection(Vector3 TargetPositionFromPlayer)
	{
		Attacking = false;
		MoveOrder = true;
		MovePosition = TargetPositionFromPlayer;
		OriginalDestination = MovePosition;
		DistanceRange = MoveRange;
		TargetGameObject = null;
		newDir = false;

		this.SendMessage("DirectOrder", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Keeps MovePosition. A ship that is already stopped stays stopped; a moving one re-enters the
	/// move order.
	/// </summary>
	public virtual void SetTargetDirectionLastPos()
	{
		Attacking = false;
		MoveOrder = true;
		DistanceRange = MoveRange;
		TargetGameObject = null;
		newDir = false;

		if (CurrentMovementState != MovementState.Stop) SetMoveState();
	}

	/// <summary>
	/// Same as SetTargetDirection, except that PrecisionMovement is always off.
	/// </summary>
	public virtual void SetDepartueTargetDirection(Vector3 TargetPositionFromPlayer)
	{
		Attacking = false;
		MoveOrder = true;
		PrecisionMovement = false;
		MovePosition = TargetPositionFromPlayer;
		OriginalDestination = MovePosition;
		EvasiveOldstate = MovementState.MoveToDestination;
		NeutralOldstate = MovementState.MoveToDestination;
		AggressiveOldstate = MovementState.MoveToDestination;
		CurrentMovementState = MovementState.MoveToDestination;
		DistanceRange = MoveRange;
		TargetGameObject = null;
		newDir = false;

		SetMoveState();

		this.SendMessage("DroneMoveOrder", SendMessageOptions.DontRequireReceiver);
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Player ships get PrecisionMovement and turn in place before thrusting; others thrust while
	/// turning. All saved states become MoveToDestination, so stances resume this move.
	/// </summary>
	public virtual void SetTargetDirection(Vector3 TargetPositionFromPlayer)
	{
		if (transform.tag == "Player") { PrecisionMovement = true; }
		else { PrecisionMovement = false; }

		Attacking = false;
		MoveOrder = true;
		MovePosition = TargetPositionFromPlayer;
		OriginalDestination = MovePosition;
		EvasiveOldstate = MovementState.MoveToDestination;
		NeutralOldstate = MovementState.MoveToDestination;
		AggressiveOldstate = MovementState.MoveToDestination;
		CurrentMovementState = MovementState.MoveToDestination;
		DistanceRange = MoveRange;
		TargetGameObject = null;
		newDir = false;

		SetMoveState();

		this.SendMessage("DroneMoveOrder", SendMessageOptions.DontRequireReceiver);
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Enters FreeMove, which never ends on arrival, and draws no move line on the tactical map,
	/// which requires a tacticalMapScript on this object.
	/// </summary>
	public virtual void SetDirection(Vector3 TargetDirection)
	{
		print("Set Direction " + transform.name);
		Attacking = false;
		MoveOrder = true;
		MovePosition = TargetDirection;
		OriginalDestination = MovePosition;

		DistanceRange = MoveRange;
		TargetGameObject = null;
		newDir = false;

		//We told him to move to position on the map..
		this.SendMessage("SetMoveState", SendMessageOptions.DontRequireReceiver);

		if (transform.tag == "Player")
		{
			this.transform.Find("AudioForOrders").SendMessage("SetMoveState");
		}

		//Destroy orbit if we were calculating one
		this.SendMessage("DestroyOrbit", SendMessageOptions.DontRequireReceiver);
		if (transform.tag == "Player")
		{
			this.SendMessage("ShowTemporaryDirection", MovePosition);
		}

		CurrentMovementState = MovementState.FreeMove;
		AggressiveOldstate = MovementState.FreeMove;
		NeutralOldstate = MovementState.FreeMove;
		EvasiveOldstate = MovementState.FreeMove;

		((tacticalMapScript) GetComponent(typeof(tacticalMapScript))).DrawLineMove = false;

		// Formation flying is allowed to use overdrive
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);

		this.SendMessage("DroneMoveOrder", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Resolves a collider to its Rigidbody's object and heads there with MoveToDestinationGO.
	/// Same-tag targets switch to following instead: drones take a random follow point, eels close
	/// in fully, and other ships follow at FollowRange.
	/// </summary>
	public virtual void SetTargetDirectionObj(GameObject TargetObj)
	{
		// We dont want to lead other ships to engage another target
		FleetMovement = false;

		DistanceRange = MoveRange;

		Attacking = false;
		MoveOrder = true;
		newDir = false;

		//We need to use MovetoDestinationGO, because we check for radar too
		EvasiveOldstate = MovementState.MoveToDestinationGO;
		NeutralOldstate = MovementState.MoveToDestinationGO;
		AggressiveOldstate = MovementState.MoveToDestinationGO;

		CurrentMovementState = MovementState.MoveToDestinationGO;

		// Formation flying is allowed to use overdrive
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);

		// no Ready, set to inactive
		transform.SendMessage("LinerenderToFalse", SendMessageOptions.DontRequireReceiver);

		//If target is a drifting cargo or other none damagable object
		if (TargetObj.collider)
		{
			if ((bool) TargetObj.collider.attachedRigidbody)
			{
				TargetGameObject = TargetObj.collider.attachedRigidbody.gameObject;
				MovePosition = TargetObj.collider.attachedRigidbody.gameObject.transform.position;
			}
			else
			{
				TargetGameObject = TargetObj;
				MovePosition = TargetObj.transform.position;
			}
		}
		else
		{
			TargetGameObject = TargetObj;
			MovePosition = TargetObj.transform.position;
		}

		// Every branch below relies on TargetGameObject being set above, and reads its tag.
		OriginalDestination = MovePosition;

		// Test if it is a friendly fleet
		// Also this will only happen for other drones
		if (TargetGameObject != this.gameObject &&
			TargetGameObject.tag == transform.tag)
		{
			if ((bool) ((Drone)transform.GetComponent(typeof(Drone))))
			{
				if ((bool) ((Drone)transform.GetComponent(typeof(Drone))))
				{
					if ((bool)transform.GetComponent("DroneController"))
					{
						// The Rearm value is read by name through the UnityScript runtime, because
						// DroneController is looked up by its string name.
						if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(transform.GetComponent("DroneController"), "Rearm")))
						{
							//Dont break away when rearm
							DistanceRange = MoveRange;
						}
						else
						{
							//Stay close, dont break away
							DistanceRange = 30;
							CurrentMovementState = MovementState.Following;

							Transform follow;
							//if player is selecting a ship with the follow points on selected, use formatinon flying instead of single ship following
							if ((bool) TargetGameObject.transform.Find("DroneFollowPoints"))
							{
								// With follow points present, each drone takes one at random, so
								// several drones spread out round the mother ship.
								int childs = TargetGameObject.transform.Find("DroneFollowPoints").childCount;
								follow = TargetGameObject.transform.Find("DroneFollowPoints").transform.GetChild(UnityEngine.Random.Range(0, childs));
							}
							else
							{
								follow = TargetGameObject.transform;
							}

							TargetGameObject = follow.gameObject;
							MovePosition = follow.transform.position;
						}
					}
					else
					{
						if ((bool) ((Drone)transform.GetComponent(typeof(Drone))).TargetLoot)
						{
							//Dont break away when rearm
							DistanceRange = MoveRange;
						}
						else
						{
							//Repair drones should do the same
							if ((bool) ((RepairDrone)transform.GetComponent(typeof(RepairDrone))))
							{
								if ((bool) (((RepairDrone)transform.GetComponent(typeof(RepairDrone))).TargetToRepair))
								{
									//Dont break away when rearm
									DistanceRange = MoveRange;
								}
								else
								{
									//Stay close, dont break away
									DistanceRange = 30;
									CurrentMovementState = MovementState.Following;

									int childs = TargetGameObject.transform.Find("DroneFollowPoints").childCount;

									Transform follow = TargetGameObject.transform.Find("DroneFollowPoints").transform.GetChild(UnityEngine.Random.Range(0, childs));

									TargetGameObject = follow.gameObject;
									MovePosition = follow.transform.position;
								}
							}
							else
							{
								//Stay close, dont break away
								DistanceRange = 30;
								CurrentMovementState = MovementState.Following;
								Transform follow;
								if ((bool) TargetGameObject.transform.Find("DroneFollowPoints"))
								{
									int childs = TargetGameObject.transform.Find("DroneFollowPoints").childCount;
									follow = TargetGameObject.transform.Find("DroneFollowPoints").transform.GetChild(UnityEngine.Random.Range(0, childs));
								}
								else
								{
									follow = TargetGameObject.transform;
								}

								TargetGameObject = follow.gameObject;
								MovePosition = follow.transform.position;
							}
						}
					}

					print("Drone Follow");
				}
			}
			else if ((bool) ((EelScript)transform.GetComponent(typeof(EelScript))))
			{
				if ((bool) ((EelScript)transform.GetComponent(typeof(EelScript))))
				{
					// A stopping distance of 0 means the eel never counts as arrived and keeps
					// closing in.
					DistanceRange = 0;
					SetMoveState();
				}
			}
			else
			{
				DistanceRange = FollowRange;
				CurrentMovementState = MovementState.Following;
				print("Following my friend " + TargetGameObject.name);
			}
		}
		else
		{
			// Targets of another tag, and this ship itself, get a plain move order.
			SetMoveState();
		}

		this.SendMessage("DroneMoveOrder", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Moves to the formation object with a 20-unit stopping distance. MoveToDestination re-reads
	/// its position on every step.
	/// </summary>
	public virtual void SetNewFormationMove(GameObject TargetObj)
	{
		DistanceRange = 20;

		// Formation flying is allowed to use overdrive
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);

		MoveOrder = true;
		newDir = false;

		MovePosition = TargetObj.transform.position;
		TargetGameObject = TargetObj;

		CurrentMovementState = MovementState.MoveToDestination;

		print("Formation Follow " + TargetGameObject.name);

		// So the player gets the direction
		if (transform.tag == "Player")
		{
			this.SendMessage("ShowTemporaryDirection", MovePosition);
		}

		this.SendMessage("DroneMoveOrder", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Turns toward the object first, checking once per frame until the nose is within 35 degrees,
	/// and only then issues the move.
	/// </summary>
	public virtual IEnumerator SetFormationMove(GameObject TargetObj)
	{
		LookAt(TargetObj.transform.position);

		while (true)
		{
			if (Vector3.Angle(TargetObj.transform.position - MyTransform.position, MyTransform.forward) < 35)
			{
				break;
			}

			yield return null;
		}

		Attacking = false;
		MoveOrder = true;
		newDir = false;

		//drones and unique controls
		TargetGameObject = TargetObj;

		MovePosition = TargetObj.transform.position;
		DistanceRange = MoveRange;

		// Formation flying is allowed to use overdrive
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);

		OriginalDestination = MovePosition;

		// Hooked up drones to old system
		this.SendMessage("DroneMoveOrder", SendMessageOptions.DontRequireReceiver);
		SetMoveState();
	}

	/// <summary>
	/// Follows a non-hostile object at FollowRange. An object whose Rigidbody belongs to this ship
	/// ends the call early.
	/// </summary>
	public virtual void TrackAndFollowNonHostile(GameObject TargetObj)
	{
		if (TargetObj.collider && (bool) TargetObj.collider.attachedRigidbody)
		{
			TargetGameObject = TargetObj.collider.attachedRigidbody.gameObject;
		}

		if (this.TargetGameObject == this.gameObject)
		{
			return;
		}

		DistanceRange = FollowRange;

		Attacking = false;
		MoveOrder = true;
		newDir = false;

		//Notify the pilot of our following intentsions
		if (transform.tag == "Player")
		{
			this.transform.Find("AudioForOrders").SendMessage("SetMoveState");
		}

		transform.SendMessage("LinerenderToFalse", SendMessageOptions.DontRequireReceiver);

		//If target is a drifting cargo or other none damagable object
		if (TargetObj.collider)
		{
			if ((bool) TargetObj.collider.attachedRigidbody)
			{
				TargetGameObject = TargetObj.collider.attachedRigidbody.gameObject;
				MovePosition = TargetObj.collider.attachedRigidbody.gameObject.transform.position;
			}
			else
			{
				TargetGameObject = TargetObj;
				MovePosition = TargetObj.transform.position;
			}
		}
		else
		{
			TargetGameObject = TargetObj;
			MovePosition = TargetObj.transform.position;
		}

		OriginalDestination = MovePosition;

		if (TargetGameObject != this.gameObject)
		{
			CurrentMovementState = MovementState.Following;
		}

		// Formation flying is allowed to use overdrive
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);

		this.SendMessage("DroneMoveOrder", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Dogfighters hand over to Attack. Other ships arm their modules and use AttackAndTrack,
	/// closing to FireRange and then turning in place.
	/// </summary>
	public virtual void TrackAndFollow(GameObject TargetObj)
	{
		DistanceRange = FireRange;

		Attacking = false;
		MoveOrder = true;
		newDir = false;

		//Notify the pilot of our following intentsions
		if (transform.tag == "Player")
		{
			this.transform.Find("AudioForOrders").SendMessage("SetMoveState");
		}

		// Formation flying is allowed to use overdrive
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);

		transform.SendMessage("LinerenderToFalse", SendMessageOptions.DontRequireReceiver);

		//If target is a drifting cargo or other none damagable object
		if (TargetObj.collider)
		{
			if ((bool) TargetObj.collider.attachedRigidbody)
			{
				TargetGameObject = TargetObj.collider.attachedRigidbody.gameObject;
				MovePosition = TargetObj.collider.attachedRigidbody.gameObject.transform.position;
			}
			else
			{
				TargetGameObject = TargetObj;
				MovePosition = TargetObj.transform.position;
			}
		}
		else
		{
			TargetGameObject = TargetObj;
			MovePosition = TargetObj.transform.position;
		}

		OriginalDestination = MovePosition;

		if (TargetGameObject != this.gameObject)
		{
			if (DogFighter)
			{
				Attack(TargetObj);
			}
			else
			{
				if ((bool) ExteriorModulePL)
				{
					ExteriorModulePL.BroadcastMessage("AttackOrder", TargetGameObject, SendMessageOptions.DontRequireReceiver);
				}

				DistanceRange = FireRange;
				CurrentMovementState = MovementState.AttackAndTrack;
			}
		}

		this.SendMessage("DroneMoveOrder", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Used once the ship comes to a stop after reaching the destination.
	/// </summary>
	public virtual void SetRotationAtDestination(Vector3 rot)
	{
		SetRotAtDest = true;
		RotAtDest = rot;
	}

	public virtual GameObject GetTargetGameObject()
	{
		return TargetGameObject;
	}

	// These are the same except for the mode it enters
	public virtual void SetCombatDirection(Vector3 TargetPositionFromPlayer)
	{
		// Formation flying is allowed to use overdrive
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);

		// Used as a direction by the SeekTarget branch, which scales it by 300 from the ship's
		// position.
		MovePosition = TargetPositionFromPlayer;
		OriginalDestination = MovePosition;

		DistanceRange = AttackRange;
		MoveOrder = true;
		newDir = false;

		Attacking = true;
		HoldFireOrder = false;

		this.SendMessage("DestroyOrbit", SendMessageOptions.DontRequireReceiver);
		this.CurrentMovementState = MovementState.SeekTarget;

		this.SendMessage("DroneMoveOrder", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Locks the object as both target and enemy and enters Attacking, which closes to FireRange.
	/// </summary>
	public virtual void SetCombatDirection(GameObject TargetPositionFromPlayer)
	{
		TargetGameObject = TargetPositionFromPlayer;
		Enemy = TargetGameObject;
		MovePosition = TargetPositionFromPlayer.transform.position;
		OriginalDestination = MovePosition;

		DistanceRange = AttackRange;
		MoveOrder = true;
		newDir = false;

		Attacking = true;
		HoldFireOrder = false;
		// Formation flying is allowed to use overdrive
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);

		this.SendMessage("DestroyOrbit", SendMessageOptions.DontRequireReceiver);
		this.CurrentMovementState = MovementState.Attacking;

		this.SendMessage("DroneMoveOrder", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Same seek as SetCombatDirection, but leaves Attacking and HoldFireOrder as they were.
	/// </summary>
	public virtual void SeekTargetPosition(Vector3 Dir)
	{
		MoveOrder = true;
		MovePosition = Dir;
		OriginalDestination = MovePosition;

		DistanceRange = AttackRange;
		newDir = false;
		// Formation flying is allowed to use overdrive
		this.SendMessage("LongDistanceTravelBoostToggle", false, SendMessageOptions.DontRequireReceiver);

		this.SendMessage("DestroyOrbit", SendMessageOptions.DontRequireReceiver);
		this.CurrentMovementState = MovementState.SeekTarget;
		this.SendMessage("DroneMoveOrder", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// An aggressive non-player ship with no enemy seeks toward Dir. Every same-tag ship within
	/// this ship's RadarRange is then told, one per frame.
	/// </summary>
	public virtual IEnumerator BeingAttackedFromDirection(Vector3 Dir)
	{
		//Send messages to all ally ships in range
		if (!(this.Enemy) && transform.tag != "Player" && this.BehavioralState == State.Aggressive)
		{
			SeekTargetPosition(Dir);
		}

		int i = 0;
		// Every object with this tag is checked, ships or not; objects without the receiving
		// method ignore the message.
		GameObject[] Allies = UnityEngine.GameObject.FindGameObjectsWithTag(MyTransform.tag);
		for (int LoopLength = Allies.Length; i < LoopLength; i++)
		{
			if ((bool) Allies[i])
			{
				float distance = Vector3.Distance(Allies[i].transform.position, MyTransform.position);
				if (!(ShipSt.RadarRange < distance))
				{
					if (Allies[i] != this.gameObject)
					{
						Allies[i].SendMessage("FriendlyBeingAttackedFromDir", Dir, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Allies without an enemy seek the given point, if they are set to seek unknown targets.
	/// </summary>
	public virtual void FriendlyBeingAttackedFromDir(Vector3 Dir)
	{
		if (!Enemy && WillSeekUnknownTargetIfNoEnemy) { SeekTargetPosition(Dir); }
	}

	//This is used for the below mover
	public virtual Vector3 GetMovePosition()
	{
		return MovePosition;
	}

	// Called when mouseOn is called on this object, do not delete
	public virtual void IsSelected()
	{
		// Show mouse clicked
		ShipSelected = true;
		// The GUI panels for constructors, mods and cargo haulers show only for ships with those
		// abilities.
		GUITest.GetInstance().ShipSelected(ShipSelected);

		if (ShipSt.HasFactory)
			GUITest.GetInstance().ConstructorSelected(ShipSelected);

		if (Moddable)
			GUITest.GetInstance().ModdableSelected(ShipSelected);
		if ((bool)((CargoHauler)transform.GetComponent(typeof(CargoHauler))))
			GUITest.GetInstance().CargoHaulerSelected(ShipSelected);

		// Boxes must already be filled by DrawBoundingBox; both branches loop over it.
		if (UseBoundingBoxes)
		{
			foreach (Transform box in Boxes)
			{
				box.gameObject.SetActive(ShipSelected);
			}
		}
		else
		{
			foreach (Transform box in Boxes)
			{
				box.gameObject.SetActive(false);
			}
		}
		// Play sound if player
		if ((bool)this.transform.Find("AudioForOrders") && MyTransform.tag == "Player")
		{
			if ((bool) ((ShipAudioHandler)this.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))))
			{
				((ShipAudioHandler)this.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).ShipSelectedFunc();
			}

			if ((bool)((DroneAudioHandler)this.transform.Find("AudioForOrders").GetComponent(typeof(DroneAudioHandler))))
			{
				((DroneAudioHandler)this.transform.Find("AudioForOrders").GetComponent(typeof(DroneAudioHandler))).ShipSelectedFunc();
			}
		}

		// draw the lines
		if (this.CurrentMovementState != MovementState.MoveToDestination)
			((tacticalMapScript) GetComponent(typeof(tacticalMapScript))).DrawLineMove = false;

		//Show Identification
		((CombatLayerChanger)transform.GetComponent(typeof(CombatLayerChanger))).ShowIndicatorbool = true;
	}

	// Called when mouseOn is called on this object, do not delete
	public virtual void NotSelected()
	{
		//THIS assures its not selected
		ShipSelected = false;

		// Send it to everyone
		UnityEngine.GameObject.Find("Group1").SendMessage("DeselectedShip", transform);
		// Each of the four control-group objects is told, so the ship leaves any group selection.
		// All four objects must exist in the scene.
		UnityEngine.GameObject.Find("Group2").SendMessage("DeselectedShip", transform);
		UnityEngine.GameObject.Find("Group3").SendMessage("DeselectedShip", transform);
		UnityEngine.GameObject.Find("Group4").SendMessage("DeselectedShip", transform);

		if (ShipSt.HasFactory)
			GUITest.GetInstance().ConstructorSelected(ShipSelected);

		if (Moddable)
			GUITest.GetInstance().ModdableSelected(ShipSelected);
		if ((bool)((CargoHauler)transform.GetComponent(typeof(CargoHauler))))
			GUITest.GetInstance().CargoHaulerSelected(ShipSelected);

		if (UseBoundingBoxes)
		{
			foreach (Transform box in Boxes)
			{
				box.gameObject.SetActive(ShipSelected);
			}
		}

		//Show Identification
		((CombatLayerChanger)transform.GetComponent(typeof(CombatLayerChanger))).ShowIndicatorbool = false;

		// Player
		GUITest.GetInstance().ShipSelected(ShipSelected);
	}

	/// <summary>
	/// No highlight in the start menu, or when the main camera has no MouseOrbit.
	/// </summary>
	public virtual void OnMouseEnter()
	{
		//Mouseover is not in the mouse menu
		if (Application.loadedLevelName == "StartMenu")
			return;

		if (!((MouseOrbit) GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(MouseOrbit)))) return;

		// HighLight Ship onMouse
		MouseOver = true;
		BroadcastMessage("MouseEnter", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Removes any range display child when the mouse leaves.
	/// </summary>
	public virtual void OnMouseExit()
	{
		BroadcastMessage("MouseExit", SendMessageOptions.DontRequireReceiver);
		MouseOver = false;

		if ((bool) this.transform.Find("RangeRadar"))
			UnityEngine.Object.Destroy(this.transform.Find("RangeRadar").gameObject);
	}

//STANCES
	public virtual void ToggleLaserBoost()
	{
		// Only the ship's own flag flips; the modules toggle their own state on receipt.
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("BoostLasers", SendMessageOptions.DontRequireReceiver);
		}
		LaserBoost = !LaserBoost;
	}

	public virtual void ToggleMissileBarrage()
	{
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("MissileBarrage", SendMessageOptions.DontRequireReceiver);
		}
		MissileBarrage = !MissileBarrage;
	}

	public virtual void ToggleCannonFrenzy()
	{
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("CannonFrenzy", SendMessageOptions.DontRequireReceiver);
		}
		CannonFrenzy = !CannonFrenzy;
	}

//Fire selection
	public virtual void TorpedoToggleT()
	{
		// The T variants release the hold on a weapon kind and the F variants set it, each
		// mirroring the state in a flag on the ship.
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("HoldFireT", "Torpedo", SendMessageOptions.DontRequireReceiver);
		}
		TorpedoHoldF = false;
	}

	public virtual void CannonToggleT()
	{
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("HoldFireT", "CannonT", SendMessageOptions.DontRequireReceiver);
		}
		CannonHoldF = false;
	}

	public virtual void PlasmaToggleT()
	{
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("HoldFireT", "PlasmaT", SendMessageOptions.DontRequireReceiver);
		}
		PlasmaHoldF = false;
	}

	public virtual void MissileToggleT()
	{
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("HoldFireT", "Missile", SendMessageOptions.DontRequireReceiver);
		}
		MissileHoldF = false;
	}

	public virtual void LaserToggleT()
	{
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("HoldFireT", "Laser", SendMessageOptions.DontRequireReceiver);
		}
		LaserHoldF = false;
	}

	public virtual void PlasmaToggleF()
	{
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("HoldFireF", "PlasmaT", SendMessageOptions.DontRequireReceiver);
		}
		PlasmaHoldF = true;
	}

	public virtual void TorpedoToggleF()
	{
		TorpedoHoldF = true;
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("HoldFireF", "Torpedo", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void CannonToggleF()
	{
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("HoldFireF", "CannonT", SendMessageOptions.DontRequireReceiver);
		}
		CannonHoldF = true;
	}

	public virtual void MissileToggleF()
	{
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("HoldFireF", "Missile", SendMessageOptions.DontRequireReceiver);
		}
		MissileHoldF = true;
	}

	public virtual void LaserToggleF()
	{
		if ((bool) ExteriorModulePL)
		{
			ExteriorModulePL.BroadcastMessage("HoldFireF", "Laser", SendMessageOptions.DontRequireReceiver);
		}
		LaserHoldF = true;
	}

//end stance

	public virtual void CicleStance(WStance newStance)
	{
		// Aggressive turns off point defence and turns on auto-targeting, Defensive does the
		// reverse for all modules, and Neutral turns off auto-targeting and dedicates about half
		// of the turrets to point defence.
		switch (newStance)
		{
			case WStance.Aggressive:
				WeaponStance = WStance.Aggressive;
				this.transform.Find("ExteriorModules").BroadcastMessage("TogglePointDefence", false, SendMessageOptions.DontRequireReceiver);
				this.transform.Find("ExteriorModules").BroadcastMessage("SetAutomaticTargeting", true, SendMessageOptions.DontRequireReceiver);

				break;
			case WStance.Neutral:
				WeaponStance = WStance.Neutral;

				this.transform.Find("ExteriorModules").BroadcastMessage("SetAutomaticTargeting", false, SendMessageOptions.DontRequireReceiver);

				// Dedication of cruizer wpns to PD Modules
				ToggleBySize();

				break;
			case WStance.Defensive:
				WeaponStance = WStance.Defensive;

				this.transform.Find("ExteriorModules").BroadcastMessage("SetAutomaticTargeting", false, SendMessageOptions.DontRequireReceiver);
				this.transform.Find("ExteriorModules").BroadcastMessage("TogglePointDefence", true, SendMessageOptions.DontRequireReceiver);
				break;
		}
	}

// Alter the list so that 1/2 of the weapons are dedicated to pt def
	public virtual void ToggleBySize()
	{
		//All turret parents
		Transform tmp = transform.Find("ExteriorModules");

		//sorted pd turrets
		Array smallSizes = new Array();
		// Eligible turrets are sorted by size so that point defence comes from the smallest first.
		Array medSizes = new Array();
		Array largeSizes = new Array();
		Array veryLargeSizes = new Array();

		int turretCount = 0;
		foreach (Transform tr in tmp)
		{
			// Counts ray turrets in the first child of each slot, except dedicated plasma
			// point-defence turrets.
			if (tr.childCount > 0 && tr.GetChild(0) &&
				tr.GetChild(0).GetComponent(typeof(ModuleBase)) &&
				((ModuleBase) (tr.GetChild(0).GetComponent(typeof(ModuleBase)))).ModuleType == ModuleTyp.RayTurret &&
				//There is a dedictaed plasma and torpedo turret on cruzier with BIG wpns
				!(((RayTurret) (tr.GetChild(0).GetComponent(typeof(RayTurret)))).DedicatedPDTurret &&
				  ((RayTurret) (tr.GetChild(0).GetComponent(typeof(RayTurret)))).RayType == RayTyp.Plasma))
			{
				turretCount++;

				if (((ModuleBase) (tr.GetChild(0).GetComponent(typeof(ModuleBase)))).Size == ModuleSize.Small) { smallSizes.Push(tr.GetChild(0)); }
				if (((ModuleBase) (tr.GetChild(0).GetComponent(typeof(ModuleBase)))).Size == ModuleSize.Medium) { medSizes.Push(tr.GetChild(0)); }
				if (((ModuleBase) (tr.GetChild(0).GetComponent(typeof(ModuleBase)))).Size == ModuleSize.Large) { largeSizes.Push(tr.GetChild(0)); }
				if (((ModuleBase) (tr.GetChild(0).GetComponent(typeof(ModuleBase)))).Size == ModuleSize.VeryLarge) { veryLargeSizes.Push(tr.GetChild(0)); }
			}
		}

		// I have no turrets
		if (turretCount == 0) { return; }
		// Half, rounded down, go to point defence. Example: 3 small, 2 medium and 2 large give 7 /
		// 2 = 3, all of them small, and the method returns before the medium ones.
		turretCount = turretCount / 2;

		//start with small turrets and divide turrets by 2
		foreach (Transform sm in smallSizes)
		{
			if (turretCount > 0)
			{
				sm.SendMessage("TogglePointDefence", true);
				turretCount--;
			}
		}

		//if half is still not matched up start toggling meduiums, until pdwpns are full
		if (turretCount > 0)
		{
			foreach (Transform md in medSizes)
			{
				if (turretCount > 0)
				{
					md.SendMessage("TogglePointDefence", true);
					turretCount--;
				}
			}
		}
		else
		{
			return;
		}

		//if not stil, use large
		if (turretCount > 0)
		{
			foreach (Transform ld in largeSizes)
			{
				if (turretCount > 0)
				{
					ld.SendMessage("TogglePointDefence", true);
					turretCount--;
				}
			}
		}
		else
		{
			return;
		}

		//use very large
		if (turretCount > 0)
		{
			foreach (Transform vld in veryLargeSizes)
			{
				if (turretCount > 0)
				{
					vld.SendMessage("TogglePointDefence", true);
					turretCount--;
				}
			}
		}
	}

	public virtual Vector3 GetDirection()
	{
		return moveDirection;
	}

	public virtual float GetDistanceFromTarget()
	{
		return Vector3.Distance(MovePosition, MyTransform.position);
	}

	public virtual void SetMoveDistance(float NewRange)
	{
		DistanceRange = NewRange;
	}

	public virtual void ToggleColliders(bool bol)
	{
		StartCoroutine(ToggleColliders(bol, 0));
	}

	/// <summary>
	/// Sets every child collider after the delay; the no-delay overload passes 0.
	/// </summary>
	public virtual IEnumerator ToggleColliders(bool bol, float delay)
	{
		yield return new WaitForSeconds(delay);

		foreach (Collider col in MyTransform.GetComponentsInChildren(typeof(Collider)))
		{
			print(col.name + " disabled");
			col.enabled = bol;
		}
	}

	public virtual void CheckForProximityTrigger(bool tt)
	{
		StartCoroutine(CheckForProximityTrigger(tt, 0));
	}

	public virtual bool GetThrust()
	{
		return Thrust;
	}

	/// <summary>
	/// Delayed switch for the proximity checks.
	/// </summary>
	public virtual IEnumerator CheckForProximityTrigger(bool tt, float delay)
	{
		yield return new WaitForSeconds(delay);

		CheckForProximity = tt;
	}

	/// <summary>
	/// A null list becomes [obj]. The length check that follows then sees one entry, finds obj
	/// already in it and returns, so obj is stored once. Otherwise the array is rebuilt one entry
	/// longer.
	/// </summary>
	public virtual void AddToIgnoreTargets(GameObject obj)
	{
		print(transform.name + " Adding to Ignore list " + IgnoreTargets);

		if (IgnoreTargets == null)
		{
			IgnoreTargets = new GameObject[1];
			IgnoreTargets[0] = obj;
		}

		if (IgnoreTargets.Length == 0)
		{
			IgnoreTargets = new GameObject[1];
			IgnoreTargets[0] = obj;
		}
		else
		{
			//Not unique?
			foreach (GameObject newObjs in IgnoreTargets)
			{
				if (obj == newObjs) return;
			}

			Array OldIgnoredTargets = new Array((IEnumerable) IgnoreTargets);
			OldIgnoredTargets.Add(obj);

			IgnoreTargets = OldIgnoredTargets.ToBuiltin(typeof(GameObject)) as GameObject[];
		}
	}

	/// <summary>
	/// Removes ignored objects from Target in place before returning it, so the shared list changes
	/// too.
	/// </summary>
	public virtual Array GetTarget()
	{
		//Delete Ignore targets if not null--
		if (IgnoreTargets != null)
		{
			foreach (GameObject ig in IgnoreTargets)
			{
				if (ig) Target.Remove(ig);
			}
		}

		return Target;
	}

	/// <summary>
	/// Ships that cannot be modified ignore this. Otherwise the flag changes and the GUI refreshes.
	/// </summary>
	public virtual void ModdableToggle(bool isMod)
	{
		if (!CanBeMod) return;

		Moddable = isMod;

		GUITest.GetInstance().ModdableSelected(ShipSelected);
	}

	public virtual void NullTargetGameObject()
	{
		TargetGameObject = null;
	}

	/// <summary>
	/// Lays out eight corner markers around the ship's renderers. The rotation is zeroed meanwhile
	/// so the bounds line up with the ship's own axes, and it is restored afterwards.
	/// </summary>
	public virtual void DrawBoundingBox()
	{
		//Should be zero
		Quaternion savedRot = transform.rotation;
		transform.rotation = Quaternion.identity;

		// The markers are created only on the first call. Later calls expect Boxes to be filled
		// already.
		if (!MyTransform.Find("BoundingBoxes"))
		{
			Boxes = new Transform[8];
			GameObject mins = (GameObject) Instantiate(Resources.Load("Objects/BoundingBoxes"));
			mins.name = "BoundingBoxes";

			mins.transform.parent = MyTransform;
			mins.transform.localPosition = Vector3.zero;

			for (int i = 0; i < Boxes.Length; i++)
			{
				Boxes[i] = mins.transform.Find("BoundingBox" + (i + 1));
			}
		}

		if (renderers == null)
			renderers = transform.GetComponentsInChildren(typeof(Renderer), true) as Renderer[];

		// The bounds start at the ship's position, so they always contain the ship's origin even
		// when every renderer is offset.
		combinedBounds = new Bounds(MyTransform.position, Vector3.zero);

		if (renderers.Length > 0)
		{
			foreach (Renderer child in renderers)
			{
				combinedBounds.Encapsulate(child.bounds.min);
				combinedBounds.Encapsulate(child.bounds.max);
			}
		}

		center = combinedBounds.center;
		size = combinedBounds.size;

		//double back to the top
		Boxes[0].position = center + new Vector3(size.x, size.y, size.z) / 2f;
		// Corners sit at center plus or minus half the size on each axis. A size of (10, 4, 20)
		// places them 5, 2 and 10 from the center.
		Boxes[1].position = center + new Vector3(size.x, -size.y, size.z) / 2f;
		Boxes[2].position = center + new Vector3(size.x, -size.y, -size.z) / 2f;
		Boxes[3].position = center + new Vector3(size.x, size.y, -size.z) / 2f;

		//Now its time to add the bottom
		Boxes[4].position = center + new Vector3(-size.x, size.y, size.z) / 2f;
		Boxes[5].position = center + new Vector3(-size.x, -size.y, size.z) / 2f;
		Boxes[6].position = center + new Vector3(-size.x, size.y, -size.z) / 2f;
		Boxes[7].position = center + new Vector3(-size.x, -size.y, -size.z) / 2f;

		//Undo the damage to the original quatertion..
		transform.rotation = savedRot;

		// Marker scale by the ShipType value: below 1 gives 0.5, below 4 gives 1, otherwise 2.
		float scaleFactor = 2f;

		if ((int)((ShipStats) transform.GetComponent(typeof(ShipStats))).ShipType < 4)
			scaleFactor = 1f;

		if ((int)((ShipStats) transform.GetComponent(typeof(ShipStats))).ShipType < 1)
			scaleFactor = 0.5f;

		foreach (Transform box in Boxes)
		{
			//Scale all boxbounds
			box.localScale = Vector3.one * scaleFactor;
			box.gameObject.SetActive(false);
		}

		if ((bool)UnityEngine.GameObject.Find("GUIInGameMenu"))
			UseBoundingBoxes = UnityEngine.GameObject.Find("GUIInGameMenu").GetComponent<InGameGUI>().BoundingBoxOn;

		// Only player ships keep their markers enabled.
		if (transform.tag != "Player")
			MyTransform.Find("BoundingBoxes").gameObject.SetActive(false);
	}

	//ToggleBounding boxes if bounding boxes are toggled for the game in InGameGUI
	public virtual void ShouldIHaveBoundingBoxes()
	{
		// Non-player ships always hide the markers. Player ships follow the in-game menu setting
		// when that menu exists.
		if (transform.tag != "Player")
			MyTransform.Find("BoundingBoxes").gameObject.SetActive(false);
		else
		{
			if ((bool)UnityEngine.GameObject.Find("GUIInGameMenu"))
				UseBoundingBoxes = UnityEngine.GameObject.Find("GUIInGameMenu").GetComponent<InGameGUI>().BoundingBoxOn;

			if (!UseBoundingBoxes)
			{
				MyTransform.Find("BoundingBoxes").gameObject.SetActive(false);
			}
			else
				MyTransform.Find("BoundingBoxes").gameObject.SetActive(true);
		}
	}

	public virtual void TurnOffBoundingBoxes()
	{
		MyTransform.Find("BoundingBoxes").gameObject.SetActive(false);
		UseBoundingBoxes = false;
	}

//Repair Weapon, used only when player is setting a repair target
	public virtual void RepairTargetStructure(GameObject go)
	{
		// The repair order goes to every child, but never for this ship itself.
		if (go != gameObject)
		{
			MyTransform.BroadcastMessage("RepairTargetGo", go);
		}
	}

	/// <summary>
	/// Checks TargetGameObject but then orbits Enemy. Any existing ShipOrbit is destroyed and
	/// replaced, so each call starts a fresh orbit at FireRange with a random direction.
	/// </summary>
	public virtual void StartOrbitingTarget()
	{
		if (!TargetGameObject) return;

		float distance = FireRange;

		ShipOrbit shio = null;

		TargetGameObject = Enemy;

		if ((bool) ((ShipOrbit) this.transform.GetComponent(typeof(ShipOrbit))))
			// Destroy it, lets start fresh
			((ShipOrbit) this.transform.GetComponent(typeof(ShipOrbit))).DestroyScript();

		shio = (ShipOrbit) gameObject.AddComponent(typeof(ShipOrbit));
		if (shio)
		{
			shio.OrbitDistance = distance;
			shio.RandomDir = true;
			shio.AngleToTarget = 0;
			shio.StartOrbit(TargetGameObject.transform);
		}
	}

	/// <summary>
	/// Editor only: yellow shows the proximity radius and forward probe, red the seek radius and
	/// blue the fire range.
	/// </summary>
	public virtual void OnDrawGizmosSelected()
	{
		// Display the explosion radius when selected
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(this.transform.position, ProxSphereSize);
		Gizmos.DrawRay(this.transform.position, this.transform.forward * ProxLength);

		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(this.transform.position, SeekTargetDistance);
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(this.transform.position, FireRange);
	}
}
