// A small craft launched from and docked with a carrier: it flies and fights as a SpaceShip; carriers and the AI hold it from new orders while it launches or docks.
using System;
using UnityEngine;

[Serializable]
public class Fighter : SpaceShip
{
	// Cleared by the carrier while the fighter docks or is carried, set again once it has launched.
	public bool ReceivingOrders = true;

	public virtual void MoveTowardsTarget(Vector3 TargetPosition)
	{
		SetTargetDirection(TargetPosition);
	}
}
