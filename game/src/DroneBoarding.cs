/*
 * Drives a boarding drone through a small state machine. A repeating Interval steers it toward a
 * random interior module of its target, and on contact OnCollisionEnter pins it to the hit body
 * and starts InvadeTarget. InvadeTarget runs randomized rounds against the target's ShipCrew until
 * the crew reaches zero, after which CaptureShip may convert the ship to the drone's tag and post
 * a notice. ReleaseFromTarget is the shared exit that unpins the drone, and Update and OnGUI draw
 * an outlined progress label while the drone is hovered.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DroneBoarding : MonoBehaviour {
	
	public Transform Target;
	public Transform AimingForTarget;
	public BoardDState DroneState;
	public int BoardingStrength = 10;
	public AudioClip CollisionSound;
	public AudioClip FightingSound;
	public ShipCrew TargetCrew;
	public int InvadingStrength = 6;
	public SwitchCamera CCam;
	public Transform MyTransform;
	public int Language;
	[System.NonSerialized]
	public static string[] Text = new string[3]{"Boarding", "German", "Russian"};
	public string GuiText;
	[System.NonSerialized]
	public static Rect GuiRect = new Rect(0,0,140,40);
	public bool Invading;
	public float StatC;
	[System.NonSerialized]
	public static Vector2 PosOffset = new Vector2(-140, 25);
	public bool ShowData;
	public GUISkin GuiSkin;
	/// <summary>
	/// True while the drone is free. It gates the collision sound and attaching, and while false a
	/// release adds a backward impulse.
	/// </summary>
	public bool OnColl = true;
	
	public virtual void Start () {
		MyTransform = transform;
		if (GameObject.FindGameObjectWithTag("GUI"))
			CCam = 
			  (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
		// First tick after 1 second, then every 0.1 seconds.
		InvokeRepeating("Interval", 1, 0.1f);
		if (Target)
			SetTarget(Target);
		CollisionSound = (AudioClip)Resources.Load("Sounds/CollisionSounds/collision_light", typeof(AudioClip));
		FightingSound = (AudioClip)Resources.Load("Sounds/GunBattle", typeof(AudioClip));
		// The audio setup below configures this newly added source.
		gameObject.AddComponent(typeof(AudioSource));
		audio.playOnAwake = false;
		audio.clip = CollisionSound;
		audio.loop = false;
		audio.rolloffMode = AudioRolloffMode.Linear;
	}
	
	public virtual void Update () {
		if (ShowData && Invading) {
			// Screen y grows upward but GUI y grows downward, hence Screen.height minus y.
			// Example: screen point (500, 300) on a 1080-high screen gives x = 360 and y = 1080 -
			// 300 - 25 = 755.
			GuiRect.x = Mathf.Floor(CCam.currentCam.WorldToScreenPoint(MyTransform.position).x + 
			                        PosOffset.x);
			GuiRect.y = Mathf.Floor(Screen.height - 
			                    CCam.currentCam.WorldToScreenPoint(MyTransform.position).y - 
			                        PosOffset.y);
		}
	}
	
	public virtual void SetToWillNotUseNayOfThis () {
		DroneState = BoardDState.WillNotUseNayOfThis;
		audio.Stop();
	}
	
	public virtual void Interval () {
		switch (DroneState) {
			case BoardDState.Target:
				if (AimingForTarget) {
					// A BoardingChangeTags component on the target means a capture is already
					// under way, so this drone releases.
					if (Target.GetComponent(typeof(BoardingChangeTags)))
						ReturnToMotherShip();
					transform.SendMessage("SetTargetDirectionObj", AimingForTarget.gameObject);
				}
				else
					DroneState = BoardDState.Returning;
				break;
			
			case BoardDState.NoTarget:
				DroneState = BoardDState.Returning;
				break;
			
			case BoardDState.Returning:
				// SendMessage also reaches this class's own ReturnToMotherShip, which releases the
				// drone, and it repeats every tick while Returning.
				SendMessage("ReturnToMotherShip");
				break;
			
			case BoardDState.Boarding:
				// A target already carrying the drone's own tag has been converted, so boarding
				// ends.
				if (Target && Target.tag == transform.tag) {
					ReleaseFromTarget();
					Invading = false;
					SendMessage("ReturnToMotherShip");
				}
				break;
		}
	}
	
	public virtual void SetLanguage (int val) {
		Language = val;
	}
	
	public virtual void SetTarget (Transform Targ){
		Target = Targ;
		// Integer Random.Range excludes its maximum, so the index runs from 0 to childCount - 1.
		if (Targ.Find("InteriorModules"))
			AimingForTarget = Targ.Find("InteriorModules").GetChild(Random.Range(0, 
			      Targ.Find("InteriorModules").childCount));
		else
			AimingForTarget = Targ;
		
		DroneState = BoardDState.Target;
	}
	
	public virtual IEnumerator InvadeTarget () {
		float AttackerChance;
		float DefenderChance;
		int tempInvadingStrength = 0;
		
		Invading = true;
		while (Invading) {
			// The drone's rigidbody leaves kinematic mode once it is released or ejected, which
			// ends this loop.
			if (DroneState == BoardDState.WillNotUseNayOfThis || !rigidbody.isKinematic)
				yield break;
			print("BOARDING");
			if (!TargetCrew) {
				Invading = false;
				yield break;
			}
			BoardingStrength = TargetCrew.BoardingDefense;
			tempInvadingStrength = InvadingStrength;
			// Only direct children of Target count. A drone parented straight to Target is counted
			// too, adding half of its own strength, with integer division: 7/2 gives 3.
			foreach (Transform child in Target.transform) {
				if (child.GetComponent(typeof(DroneBoarding))) {
					tempInvadingStrength += 
					  ((DroneBoarding)child.GetComponent(typeof(DroneBoarding))).InvadingStrength/2;
				}
			}
			// Example: a lone drone of strength 6 parented to Target gives 6 + 3 = 9. Against a
			// defense of 10, the attacker chance is 0.9 × 0.4 = 0.36 and the defender chance is
			// 10/9 × 0.5 ≈ 0.56. Each chance is compared with its own roll every round.
			AttackerChance = tempInvadingStrength*1f/TargetCrew.BoardingDefense*1f*0.4f;
			DefenderChance = TargetCrew.BoardingDefense*1f/tempInvadingStrength*1f*0.5f;
			if (AttackerChance >= Random.Range(0, 1f))
				TargetCrew.KillCrew(1);
			if (DefenderChance >= Random.Range(0, 1f))
				InvadingStrength -= 1;
			// The loop does not stop here. It ends only through the checks at its top.
			if (InvadingStrength <= 0)
				((ShipStats)transform.GetComponent(typeof(ShipStats))).HitPoints = -10;
			// Capped at 1 before scaling, so the label reads at most 100%. With the example above
			// it shows "90%".
			StatC = tempInvadingStrength*1f/TargetCrew.BoardingDefense*1f;
			if (StatC > 1f)
				StatC = 1f;
			StatC *= 100;
			GuiText = Text[Language] + " " + StatC.ToString("00") + "%";
			if (TargetCrew.CurrentCrew <= 0) {
				audio.Stop();
				// CaptureShip eventually releases the drone, which turns the rigidbody
				// non-kinematic and ends this loop at its next round.
				StartCoroutine(CaptureShip());
			}
			// Integer overload, so the wait is a whole number of seconds from 5 to 19.
			yield return new WaitForSeconds(Random.Range(5, 20));
		}
	}
	
	public virtual IEnumerator CaptureShip () { 
		if (!Target)
			yield break;

		// The ship already carries this drone's tag, so the drone detaches instead of capturing it
		// again.
		if (Target.tag == transform.tag) {
			ReleaseFromTarget();
			Invading = false;
			yield return new WaitForSeconds(1);
			SendMessage("ReturnToMotherShip");
			if (audio.isPlaying)
				audio.Stop();
			yield break;
		}
		
		
		print("1");
		yield return new WaitForSeconds(2);
		// The target may be gone after the 2-second wait.
		if (!Target) {
			SendMessage("ReturnToMotherShip");
			yield break;
		}
		
		var TargetName = ((ShipStats)Target.GetComponent(typeof(ShipStats))).Name;
		bool CanBeCaptured = false;
		if (Target.name == "Cannibal Base" && Target.tag != "Player")
			Target.tag = "Player";
		// Only capturable ships get BoardingChangeTags. That component also makes other drones
		// aiming at this ship return in Interval.
		if (((SpaceShip)Target.GetComponent(typeof(SpaceShip))).CanBeCaptured) {
			CanBeCaptured = true;
			BoardingChangeTags ChangeTags = (BoardingChangeTags)
			               Target.gameObject.AddComponent(typeof(BoardingChangeTags));
			StartCoroutine(ChangeTags.ChangeTags(transform.tag, Target.gameObject, Language));
		}
		print("2");
		// Notices are posted only for Player drones. A Language outside 0 to 2 posts nothing.
		if (transform.tag == "Player")
			if (Target || CanBeCaptured)
				if (CanBeCaptured) {
					if (GameObject.Find("SteamStuff"))
						GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1021);
					print("3");
					if (Language == 0)
						((NotifierQueuer)GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("Ship captured", TargetName);
					if (Language == 1)
						((NotifierQueuer)GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("German Ship captured", TargetName);
					if (Language == 2)
						((NotifierQueuer)GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("Russian Ship captured", TargetName);
				}
				else {
					if (Language == 0)
						((NotifierQueuer)GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("Ship boarded", TargetName);
					if (Language == 1)
						((NotifierQueuer)GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("German Ship boarded", TargetName);
					if (Language == 2)
						((NotifierQueuer)GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("Russian Ship boarded", TargetName);
				}
		yield return new WaitForSeconds(2);
		ReleaseFromTarget();
		Invading = false;
		yield return new WaitForSeconds(1);
		SendMessage("ReturnToMotherShip");
		// TargetCrew still holds the crew component even though ReleaseFromTarget has cleared
		// Target.
		TargetCrew.CurrentCrew = 3;
		if (audio.isPlaying)
			audio.Stop();
	}
	
	public virtual void AddToUnitManager () {
		GameObject UnitManager = GameObject.Find("UnitManager");
		// Registers the drone as a player unit or an enemy unit by its tag.
		if (UnitManager)
			if (transform.tag == "Player")
				UnitManager.SendMessage("AddPlayerUnit", gameObject);
			else
				UnitManager.SendMessage("AddEnemyUnit", gameObject);
	}
	
	public virtual IEnumerator SetCombatSound () {
		// The delay lets the collision clip started on contact play before the looping fight clip
		// replaces it.
		yield return new WaitForSeconds(1.5f);
		audio.clip = FightingSound;
		audio.loop = true;
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.Play();
	}
	
	public virtual void ReturnToMotherShip () {
		ReleaseFromTarget();
		Invading = false;
	}
	
	public virtual void OnMouseEnter () {
			if (((CombatLayerChanger)transform.GetComponent(typeof(CombatLayerChanger))).Seen)
				ShowData = true;
	}
	
	public virtual IEnumerator OnMouseExit () {
		// WaitForSeconds runs on scaled time and would not finish while the game is paused, so the
		// label is hidden at once instead.
		if (Time.timeScale == 0) {
			ShowData = false;
			yield break;
		}
		yield return new WaitForSeconds(1);
		ShowData = false;
	}
	
	public virtual void OnGUI () {
		if (!ShowData || !Invading)
			return;
		GUI.skin = GuiSkin;
		DrawOutline(GuiRect, GuiText, GUI.skin.GetStyle("Label"), Color.black);
	}
	
	/// <summary>
	/// Does the same as ReleaseFromTarget but keeps Target and DroneState.
	/// </summary>
	public virtual void EjectFromTarget () {
		rigidbody.detectCollisions = true;
		transform.parent = null;
		rigidbody.isKinematic = false;
		if (!OnColl)
			rigidbody.AddForce(transform.forward * 450 * -1, ForceMode.Impulse);
		OnColl = true;
		Invading = false;
	}
		
	public virtual void ReleaseFromTarget () {
		DroneState = BoardDState.NoTarget;
		rigidbody.detectCollisions = true;
		transform.parent = null;
		Target = null;
		rigidbody.isKinematic = false;
		if (!OnColl)
			rigidbody.AddForce(transform.forward * 450 * -1, ForceMode.Impulse);
		OnColl = true;
		Invading = false;
	}
	
	public virtual void OnCollisionEnter (Collision coll) {
		if (OnColl)
			audio.Play();
		if (OnColl && Target) {
			// Only the first contact point is examined.
			Collider Hit = coll.contacts[0].otherCollider;
			// Hits on a rigidbody other than the target's are ignored. A collider without a
			// rigidbody must be the target object itself.
			if (Target && Hit.attachedRigidbody && Hit.attachedRigidbody.gameObject != Target.gameObject)
				return;
			if (Target.gameObject && !Hit.attachedRigidbody && Target.gameObject != Hit.gameObject)
				return;
			if (DroneState != BoardDState.WillNotUseNayOfThis)
				DroneState = BoardDState.Boarding;
			// Parents the drone to the collider actually hit, which may be a child of Target, and
			// freezes its physics so it rides along.
			transform.parent = Hit.transform;
			transform.SendMessage("StopMoving");
			rigidbody.detectCollisions = false;
			rigidbody.velocity = Vector3.zero;
			rigidbody.isKinematic = true;
			TargetCrew = (ShipCrew)Target.GetComponent(typeof(ShipCrew));
			OnColl = false;
			StartCoroutine(SetCombatSound());
			if (DroneState != BoardDState.WillNotUseNayOfThis)
				StartCoroutine(InvadeTarget()); 
		}
	}
	
	/// <summary>
	/// Draws the text four times, shifted one pixel left, right, up and down in outColor, then once
	/// at the original spot in the style's own color, which is restored afterward.
	/// </summary>
	public static void DrawOutline (Rect position, string text, GUIStyle style, Color outColor) {
		GUIStyle backupStyle = style;
		Color textColor = style.normal.textColor;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = textColor;
		GUI.Label(position, text, style);
		style = backupStyle;
	}
	
	/// <summary>
	/// Works like the overload above, but the centre pass uses inColor, and the style is left set
	/// to inColor.
	/// </summary>
	public static void DrawOutline (Rect position, string text, GUIStyle style, Color outColor, Color inColor) {
		GUIStyle backupStyle = style;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = backupStyle;
	}
}
