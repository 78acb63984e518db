/*
 * A Unity component for a captain whom the player hires through dialog, paying a one-off price and
 * then a recurring charge from the fleet's money, and can later dismiss. Start records the tag to
 * restore and a home point. For a captain not yet hired, it starts a coroutine that removes this
 * copy when the same CaptainID is already registered as hired or already serves the player.
 * TriggerVal is the dialog entry point: 0 hires the captain and turns its root ship into a player
 * unit, 1 applies haggle prices, and 2 dismisses. Hired schedules LoopCost, and Fired, Quit and
 * DismissCaptain cancel it; CurrentlyHired, FleetInv and the price fields are shared by all these
 * paths.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CaptainForHire : MonoBehaviour
{
	/// <summary>
	/// Key registered with CaptainHireManager and compared with other CaptainForHire components to
	/// detect the same captain in another place.
	/// </summary>
	public int CaptainID;

	/// <summary>
	/// Charged once in Hired; CanYouHireTheCaptain requires Money &gt;= StartPrice. Choice 1 in
	/// TriggerVal overwrites it with HagglePrice.
	/// </summary>
	public int StartPrice = 200;

	public int HagglePrice = 100;

	/// <summary>
	/// Charged by LoopCost every 3600 seconds after hiring. Choice 1 replaces it with
	/// HagglePricePerDay, so with the defaults it drops from 50 to 35.
	/// </summary>
	public int PricePerDay = 50;

	public int HagglePricePerDay = 35;

	/// <summary>
	/// Guards Hired against charging twice, and makes CanYouHireTheCaptain refuse. Fired, Quit and
	/// DismissCaptain clear it.
	/// </summary>
	public bool CurrentlyHired;

	/// <summary>
	/// Cached by Hired and CanYouHireTheCaptain; LoopCost reads it without looking it up, so it
	/// depends on Hired having run first.
	/// </summary>
	public FleetInventory FleetInv;

	/// <summary>
	/// Tag sent back to the root ship when DismissCaptain reverts a ship that cannot be reassigned.
	/// </summary>
	public string OriginalTag = " Woopie";

	public Transform OriginTrans;

	/// <summary>
	/// Taken from OriginTrans if one is set, otherwise from this object's own position at Start.
	/// </summary>
	public Vector3 OriginPoint;

	public bool OpenForHire = true;

	public Transform HiredDialog;

	public Transform NotHiredDialog;

	public Transform DismissDialog;

	/// <summary>
	/// Copied from TimeControl.CurrentTime at the moment of hiring.
	/// </summary>
	public string TimeHired;

	/// <summary>
	/// When true and there is no HiredDialog, TriggerVal clears the captain's dialog options after
	/// hiring, so the hire dialog is not offered again.
	/// </summary>
	public bool RemoveDialogHireOptions = true;

	public int negativeResponse;

	public int PositiveResponse = 1;

	/// <summary>
	/// Dialog tree showing string 0 on success and string 1 on refusal; it is assigned through
	/// SetDialogPosNegRes.
	/// </summary>
	public Transform DialogPosNegResponse;

	public virtual void Start()
	{
		// The unset value " Woopie" is replaced from the Captain component; any other value
		// set here is kept as the tag to restore on dismissal.
		if (OriginalTag == " Woopie")
		{
			OriginalTag = ((Captain)transform.GetComponent(typeof(Captain))).GetTagFromCaptain();
		}
		if (!OriginTrans)
		{
			OriginPoint = transform.position;
		}
		else
		{
			OriginPoint = OriginTrans.position;
		}
		// A captain already hired at load gets its NotHiredDialog trigger flagged; only unhired
		// captains run the duplicate check.
		if (CurrentlyHired)
		{
			if ((bool)NotHiredDialog && (bool)((DialogTreeTrigger)NotHiredDialog.GetComponent(typeof(DialogTreeTrigger))))
			{
				((DialogTreeTrigger)NotHiredDialog.GetComponent(typeof(DialogTreeTrigger))).EventerTriggeredBool = true;
			}
		}
		else
		{
			StartCoroutine_Auto(CheckIfHireByPlayer());
		}
	}

	/// <summary>
	/// Swaps the dialog only when both conditions hold; otherwise the current dialog options stay.
	/// </summary>
	public virtual void SetHiredDialog()
	{
		if (CurrentlyHired && (bool)HiredDialog)
		{
			((Captain)transform.GetComponent(typeof(Captain))).DialogOptions = HiredDialog;
		}
	}

	/// <summary>
	/// Funds are not checked here; TriggerVal calls CanYouHireTheCaptain first. For example, Money
	/// 500 with StartPrice 200 leaves 300.
	/// </summary>
	public virtual void Hired()
	{
		if (!CurrentlyHired)
		{
			TimeHired = ((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).CurrentTime;
			CurrentlyHired = true;
			FleetInv = (FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory));
			FleetInv.Money -= StartPrice;
			if ((bool)HiredDialog)
			{
				((Captain)transform.GetComponent(typeof(Captain))).DialogOptions = HiredDialog;
			}
			// Registering the ID lets later CheckIfHireByPlayer runs on other copies find this
			// captain as hired.
			CaptainHireManager.GetInstance().AddToDataBase(CaptainID);
			// Each station in the scene rebuilds its list of ships for hire after this change.
			SpaceStationEncounter[] stations = (SpaceStationEncounter[])UnityEngine.Object.FindObjectsOfType(typeof(SpaceStationEncounter));
			int index = 0;
			for (int length = stations.Length; index < length; index++)
			{
				stations[index].GatherShipsForHire();
			}
			// The first daily charge comes 3600 seconds after hiring and repeats every 3600
			// seconds. The method is invoked by name, so the string must match LoopCost.
			InvokeRepeating("LoopCost", 3600, 3600);
		}
	}

	/// <summary>
	/// Waits 2 seconds, then polls every 0.1 seconds until the player has units. It exits if there
	/// is no SpaceShip parent, if the parent is named "Captains", or if the ship is tagged Player.
	/// Otherwise it runs three duplicate checks in turn.
	/// </summary>
	public virtual IEnumerator CheckIfHireByPlayer()
	{
		yield return new WaitForSeconds(2f);
		MonoBehaviour.print("Checking if hired " + UnitManager.GetInstance().PlayerUnitsList.length);
		while (UnitManager.GetInstance().PlayerUnitsList.length == 0)
		{
			yield return new WaitForSeconds(0.1f);
		}
		if (!(bool)((SpaceShip)transform.GetComponentInParent(typeof(SpaceShip))))
		{
			yield break;
		}
		if ((bool)transform.transform.parent)
		{
			string name = transform.transform.parent.name;
			if (name == "Captains")
			{
				yield break;
			}
		}
		if (((SpaceShip)transform.GetComponentInParent(typeof(SpaceShip))).tag != "Player")
		{
			GameObject RootShip = ((SpaceShip)transform.GetComponentInParent(typeof(SpaceShip))).gameObject;
			// When the ID is already registered, a captain parked under a station's
			// CaptainsForHire destroys only itself; a captain aboard a ship removes the whole ship
			// from the unit manager and destroys it.
			if (CaptainHireManager.GetInstance().CheckIfHired(CaptainID))
			{
				string name2 = transform.transform.parent.name;
				if (name2 == "CaptainsForHire")
				{
					MonoBehaviour.print("Captain hired");
					UnityEngine.Object.Destroy(gameObject);
				}
				else
				{
					UnitManager.GetInstance().ClearUnitFromList(RootShip);
					MonoBehaviour.print("1Destroying root Ship " + RootShip);
					UnityEngine.Object.Destroy(RootShip);
				}
			}
			// Second check: any player unit whose "Ship Captain" child carries the same CaptainID.
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				GameObject unit = default(GameObject);
				// The list is untyped, so elements that are not already GameObjects are coerced.
				if (!(current is GameObject))
				{
					unit = (GameObject)RuntimeServices.Coerce(current, typeof(GameObject));
				}
				else
				{
					unit = (GameObject)current;
				}
				GameObject ship = unit;
				if ((bool)ship && (bool)ship.transform.Find("Ship Captain") && ((bool)((CaptainForHire)ship.transform.Find("Ship Captain").GetComponent(typeof(CaptainForHire)))) && ((CaptainForHire)ship.transform.Find("Ship Captain").GetComponent(typeof(CaptainForHire))).CaptainID == CaptainID)
				{
					string name3 = transform.transform.parent.name;
					if (name3 == "CaptainsForHire")
					{
						MonoBehaviour.print("2Destroying Captain " + transform.gameObject);
						UnityEngine.Object.Destroy(this.gameObject);
					}
					else
					{
						UnitManager.GetInstance().ClearUnitFromList(RootShip);
						MonoBehaviour.print("2Destroying root Ship " + RootShip);
						UnityEngine.Object.Destroy(RootShip);
					}
				}
			}
			// Third check: captains kept as children of PlayerFleet/Captains. The loops keep
			// running after a match.
			IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(GameObject.Find("PlayerFleet/Captains").transform);
			while (enumerator2.MoveNext())
			{
				object current2 = enumerator2.Current;
				Transform captTransform = default(Transform);
				if (!(current2 is Transform))
				{
					captTransform = (Transform)RuntimeServices.Coerce(current2, typeof(Transform));
				}
				else
				{
					captTransform = (Transform)current2;
				}
				Transform Capt = captTransform;
				if ((bool)Capt && (bool)((CaptainForHire)Capt.GetComponent(typeof(CaptainForHire)))
					&& ((CaptainForHire)Capt.GetComponent(typeof(CaptainForHire))).CaptainID == CaptainID)
				{
					string name4 = transform.transform.parent.name;
					if (name4 == "CaptainsForHire")
					{
						MonoBehaviour.print("3Destroying root Ship " + gameObject);
						UnityEngine.Object.Destroy(gameObject);
					}
					else
					{
						UnitManager.GetInstance().ClearUnitFromList(RootShip);
						MonoBehaviour.print("4Destroying root Ship " + RootShip);
						UnityEngine.Object.Destroy(RootShip);
					}
				}
			}
		}
	}

	/// <summary>
	/// Example with PricePerDay 50: Money 120 becomes 70, then 20, and the next call quits instead
	/// of charging.
	/// </summary>
	public virtual void LoopCost()
	{
		if (FleetInv.Money >= PricePerDay)
		{
			FleetInv.Money -= PricePerDay;
		}
		else
		{
			Quit();
		}
	}

	public virtual void Fired()
	{
		CurrentlyHired = false;
		CancelInvoke("LoopCost");
	}

	/// <summary>
	/// The dialog sends val 0 to hire, 1 to haggle and 2 to dismiss; any other value does nothing.
	/// </summary>
	public virtual IEnumerator TriggerVal(int val)
	{
		if (val == 0)
		{
			if (!CanYouHireTheCaptain())
			{
				yield break;
			}
			// Game speed is reset to normal if it is running faster.
			if (Time.timeScale > 1)
			{
				Time.timeScale = 1f;
			}
			if ((bool)DialogPosNegResponse)
			{
				((DialogTreeScript)DialogPosNegResponse.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(0, true);
				((DialogTreeScript)DialogPosNegResponse.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(1, false);
				((DialogTreeScript)DialogPosNegResponse.GetComponent(typeof(DialogTreeScript))).SetDialogNumber(0);
			}
			else
			{
				Debug.LogError("No DialogPosNegResponse for " + transform.transform.root.name);
			}
			Hired();
			// The root ship leaves the unit manager before being retagged as Player and added
			// again. These SendMessage calls require receivers on the root object.
			UnitManager.GetInstance().ClearUnitFromList(transform.transform.root.gameObject);
			transform.transform.root.gameObject.SendMessage("SetTag", "Player");
			transform.transform.root.gameObject.SendMessage("AddToUnitManager");
			transform.transform.root.gameObject.SendMessage("SetAsPlayer");
			// Reruns Start on the AudioForOrders child of the newly owned ship.
			transform.transform.root.gameObject.transform.Find("AudioForOrders").SendMessage("Start", SendMessageOptions.DontRequireReceiver);
			((SpaceShip)transform.transform.root.gameObject.GetComponent(typeof(SpaceShip))).SetTargetDirectionObj(((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.gameObject);
			// The combat camera moves to the hired ship and sets its orbit distance to 100.
			GameObject.Find("CombatCamera").transform.SendMessage("SmoothMoveToo", transform.transform.root.gameObject, SendMessageOptions.DontRequireReceiver);
			((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).TargetDistance = 100f;
			if (RemoveDialogHireOptions && !HiredDialog)
			{
				((Captain)transform.GetComponent(typeof(Captain))).DialogOptions = null;
			}
			// Perks start one second after hiring, on a later frame.
			yield return new WaitForSeconds(1f);
			if ((bool)((PerkHandler)transform.GetComponent(typeof(PerkHandler))))
			{
				StartCoroutine_Auto(((PerkHandler)transform.GetComponent(typeof(PerkHandler))).Start());
			}
		}
		// Affects only a hire that happens later; with the defaults, the price falls from 200 to
		// 100.
		if (val == 1)
		{
			StartPrice = HagglePrice;
			PricePerDay = HagglePricePerDay;
			if ((bool)NotHiredDialog)
			{
				MonoBehaviour.print("Sent toggle");
				((DialogTreeScript)NotHiredDialog.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(1, true);
				((DialogTreeScript)NotHiredDialog.GetComponent(typeof(DialogTreeScript))).SetDialogNumber(1);
				((DialogTreeScript)NotHiredDialog.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(0, false);
			}
			else
			{
				Debug.LogWarning("NO HIRE DIALOG ");
			}
		}
		// Dismissal runs as its own coroutine, because it can take several frames to find a free
		// point.
		if (val == 2)
		{
			StartCoroutine_Auto(DismissCaptain());
		}
	}

	public virtual void SetDialogPosNegRes(Transform trans)
	{
		DialogPosNegResponse = trans;
	}

	/// <summary>
	/// Refuses if already hired, if the ship cap is exceeded, or if funds are short, and shows
	/// refusal string 1 in the last two cases. The comparison is strict: with a maximum of 5, a
	/// count of 5 passes and 6 is refused.
	/// </summary>
	public virtual bool CanYouHireTheCaptain()
	{
		if (!CurrentlyHired)
		{
			if (GameSettings.GetInstance().MaxPlayerShipNumber < UnitManager.GetInstance().GetPlayerShipsnumber())
			{
				MonoBehaviour.print("Too many ships " + UnitManager.GetInstance().GetPlayerShipsnumber());
				((DialogTreeScript)DialogPosNegResponse.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(1, true);
				((DialogTreeScript)DialogPosNegResponse.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(0, false);
				((DialogTreeScript)DialogPosNegResponse.GetComponent(typeof(DialogTreeScript))).SetDialogNumber(1);
				return false;
			}
			FleetInv = (FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory));
			if (FleetInv.Money >= StartPrice)
			{
				return true;
			}
			MonoBehaviour.print("Not enough funds");
			((DialogTreeScript)DialogPosNegResponse.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(1, true);
			((DialogTreeScript)DialogPosNegResponse.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(0, false);
			((DialogTreeScript)DialogPosNegResponse.GetComponent(typeof(DialogTreeScript))).SetDialogNumber(1);
			return false;
		}
		return false;
	}

	/// <summary>
	/// The dismiss dialog is created from the Resources prefab only once and parented to the
	/// captain. Each call refills its image, sender and texts, and points its first response link
	/// at this captain.
	/// </summary>
	public virtual void OpenDismissCaptainDialog()
	{
		if (!DismissDialog)
		{
			GameObject dialog = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("CaptainsPrefs/DismissDialog"), transform.position, Quaternion.identity);
			dialog.name = "DissmissDialog";
			DismissDialog = dialog.transform;
			DismissDialog.transform.parent = transform;
		}
		((DialogTreeScript)DismissDialog.GetComponent(typeof(DialogTreeScript))).SetImage((Texture2D)((Captain)transform.GetComponent(typeof(Captain))).Image);
		((DialogTreeScript)DismissDialog.GetComponent(typeof(DialogTreeScript))).SetFrom(((Captain)transform.GetComponent(typeof(Captain))).Name);
		((DialogTreeScript)DismissDialog.GetComponent(typeof(DialogTreeScript))).DialogString[0] = "Commander? \nAre you sure you don't need my services anymore?";
		((DialogTreeScript)DismissDialog.Find("Dismissed").GetComponent(typeof(DialogTreeScript))).DialogString[0] = "Allright you can find me at the nearest station";
		((DialogTreeScript)DismissDialog.GetComponent(typeof(DialogTreeScript))).ResponseTriggerLink[0] = transform;
		DismissDialog.SendMessage("MaximizeWindow");
	}

	/// <summary>
	/// Restores the not-hired dialog, stops the daily charge, recalculates the hire cost and
	/// deselects the ship. It then finds the nearest station.
	/// </summary>
	public virtual IEnumerator DismissCaptain()
	{
		if ((bool)NotHiredDialog)
		{
			((Captain)transform.GetComponent(typeof(Captain))).DialogOptions = NotHiredDialog;
		}
		CurrentlyHired = false;
		CancelInvoke("LoopCost");
		((Captain)transform.GetComponent(typeof(Captain))).CalcHireCost();
		((SpaceShip)transform.GetComponentInParent(typeof(SpaceShip))).NotSelected();
		// Starting from 99900000, each nearer station replaces Closest.
		float Dist = 99900000f;
		GameObject Closest = null;
		Vector3 point = ((SpaceShip)transform.GetComponentInParent(typeof(SpaceShip))).transform.position;
		SpaceStationEncounter[] stations = (SpaceStationEncounter[])UnityEngine.Object.FindObjectsOfType(typeof(SpaceStationEncounter));
		int index = 0;
		for (int length = stations.Length; index < length; index++)
		{
			if (!(Vector3.Distance(stations[index].gameObject.transform.position, point) >= Dist))
			{
				Closest = stations[index].gameObject;
				Dist = Vector3.Distance(stations[index].gameObject.transform.position, point);
			}
		}
		MonoBehaviour.print(Dist);
		MonoBehaviour.print("Dismissing");
		// Beyond 700 units, a spawn point is drawn on a sphere of radius 500 around the station. A
		// new point is drawn each frame while a radius-60 sphere overlaps colliders, with at most
		// 150 retries. Within 700 units, the point stays at the ship's own position.
		if (!(Dist <= 700f))
		{
			Vector3 GeneratePosition = Closest.transform.position;
			point = Closest.transform.position;
			int GenerateShipBubble = 500;
			int MaxTries = 150;
			int ObjectRadius = 60;
			bool NoPoint = false;
			point = UnityEngine.Random.onUnitSphere * GenerateShipBubble + GeneratePosition;
			int tries = 0;
			NoPoint = false;
			while (Physics.CheckSphere(point, ObjectRadius))
			{
				point = UnityEngine.Random.onUnitSphere * GenerateShipBubble + GeneratePosition;
				tries++;
				if (tries > MaxTries)
				{
					NoPoint = true;
					break;
				}
				yield return null;
			}
		}
		// A captain that cannot be reassigned keeps its ship, which moves to the point and gets
		// its original tag back. Otherwise the captain leaves the ship for the station's
		// CaptainsForHire group and is removed from the ship's stats.
		if ((bool)((SpaceShip)transform.GetComponentInParent(typeof(SpaceShip))))
		{
			if (!((Captain)transform.GetComponent(typeof(Captain))).CanBeReAsigned)
			{
				((SpaceShip)transform.GetComponentInParent(typeof(SpaceShip))).transform.position = point;
				UnitManager.GetInstance().ClearUnitFromList(transform.transform.root.gameObject);
				transform.transform.root.gameObject.SendMessage("SetTag", OriginalTag);
				transform.transform.root.gameObject.SendMessage("AddToUnitManager");
			}
			else
			{
				ShipStats Stats = (ShipStats)transform.GetComponentInParent(typeof(ShipStats));
				CaptainHireManager.GetInstance().DisMissCaptainNoShip(gameObject, Closest);
				transform.position = Closest.transform.Find("CaptainsForHire").transform.position;
				transform.parent = Closest.transform.Find("CaptainsForHire").transform;
				Stats.RemoveCaptain();
			}
		}
		else
		{
			CaptainHireManager.GetInstance().DisMissCaptainNoShip(gameObject, Closest);
			transform.position = Closest.transform.Find("CaptainsForHire").transform.position;
			transform.parent = Closest.transform.Find("CaptainsForHire").transform;
		}
	}

	/// <summary>
	/// Called by LoopCost when money runs short; it ends the hire the same way Fired does.
	/// </summary>
	public virtual void Quit()
	{
		MonoBehaviour.print("Fuck Off I'm leaving!");
		CurrentlyHired = false;
		CancelInvoke("LoopCost");
	}

	/// <summary>
	/// Works on the immediate parent, not the root: the parent is retagged as Player, added back to
	/// the unit manager and asked to set its captain.
	/// </summary>
	public virtual void RevertBackToOriginal()
	{
		MonoBehaviour.print("Reverting Back");
		UnitManager.GetInstance().ClearUnitFromList(transform.transform.parent.gameObject);
		transform.transform.parent.SendMessage("SetTag", "Player");
		transform.transform.parent.SendMessage("AddToUnitManager");
		transform.transform.parent.SendMessage("SetCaptain");
	}

	public virtual void Main()
	{
	}
}
