/*
 * Runs a ship's automated captain from a child object of that ship. Start finds the ship's
 * components on the parent object and starts the TickTock loop. That loop waits two seconds, then
 * every five seconds runs retreat checks, repairs, target selection and attack orders, unless the
 * ship is the player's or is holding fire. SelectTarget fills the parallel PrimaryTargets and
 * ThreatScore arrays, AttackTargetDecide groups those targets into AttackTargets, and AttackTarget
 * acts on the result. A GUI window edits toolbar indices, and SetBehaviourStats turns them into
 * the percentage thresholds when the window closes.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class CaptainAI : MonoBehaviour
{
	public virtual void Start()
	{
		// Every component comes from the parent, so this script must sit on a child of the ship; a
		// missing component leaves its field null and the checks further down skip or disable the
		// matching feature.
		SpaceS = (SpaceShip) transform.parent.GetComponent(typeof(SpaceShip));
		ShipS = (ShipStats) transform.parent.GetComponent(typeof(ShipStats));
		ShipC = (ShipCargo) transform.parent.GetComponent(typeof(ShipCargo));
		DroneH = (DroneHandler) transform.parent.GetComponent(typeof(DroneHandler));
		// Stops any running loop first, so calling Start again does not leave two TickTock
		// coroutines running.
		StopAllCoroutines();
		if(transform.parent.tag == "Player") CaptainAIEnabled = false;
		if(SpaceS) StartCoroutine(TickTock());
		// The Captain component is looked up on this object, not on the parent, unlike the ship
		// components above.
		if((Captain) transform.GetComponent(typeof(Captain))) WindowLabel = "Captain " + ((Captain) transform.GetComponent(typeof(Captain))).Name + " behaviour";
	}
	
	/// <summary>
	/// The percentage thresholds are on a 0–100 scale of current over maximum points. The caption
	/// arrays are the toolbar options whose indices SetBehaviourStats maps back to percentages.
	/// </summary>
	public CaptainAI()
	{
		RepairArmorMarkPerc = 50;
		RepairStructureMarkPerc = 80;
		StructureAmountRetreatPerc = 30;
		UsesDrones = true;
		WindowLabel = "Captain behaviour";
		CaptainAIEnabled = true;
		AttackThreat = true;
		AttackSpeedMod = 1f;
		CruiseSpeedMod = 0.7f;
		CaptIgnoreTargetList = new UnityScript.Lang.Array();
		RangeThreatbubble = 300;
		BoxWidth = 150;
		BoxHeight = 187.5f;
		CaptainWindowRect = new Rect(260, 180, 250, 200);
		TextWidth = 54f;
		TextWidth2 = 41f;
		RepairString = new string[] {"100", "75", "50", "25", "0", "Off"};
		StructureString = new string[] {"100", "75", "50", "25", "0", "Off"};
		RetreatStructureString = new string[] {"100", "75", "50", "25", "Off"};
	}
	
	public virtual void HitByCannon()
	{
		if((DoRandomSideMovement && CaptainAIEnabled))
		{
			StartCoroutine(SpaceS.RandomSideMovement());
		}
	}
	
	public virtual void ToggleDoRandomSideMovement(bool @bool)
	{
		DoRandomSideMovement = @bool;
	}
	
	/// <summary>
	/// The order inside the loop matters: SelectTarget builds PrimaryTargets and ThreatScore,
	/// AttackTargetDecide reads both to build AttackTargets, and AttackTarget consumes that. The
	/// five-second wait runs even when the block is skipped, so re-enabling the AI takes effect
	/// within one cycle.
	/// </summary>
	public virtual IEnumerator TickTock()
	{
		yield return new WaitForSeconds(2);
		while(true)
		{
			if(CaptainAIEnabled && !SpaceS.HoldFireOrder && transform.parent.tag != "Player")
			{
				if(WillRetreat) retreat();
				RepairStructureControl();
				RepairArmorControl();
				if(RepairModulesB) RepairModules();
				SelectTarget();
				AttackTargetDecide();
				AttackTarget();
				// Waypoint following resumes only on ticks where no attack group was found.
				if(FollowingWaypoints && AttackThreat && AttackTargets.Length == 0) SpaceS.SetFollowWaypointsState();
				// This is skipped only when the ship is both retreating and told to stay on its
				// target.
				if((!Retreating || !StayOnTarget)) AmIBeingAttacked();
				if(UsesDrones) AttackWithDrones();
				if(TriesToCaptureShips) AttackWithBoardingDrones();
			}
			{
				yield return new WaitForSeconds(5f);
			}
		}
	}
	
	public virtual void ControlSpeed()
	{
		// Target.length counts every entry in the ship's target list, including ones out of seek
		// range.
		if(SpaceS.Target.length > 0) SpaceS.ThrottleSpeedMod = AttackSpeedMod; else SpaceS.ThrottleSpeedMod = CruiseSpeedMod;
	}
	
	public virtual void SetFollowWaypoints(bool @bool)
	{
		FollowingWaypoints = @bool;
	}
	
	public virtual void AttackWithBoardingDrones()
	{
		// Without a DroneHandler the flag is cleared, so TickTock stops calling this method.
		// Boarding always aims at the first PrimaryTargets entry.
		if(!DroneH) TriesToCaptureShips = false; else
		{
			int freeDrones;
			freeDrones = DroneH.MaxDronesNumber - DroneH.GetTotalDronesInUse();
			if(freeDrones == 0) return;
			if(PrimaryTargets.Length > 0)
			{
				if(PrimaryTargets[0]) DroneH.BoardTarget(PrimaryTargets[0]); else return;
			}
		}
	}
	
	public virtual void AttackWithDrones()
	{
		if(!DroneH)
		{
			// Cleared permanently, like the boarding flag above, when the ship has no
			// DroneHandler.
			UsesDrones = false;
		}
		else
		{
			int freeDrones;
			freeDrones = DroneH.MaxDronesNumber - DroneH.GetTotalDronesInUse();
			if(ShipC == null) return;
			if(freeDrones == 0) return;
			if(PrimaryTargets.Length > 0)
			{
				try
				{
					if(PrimaryTargets != null)
					{
						// The integer overload of Random.Range excludes its upper bound, so the
						// first argument is 2 or 3. Any exception from the launch is swallowed.
						if(PrimaryTargets[0]) DroneH.LaunchAttackDrone(UnityEngine.Random.Range(2, 4), PrimaryTargets[0]); else return;
					}
				}
				catch(System.Exception)
				{
				}
			}
		}
	}
	
	public virtual void SetCaptainAI(bool @bool)
	{
		CaptainAIEnabled = @bool;
	}
	
	/// <summary>
	/// With a current enemy, the ship switches only to an attacker whose TotalThreatScore is higher
	/// than that enemy's. Without an enemy, it answers any attacker. Player attackers are answered
	/// only when the unit manager reports this faction as "Hostile" toward the player. Attackers
	/// already targeted by friendly boarding drones are left alone. Errors, such as an attacker
	/// without ShipStats, are swallowed.
	/// </summary>
	public virtual void AmIBeingAttacked()
	{
		try
		{
			if(SpaceS.Enemy)
			{
				if(ShipS.UnderAttackFrom && SpaceS.Enemy && ShipS.UnderAttackFrom != SpaceS.Enemy.transform && ((ShipStats) ShipS.UnderAttackFrom.GetComponent(typeof(ShipStats))).TotalThreatScore > ((ShipStats) SpaceS.Enemy.GetComponent(typeof(ShipStats))).TotalThreatScore && AttackThreat)
				{
					if(CheckIfShipIsTargetedByBoardingDrones(ShipS.UnderAttackFrom.gameObject)) return;
					if(ShipS.UnderAttackFrom.tag == "Player")
					{
						if(UnitManager.GetInstance().GetStatusToPlayer(SpaceS.transform.tag) == "Hostile")
						{
							if(!(HostileAIMovement) transform.parent.GetComponent(typeof(HostileAIMovement))) SpaceS.AttackAndTrackSelectedUnit(ShipS.UnderAttackFrom.gameObject); else SpaceS.AttackAndTrackSelectedUnit(ShipS.UnderAttackFrom.gameObject);
							SpaceS.FriendlyBeingAttackedFromDir(ShipS.UnderAttackFrom.transform.position);
						}
					}
					else
					{
						if(!(HostileAIMovement) transform.parent.GetComponent(typeof(HostileAIMovement))) SpaceS.AttackAndTrackSelectedUnit(ShipS.UnderAttackFrom.gameObject); else SpaceS.AttackAndTrackSelectedUnit(ShipS.UnderAttackFrom.gameObject);
						SpaceS.FriendlyBeingAttackedFromDir(ShipS.UnderAttackFrom.transform.position);
					}
				}
			}
			else
			{
				if(ShipS.UnderAttackFrom && AttackThreat)
				{
					if(ShipS.UnderAttackFrom.tag == "Player")
					{
						if(UnitManager.GetInstance().GetStatusToPlayer(SpaceS.transform.tag) == "Hostile")
						{
							if(!(HostileAIMovement) transform.parent.GetComponent(typeof(HostileAIMovement))) SpaceS.AttackAndTrackSelectedUnit(ShipS.UnderAttackFrom.gameObject); else SpaceS.AttackAndTrackSelectedUnit(ShipS.UnderAttackFrom.gameObject);
							SpaceS.FriendlyBeingAttackedFromDir(ShipS.UnderAttackFrom.transform.position);
						}
					}
					else
					{
						if(!(HostileAIMovement) transform.parent.GetComponent(typeof(HostileAIMovement))) SpaceS.AttackAndTrackSelectedUnit(ShipS.UnderAttackFrom.gameObject); else SpaceS.AttackAndTrackSelectedUnit(ShipS.UnderAttackFrom.gameObject);
						SpaceS.FriendlyBeingAttackedFromDir(ShipS.UnderAttackFrom.transform.position);
					}
				}
			}
		}
		catch(System.Exception)
		{
		}
	}
	
	public virtual void SelectTarget()
	{
		int i;
		int j;
		float distance;
		try
		{
			i = 0;
			j = SpaceS.SeekTargetDistance;
			distance = SpaceS.SeekTargetDistance;
			// Sized to the full target list. Slots past the last accepted target stay null, and
			// later loops guard against null entries.
			PrimaryTargets = new GameObject[0];
			PrimaryTargets = new GameObject[SpaceS.Target.length];
			foreach(GameObject target in SpaceS.Target)
			{
				if(target)
				{
					if(DisplayData)
					{
						MonoBehaviour.print("Ship threat " + target + Vector3.Distance(target.transform.position, transform.position) + " Dr:" + distance);
					}
					// Keeps targets strictly nearer than SeekTargetDistance, measured from this
					// object, and drops any that appear in SpaceS.IgnoreTargets.
					if(!(Vector3.Distance(target.transform.position, transform.position) >= distance))
					{
						if(SpaceS.IgnoreTargets.Length > 0)
						{
							bool ignored = false;
							foreach(GameObject b in SpaceS.IgnoreTargets)
							{
								if(b == target) ignored = true;
							}
							if(!ignored)
							{
								PrimaryTargets[i] = target;
								i++;
							}
						}
						else
						{
							PrimaryTargets[i] = target;
							i++;
						}
					}
				}
			}
			// Each score is the target's TotalThreatScore, minus 2000 if friendly boarding drones
			// already target it. Cumulative distance bands are then added. Example: at distance
			// 900 the bands above 800, 400 and 200 apply, giving +200 +250 +400 = +850. At 150
			// none apply, giving +0.
			ThreatScore = new int[0];
			ThreatScore = new int[PrimaryTargets.Length];
			distance = 10000;
			i = 0;
			Vector3 position;
			position = transform.parent.position;
			CaptIgnoreTargetList = new UnityScript.Lang.Array();
			foreach(GameObject target in SpaceS.Target)
			{
				if(target && !(Vector3.Distance(target.transform.position, position) >= SpaceS.SeekTargetDistance))
				{
					ThreatScore[i] = ((ShipStats) target.GetComponent(typeof(ShipStats))).TotalThreatScore;
					if(CheckIfShipIsTargetedByBoardingDrones(target)) ThreatScore[i] = ThreatScore[i] - 2000;
					distance = Vector3.Distance(target.transform.position, position);
					if(!(distance <= 2000)) ThreatScore[i] = ThreatScore[i] + -150;
					if(!(distance <= 1500)) ThreatScore[i] = ThreatScore[i] + -50;
					if(!(distance <= 1200)) ThreatScore[i] = ThreatScore[i] + 50;
					if(!(distance <= 1000)) ThreatScore[i] = ThreatScore[i] + 150;
					if(!(distance <= 800)) ThreatScore[i] = ThreatScore[i] + 200;
					if(!(distance <= 400)) ThreatScore[i] = ThreatScore[i] + 250;
					if(!(distance <= 200)) ThreatScore[i] = ThreatScore[i] + 400;
					i++;
				}
			}
		}
		catch(System.Exception exception)
		{
			// An exception is printed and leaves the arrays as far as they were filled.
			MonoBehaviour.print(exception);
		}
	}
	
	public virtual void AttackTarget()
	{
		// SortThreat reorders PrimaryTargets and ThreatScore over later frames; AttackTargets is
		// read here unchanged. With HostileAIMovement on the parent, Attack is used instead of
		// AttackAndTrackSelectedUnit. Fighters are launched only when a launcher is assigned and
		// LaunchFigthers is set.
		if((ThreatScore == null || AttackTargets.Length == 0)) return;
		if(ThreatScore.Length > 0)
		{
			StartCoroutine(SortThreat());
			if(!TriesToCaptureShips)
			{
				if(!StayOnTarget && AttackTargets[0] && AttackTargets[0] != SpaceS.Enemy)
				{
					if(!(HostileAIMovement) transform.parent.GetComponent(typeof(HostileAIMovement))) SpaceS.AttackAndTrackSelectedUnit(AttackTargets[0]); else SpaceS.Attack(AttackTargets[0]);
					if((CLaunchSc && LaunchFigthers)) CLaunchSc.LaunchFighters(AttackTargets[0]);
				}
			}
			else if(!StayOnTarget && AttackTargets.Length > 1 && AttackTargets[1] && AttackTargets[1] != SpaceS.Enemy)
			{
				{
					if((Captain) transform.GetComponent(typeof(Captain))) MonoBehaviour.print(((Captain) transform.GetComponent(typeof(Captain))).Name + " attacks " + AttackTargets[1].name);
					else MonoBehaviour.print(transform.parent.name + " attacks " + AttackTargets[1].name);
				}
				if(!(HostileAIMovement) transform.parent.GetComponent(typeof(HostileAIMovement))) SpaceS.AttackAndTrackSelectedUnit(AttackTargets[1]); else SpaceS.Attack(AttackTargets[1]);
				if((CLaunchSc && LaunchFigthers)) CLaunchSc.LaunchFighters(AttackTargets[1]);
			}
		}
	}
	
	/// <summary>
	/// Each target's group score is its own TotalThreatScore (5 without ShipStats) plus that of
	/// every other target within RangeThreatbubble. A group becomes CenterShip only if its score is
	/// strictly above ThreatScore[0]. Example: A=100 and B=80 lie 200 apart with a bubble of 300,
	/// and ThreatScore[0]=120. A's group scores 180 and wins; B ties at 180 and does not replace
	/// it, so the group size is 2.
	/// </summary>
	public virtual void AttackTargetDecide()
	{
		if(ThreatScore.Length == 0)
		{
			AttackTargets = new GameObject[0];
		}
		else
		{
			float distance;
			distance = default(float);
			int groupScore;
			int bestScore;
			int j;
			groupScore = 0;
			bestScore = ThreatScore[0];
			j = 0;
			TotalNumberOfShipsInGroup = 0;
			AttackTargets = new GameObject[0];
			AttackTargets = new GameObject[TotalNumberOfShipsInGroup];
			foreach(GameObject target in PrimaryTargets)
			{
				if(target)
				{
					j = 1;
					if((ShipStats) target.GetComponent(typeof(ShipStats))) groupScore = ((ShipStats) target.GetComponent(typeof(ShipStats))).TotalThreatScore;
					else groupScore = 5;
					foreach(GameObject neighbour in PrimaryTargets)
					{
						if(neighbour != target && target && neighbour)
						{
							distance = Vector3.Distance(neighbour.transform.position, target.transform.position);
							if(!(distance > RangeThreatbubble))
							{
								if((ShipStats) neighbour.GetComponent(typeof(ShipStats))) groupScore = groupScore + ((ShipStats) neighbour.GetComponent(typeof(ShipStats))).TotalThreatScore;
								else groupScore = 5;
								// j counts the ship itself and its neighbours.
								j++;
							}
						}
					}
				}
				if(groupScore > bestScore)
				{
					bestScore = groupScore;
					CenterShip = target;
					TotalNumberOfShipsInGroup = j;
				}
			}
			// This guarantees at least one slot when no group beat the baseline.
			if(TotalNumberOfShipsInGroup == 0) TotalNumberOfShipsInGroup = 1;
			if(CenterShip == null)
			{
				// Falls back to the first primary target when no centre ship is set.
				AttackTargets = new GameObject[1];
				AttackTargets[0] = PrimaryTargets[0];
			}
			else
			{
				try
				{
					// Slot 0 holds the centre ship and its neighbours within the bubble follow it.
					// Exceptions, such as more neighbours than counted slots, are swallowed.
					AttackTargets = new GameObject[TotalNumberOfShipsInGroup];
					j = 1;
					// Slot 0 holds the centre ship; its neighbours follow it.
					AttackTargets[0] = CenterShip;
					foreach(GameObject neighbour in PrimaryTargets)
					{
						if(CenterShip != neighbour)
						{
							distance = Vector3.Distance(CenterShip.transform.position, neighbour.transform.position);
							if(!(distance > RangeThreatbubble))
							{
								AttackTargets[j] = neighbour;
								j++;
							}
						}
					}
				}
				catch(System.Exception)
				{
				}
			}
			// These are last-resort fallbacks, so AttackTargets[0] ends up as the first primary
			// target whenever grouping produced nothing.
			if(AttackTargets.Length == 0)
			{
				AttackTargets = new GameObject[1];
				AttackTargets[0] = PrimaryTargets[0];
			}
			if(AttackTargets[0] == null) AttackTargets[0] = PrimaryTargets[0];
		}
	}
	
	/// <summary>
	/// Returns the distance from this object to Ship, truncated to a whole number.
	/// </summary>
	public virtual int ThreatDistance(Transform Ship)
	{
		return (int) Vector3.Distance(Ship.position, transform.position);
	}

	/// <summary>
	/// Scans every unit registered under this ship's tag for a DroneBoarding component whose Target
	/// is go.
	/// </summary>
	public virtual bool CheckIfShipIsTargetedByBoardingDrones(GameObject go)
	{
		UnityScript.Lang.Array unitList;
		unitList = UnitManager.GetInstance().GetUnitList(ShipS.transform.tag);
		foreach(GameObject unit in unitList)
		{
			if(unit && unit.GetComponent(typeof(DroneBoarding)) && ((DroneBoarding) unit.GetComponent(typeof(DroneBoarding))).Target && ((DroneBoarding) unit.GetComponent(typeof(DroneBoarding))).Target.gameObject == go)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Sorts ThreatScore in descending order with one adjacent comparison per frame, swapping
	/// PrimaryTargets in step so the pairs stay aligned. After each swap the scan restarts from the
	/// end and Counter resets. The sort finishes once Counter reaches the array length in
	/// non-swapping comparisons, so it can run for many frames.
	/// </summary>
	public virtual IEnumerator SortThreat()
	{
		bool StillSorting;
		StillSorting = false;
		int i;
		i = ThreatScore.Length - 1;
		int TempScore;
		TempScore = 0;
		GameObject TempGameObject;
		TempGameObject = null;
		int Counter;
		Counter = 0;
		if(ThreatScore.Length < 2) yield break;
		while(true)
		{
			if(i - 1 >= 0 && i <= ThreatScore.Length)
			{
				try
				{
					if(ThreatScore[i] > ThreatScore[i - 1])
					{
						try
						{
							TempScore = ThreatScore[i - 1];
							ThreatScore[i - 1] = ThreatScore[i];
							ThreatScore[i] = TempScore;
							TempGameObject = PrimaryTargets[i - 1];
							PrimaryTargets[i - 1] = PrimaryTargets[i];
							PrimaryTargets[i] = TempGameObject;
							i = ThreatScore.Length - 1;
							Counter = 0;
						}
						catch(System.Exception)
						{
						}
					}
					else Counter++;
				}
				catch(System.Exception)
				{
				}
			}
			if(i < 0) i = ThreatScore.Length - 1; else i--;
			if(Counter >= ThreatScore.Length)
			{
				yield break;
			}
			{
				yield return null;
			}
		}
	}
	
	public virtual void retreat()
	{
		// Hull percent example: 250 of 1000 points is 25, at or below the default 30, so the ship
		// enters the evasive state once. Rising above the threshold starts StopEvade(5) and clears
		// Retreating.
		this.Structure = ShipS.GetHitpoints();
		MaxStructure = ShipS.GetMaxHitpoints();
		Perc = (float) (this.Structure * 1f / MaxStructure) * 100f;
		if(!(Perc > StructureAmountRetreatPerc))
		{
			if(!Retreating)
			{
				SpaceS.SetEvasiveState();
				Retreating = true;
			}
		}
		else
		{
			if(Retreating)
			{
				StartCoroutine(SpaceS.StopEvade(5));
				Retreating = false;
			}
		}
	}
	
	public virtual void RepairStructureControl()
	{
		int hitpoints;
		hitpoints = ShipS.GetHitpoints();
		int maxHitpoints;
		maxHitpoints = ShipS.GetMaxHitpoints();
		float hullPercent;
		// Multiplying by 1f makes this a float division; integer division would round any partly
		// damaged hull down to 0%.
		hullPercent = (float) (hitpoints * 1f / maxHitpoints * 1f * 100);
		if(!(hullPercent > RepairStructureMarkPerc)) ShipS.RepairStructure(true);
	}
	
	public virtual void RepairModules()
	{
		if(ShipS.DamagedModule()) ShipS.RepairMostDamagedModule(1);
	}
	
	public virtual void RepairArmorControl()
	{
		int i;
		// Armour is handled as six sections, indices 0 to 5, and each is checked against the same
		// threshold.
		for(i = 0; i < 6; i++)
		{
			this.Armor = ShipS.GetArmorpoints(i);
			MaxArmor = ShipS.GetMaxArmorpoints(i);
			Perc2 = (float) (this.Armor * 1f / MaxArmor) * 100f;
			if(!(Perc2 > RepairArmorMarkPerc)) ShipS.RepairArmorNumberBool(i, true);
		}
	}
	
	/// <summary>
	/// This is the window callback for the captain settings. Toolbar choices only change indices;
	/// the thresholds change when Close is pressed.
	/// </summary>
	public virtual void CaptainGUI(int windowID)
	{
		GUILayout.Label("Repair Armor at : ");
		RepairInt = GUILayout.Toolbar(RepairInt, RepairString);
		GUILayout.Label("Repair Structure at : ");
		StructureInt = GUILayout.Toolbar(StructureInt, StructureString);
		GUILayout.Label("Retreat when structure is at : ");
		RetreatStructureInt = GUILayout.Toolbar(RetreatStructureInt, RetreatStructureString);
		if(GUILayout.Button("Close"))
		{
			SetBehaviourStats();
			ShowAI = false;
		}
	}
	
	/// <summary>
	/// Each toolbar index maps to a percentage. "Off" maps to -50, which a non-negative percentage
	/// never reaches, so that check never triggers. The retreat toolbar has no "0" option, so its
	/// "Off" is index 4.
	/// </summary>
	public virtual void SetBehaviourStats()
	{
		if(RepairInt == 0) RepairArmorMarkPerc = 100f;
		if(RepairInt == 1) RepairArmorMarkPerc = 75f;
		if(RepairInt == 2) RepairArmorMarkPerc = 50f;
		if(RepairInt == 3) RepairArmorMarkPerc = 25f;
		if(RepairInt == 4) RepairArmorMarkPerc = 0;
		if(RepairInt == 5) RepairArmorMarkPerc = -50f;
		if(StructureInt == 0) RepairStructureMarkPerc = 100f;
		if(StructureInt == 1) RepairStructureMarkPerc = 75f;
		if(StructureInt == 2) RepairStructureMarkPerc = 50f;
		if(StructureInt == 3) RepairStructureMarkPerc = 25f;
		if(StructureInt == 4) RepairStructureMarkPerc = 0;
		if(StructureInt == 5) RepairStructureMarkPerc = -50f;
		if(RetreatStructureInt == 0) StructureAmountRetreatPerc = 100f;
		if(RetreatStructureInt == 1) StructureAmountRetreatPerc = 75f;
		if(RetreatStructureInt == 2) StructureAmountRetreatPerc = 50f;
		if(RetreatStructureInt == 3) StructureAmountRetreatPerc = 25f;
		if(RetreatStructureInt == 4) StructureAmountRetreatPerc = -50f;
	}
	
	public void Main()
	{
	}
	
	
	public bool FollowingWaypoints;
	
	/// <summary>
	/// An armour section is repaired when its percentage is at or below this value.
	/// </summary>
	public float RepairArmorMarkPerc;
	
	public float RepairStructureMarkPerc;
	
	/// <summary>
	/// The ship retreats when its hull percentage is at or below this value.
	/// </summary>
	public float StructureAmountRetreatPerc;
	
	public FigtherLauncher CLaunchSc;
	
	public bool LaunchFigthers;
	
	public DroneHandler DroneH;
	
	public bool UsesDrones;
	
	public bool TriesToCaptureShips;
	
	public bool DoRandomSideMovement;
	
	public bool WillRetreat;
	
	public bool Retreating;
	
	public SpaceShip SpaceS;
	
	public ShipStats ShipS;
	
	public ShipCargo ShipC;
	
	public string WindowLabel;
	
	public bool CaptainAIEnabled;
	
	public bool StayOnTarget;
	
	public bool AttackThreat;
	
	public bool RepairModulesB;
	
	public float AttackSpeedMod;
	
	public float CruiseSpeedMod;
	
	public UnityScript.Lang.Array CaptIgnoreTargetList;
	
	public bool DisplayData;
	
	/// <summary>
	/// The centre ship is in slot 0 and its neighbours follow; this array is rebuilt every tick.
	/// </summary>
	public GameObject[] AttackTargets;
	
	/// <summary>
	/// Radius in world units within which targets count as one group.
	/// </summary>
	public int RangeThreatbubble;
	
	public int TotalNumberOfShipsInGroup;
	
	public GameObject CenterShip;
	
	/// <summary>
	/// May hold trailing null slots; its order is changed by SortThreat.
	/// </summary>
	public GameObject[] PrimaryTargets;
	
	/// <summary>
	/// Parallel to PrimaryTargets; index i scores PrimaryTargets[i].
	/// </summary>
	public int[] ThreatScore;
	
	/// <summary>
	/// Scratch values that retreat and RepairArmorControl overwrite every tick.
	/// </summary>
	public int Structure;
	
	public int MaxStructure;
	
	public float Perc;
	
	public int Armor;
	
	public int MaxArmor;
	
	public float Perc2;
	
	public bool ShowAI;
	
	protected float BoxWidth;
	
	protected float BoxHeight;
	
	protected Rect CaptainWindowRect;
	
	public float TextWidth;
	
	public float TextWidth2;
	
	/// <summary>
	/// These are toolbar indices into the caption arrays, turned into thresholds by
	/// SetBehaviourStats.
	/// </summary>
	public int RepairInt;
	
	protected string[] RepairString;
	
	public int StructureInt;
	
	protected string[] StructureString;
	
	public int RetreatStructureInt;
	
	protected string[] RetreatStructureString;
}
