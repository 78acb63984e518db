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
}
