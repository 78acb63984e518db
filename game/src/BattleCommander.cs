// Commands a fleet in a battle: while enabled, it sends its idle ships against whatever attacks the targets it protects.
using System;
using UnityEngine;

[Serializable]
public class BattleCommander : MonoBehaviour
{
	public GameObject[] Ships = new GameObject[0];
	public GameObject[] ProtectiveTargets = new GameObject[0];

	public virtual void Update()
	{
		// The first protected target under attack gets the whole fleet; ships already fighting keep their enemy.
		foreach (GameObject p in ProtectiveTargets)
		{
			if (!p || !p.GetComponent(typeof(ShipStats)) || !((ShipStats)p.GetComponent(typeof(ShipStats))).UnderAttackFrom)
				continue;
			GameObject attacker = ((ShipStats)p.GetComponent(typeof(ShipStats))).UnderAttackFrom.gameObject;
			foreach (GameObject s in Ships)
			{
				if (s && s.GetComponent(typeof(SpaceShip)) && !((SpaceShip)s.GetComponent(typeof(SpaceShip))).Enemy)
					((SpaceShip)s.GetComponent(typeof(SpaceShip))).Attack(attacker);
			}
			return;
		}
	}
}
