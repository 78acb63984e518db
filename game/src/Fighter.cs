// A small craft launched from and docked with a carrier: it flies and fights as a SpaceShip; carriers and the AI hold it from new orders while it launches or docks.
using System;
using UnityEngine;

[Serializable]
public class Fighter : SpaceShip
{
	// Cleared by the carrier while the fighter docks or is carried, set again once it has launched.
	public bool ReceivingOrders = true;

	// It flies right onto the point it is sent to (a carrier's door: DockShip waits for it within 4 units of it).
	public Fighter()
	{
		MoveRange = 2f;
	}

	public virtual void MoveTowardsTarget(Vector3 TargetPosition)
	{
		SetTargetDirection(TargetPosition);
	}

	// Out of the carrier's door on its way to its place in the line (Carrier.JoinCruiser): it is one of its side's units
	// again, as docking took it off them (DockShip); a ship built there was listed as it woke.
	public virtual void MoveMent2()
	{
		StartCoroutine(AddToUnitManager());
	}
}
