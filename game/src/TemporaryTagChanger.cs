/*
 * Temporarily gives a unit another tag and re-registers it with the unit manager, then undoes this
 * once the time runs out. `ChangeTags` or `LoadControl` starts the timer, `Update` counts it down,
 * and `SetToOld` restores the old tag and removes the component.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TemporaryTagChanger : MonoBehaviour {

	public string OldTag = string.Empty;
	public string NewTag = string.Empty;
	public float Duration = 5f;
	public float StartTime = 0;
	public bool Controlled = false;
	public UnitManager UnitM;
	public bool ShowTimer = false;
	public float TimeLeft = 3000f;

	public virtual void Start () {
	}

	/// <summary>
	/// Needs objects named "UnitManager" and an "AudioForOrders" child; either lookup failing
	/// throws.
	/// </summary>
	public virtual void ChangeTags (string TagToChangeTo, float Durat, bool ShowTime) {
		OldTag = transform.tag;
		NewTag = TagToChangeTo;
		UnitM = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		transform.tag = NewTag;
		StartTime = Time.time;
		Duration = Durat;
		Controlled = true;
		ShowTimer = ShowTime;
		((UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager))).ClearUnitFromListALL(gameObject);
		transform.SendMessage("SetTag", "Player");
		transform.SendMessage("NotSelected");
		transform.transform.Find("AudioForOrders").SendMessage("Start");
		transform.SendMessage("AddToUnitManager", SendMessageOptions.DontRequireReceiver);
		transform.SendMessage("Attack", null, SendMessageOptions.DontRequireReceiver);
		transform.BroadcastMessage("AttackTarget", null, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Restores a saved countdown without changing the tag; the saved time left becomes the new
	/// duration from now.
	/// </summary>
	public virtual void LoadControl (float TimeLeftf, string OldTagS) {
		StartTime = UnityEngine.Time.time;
		Duration = TimeLeftf;
		Controlled = true;
		OldTag = OldTagS;
		transform.BroadcastMessage("SetCaptainAI", true, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update () {
		if (!(Controlled))
			return;
		// With start 100, duration 5 and time 103, `TimeLeft` is 2; past 105, `SetToOld` runs.
		if (!(Time.time <= (StartTime + Duration)))
			SetToOld();
		TimeLeft = (StartTime + (Duration - Time.time));
	}

	public virtual void SetToOld () {
		// The old tag is set first so the later re-registration uses the original side.
		transform.tag = OldTag;
		((UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager))).ClearUnitFromListALL(gameObject);
		((UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager))).RemoveSelectedPlayerUnit(gameObject);
		transform.SendMessage("SetTag", OldTag);
		transform.SendMessage("NotSelected");
		transform.transform.Find("AudioForOrders").SendMessage("Start");
		transform.SendMessage("AddToUnitManager", SendMessageOptions.DontRequireReceiver);
		if ((SpaceShip)transform.GetComponent(typeof(SpaceShip)))
			((SpaceShip)transform.GetComponent(typeof(SpaceShip))).EnableFire();
		// The ship is deselected in the GUI if it was the selected one.
		if (((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ShipSelected == transform)
			((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).SelectedShip(null);
		transform.SendMessage("Attack", null, SendMessageOptions.DontRequireReceiver);
		transform.BroadcastMessage("AttackTarget", null, SendMessageOptions.DontRequireReceiver);
		if (transform.tag != "Player")
			transform.BroadcastMessage("TogglePower", SendMessageOptions.DontRequireReceiver);
		print("TempTag Removed");
		// Removing the component stops `Update` and ends the control period.
		Destroy(this);
	}

	/// <summary>
	/// Reached through the `AddToUnitManager` message; it adds the unit to the player or enemy list
	/// based on its current tag.
	/// </summary>
	public virtual void AddToUnitManager () {
		GameObject UManager = GameObject.Find("UnitManager");
		if (UManager) {
			if (transform.tag == "Player")
				UManager.SendMessage("AddPlayerUnit", gameObject);
			else
				UManager.SendMessage("AddEnemyUnit", gameObject);
		}
	}

}
