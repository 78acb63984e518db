/*
 * Every five seconds, starting one second after load, turns off the forward proximity check on
 * player ships inside this object's renderer bounds and turns it back on for ships outside them.
 */
using UnityEngine;

[System.Serializable]
public class TurnOffForwardCollInsideTunnel : MonoBehaviour
{
	public virtual void  Start ()
	{
		InvokeRepeating("Looper", 1, 5);
	}
	
	public virtual void  Looper ()
	{
		foreach (GameObject ship  in UnitManager.GetInstance().PlayerUnitsList)
		{
			if ((ship) == true)
			{
				if (GetComponent<Renderer>().bounds.Contains(ship.transform.position) == true)
				{
					((SpaceShip)ship.GetComponent(typeof(SpaceShip))).CheckForProximityForward = false;
				}
				else
				{
					((SpaceShip)ship.GetComponent(typeof(SpaceShip))).CheckForProximityForward = true;
				}
			}
		}
	}
}
