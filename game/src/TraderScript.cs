using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TraderScript : MonoBehaviour {
	public GameObject lastDestination;
	
	public GameObject NewDestination;
	// The amount of Goods this ship has on board.
	public int[] TradeAmount = new int[50];
	
	void Update () {
		if (NewDestination)
		{
			// Docking happens within 1 unit; clearing NewDestination first keeps the coroutines
			// from starting again each frame.
			if (Vector3.Distance(transform.position, NewDestination.transform.position) < 1)
			{
				Component StationScript = null;
				var Hit = NewDestination.transform;
				StationScript = Hit.GetComponent("SpaceStationScript");
				// dock this ship with the space station.
				GameObject Dest = NewDestination;
				NewDestination = null;
				StartCoroutine(Trade(StationScript));
				// Set new destination far away from the last destination.
				StartCoroutine(SetNewSpaceStationDestination(Dest));
			}
		}
	}
	
	/// <summary>
	/// Rebuilds TradeAmount as the sum of every ShipCargo child's amounts; each child's list must
	/// have at least TradeAmount.Length entries.
	/// </summary>
	public void UpdateSpace () {
		// Reset the cargo amounts traded.
		for(int i = 0; i < TradeAmount.Length; i++)
			TradeAmount[i] = 0;
		foreach(Transform part in transform)
		{
			if(part.GetComponent("ShipCargo"))
			{
				// Get the current Trade Amount of this ship part.
				var Space = (IList)CallMethod(part.GetComponent("ShipCargo"), "GetTradeAmount");
				for(int i = 0; i < TradeAmount.Length; i++)
					TradeAmount[i] = TradeAmount[i] + System.Convert.ToInt32(Space[i]);
			}
		}
	}
	
	/// <summary>
	/// The station fields are fetched by name through reflection; Need and Avail are live arrays,
	/// so TransportFromStation changes show up here.
	/// </summary>
	public IEnumerator Trade ( Component StationScript ) {
		yield return new WaitForSeconds(1);
		// Get the Space Stations Trade need and available trade amounts.
		var Need = GetMember(StationScript, "TradeNeed") as int[];
		var Avail = GetMember(StationScript, "TradeAmount") as int[];
		while(true)
		{
			// Update the Trade Amount for this ship.
			int i = 0;
			// Goods already in the cargo bays are not loaded again this pass.
			for(int k = 0; k < TradeAmount.Length; k++)
				TradeAmount[k] = 0;
			
			// At least one cycle through the cargo space or until all cargo bays have been used to distribute goods.
			for(int j = 0; j < Need.Length;j++)
			{
				// If there is no goods of this type keep going.
				if(Avail[i] == 0)
				{
					i++;
					continue;
				}
				// If there is goods of this type available trade.
				if(Avail[i] > 0)
				{
					// Set the prio to trade this type.
					int Prio = Need[j];
					// Lower priority numbers move more goods per pass: 0 takes 25 units and 4
					// takes 1; other values take none.
					if(Prio == 0)
						TransportFromStation(StationScript, i, 25);
					else if(Prio == 1)
						TransportFromStation(StationScript, i, 15);
					else if(Prio == 2)
						TransportFromStation(StationScript, i, 10);
					else if(Prio == 3)
						TransportFromStation(StationScript, i, 5);
					else if(Prio == 4)
						TransportFromStation(StationScript, i, 1);
				}
				i++;
			}
			// Put the cargo in the designated cargo bays.
			DistributeCargo();
			// Goods that did not fit go back to the space station.
			for(int k = 0; k < Need.Length; k++)
			{
				Avail[k] = Avail[k] + TradeAmount[k];
				TradeAmount[k] = 0;
			}
			// if this ship is full or the space station is empty.
			bool full = false;
			// Only the last ShipCargo child decides whether the ship counts as full.
			foreach(Transform cargo in transform)
			{
				if(cargo.GetComponent("ShipCargo"))
				{
					if(System.Convert.ToInt32(CallMethod(cargo.GetComponent("ShipCargo"), "CheckSpace")) == 0)
						full = true;
					else
						full = false;
				}
			}
			if(full)
				break;
			full = false;
			// Stops once every goods type at the station is at zero.
			for(i = 0; i < Avail.Length; i++)
			{
				if(Avail[i] == 0)
					full = true;
				else
				{
					full = false;
					break;
				}
			}
			if(full)
				break;
			// One loading pass per frame.
			yield return null;
		}
		// Update the Trade Goods of this ship.
		UpdateSpace();
	}
	
	public void TransportFromStation ( Component StationScript, int i, int amount ) {
		// Check to see if the Space Station has enough goods to fill the amount off cargo space
		// if not fill as much space as possible.
		var StationCargo = GetMember(StationScript, "TradeAmount") as int[];
		if(StationCargo[i] < amount)
			amount = StationCargo[i];
		// Transport the goods from the space station.
		TradeAmount[i] = TradeAmount[i] + amount;
		StationCargo[i] = StationCargo[i] - amount;
	}
	
	public void DistributeCargo () {
		// Loop through all of the goods available one at a time iteratively.
		for(int i = 0; i < TradeAmount.Length; i++)
		{
			// Find these goods
			foreach(Transform part in transform)
			{
				if(part.GetComponent("ShipCargo"))
				{
					// Check to see that there is free space in this ship part.
					int Space = System.Convert.ToInt32(CallMethod(part.GetComponent("ShipCargo"), "CheckSpace"));
					if(TradeAmount[i] > 0 && Space != 0)
					{
						var howMuch = TradeAmount[i];
						// Put the most possible amount of goods available in the space available into this thing here.
						if(howMuch > Space)
							howMuch = Space;
						var change = new UnityScript.Lang.Array();
						change.Add(howMuch);
						change.Add(i);
						CallMethod(part.GetComponent("ShipCargo"), "ChangeAmount", change);
						TradeAmount[i] = TradeAmount[i] - howMuch;
					}
				}
			}
		}
	}
	
	public IEnumerator SetNewSpaceStationDestination ( GameObject LastDest ) {
		// Parenting to the station and hiding renderers shows the ship as docked.
		transform.parent = LastDest.transform;
		var AllRenders = GetComponentsInChildren(typeof(Renderer));
		for(int i = 0; i < AllRenders.Length; i++)
			((Renderer)AllRenders[i]).enabled = false;
		yield return new WaitForSeconds(2);
		lastDestination = LastDest;
		GameObject[] AvailableDestinations = GameObject.FindGameObjectsWithTag("SpaceStation");
		var Garr = new List<GameObject>(AvailableDestinations);
		// The last station is excluded, so at least two stations are needed or Garr[rand] fails on
		// an empty list.
		Garr.Remove(lastDestination);
		int size = Garr.Count;
		int rand = UnityEngine.Random.Range(0,size);
		NewDestination = Garr[rand].gameObject;
		transform.parent = GameObject.FindGameObjectWithTag("Fleets").transform;
		transform.SendMessage("MoveDestination", NewDestination);
		for(int i = 0; i < AllRenders.Length; i++)
		{
			// Selection and move-target rings stay hidden when the ship is shown again.
			if(((Renderer)AllRenders[i]).name == "MoveRing" || ((Renderer)AllRenders[i]).name == "Selected")
				((Renderer)AllRenders[i]).enabled = false;
			else
				((Renderer)AllRenders[i]).enabled = true;
		}
	}
	
	private static object GetMember ( Component target, string name ) {
		var field = target.GetType().GetField(name);
		if(field != null)
			return field.GetValue(target);
		// Falls back to a property when no public field has the name.
		return target.GetType().GetProperty(name).GetValue(target, null);
	}
	
	private static object CallMethod ( Component target, string name, params object[] args ) {
		return target.GetType().GetMethod(name, System.Type.GetTypeArray(args)).Invoke(target, args);
	}
}
