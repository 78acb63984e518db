// The controller of an AI army unit (the miners and warships an AI commander builds): it moves and fights as a SpaceShip and reports the hostiles its radar sees.
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ArmyController : SpaceShip
{
	// Cleared while the unit is busy with an order the AI must not override.
	public bool ReceivingOrders = true;

	// The hostile ships the last radar pass saw, destroyed ones left out.
	public virtual ArrayList RequestTargets()
	{
		ArrayList targets = new ArrayList();
		foreach (object seen in HostileSeenTargets)
		{
			GameObject ship = seen as GameObject;
			if (ship)
			{
				targets.Add(ship);
			}
		}
		return targets;
	}
}
