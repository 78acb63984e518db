/*
 * Takes passengers off a parent object that has a Passengers component, one every EvacTicker
 * seconds, until MaxNumberOnBoard is reached or the parent has none left. It then unparents itself
 * and sends ReturnToMotherShip. Start sends ReleaseFromTarget when the parent's drone limit is
 * already met. Looper2 checks after two seconds whether the target is already empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EvacuateFromTarget : MonoBehaviour
{
	public int numberOnBoard; //0
	public int MaxNumberOnBoard = 3;
	public float EvacTicker = 20;
	public Transform Target; //null
	public bool Full; //false
	public bool TargetEmpty; //false
	public virtual void Start()
	{		
		var Count = 0;
		foreach(DroneBoarding x in transform.parent.transform.GetComponentsInChildren<DroneBoarding>())
		{
			// The parent's child search also finds this object's own DroneBoarding, so it is
			// skipped and only other drones count.
			if(x != transform.GetComponent<DroneBoarding>()) Count += 1;
		}		
		if(Count >= transform.GetComponentInParent<Passengers>().MaxNumberOfDrones)
		{
			SendMessage("ReleaseFromTarget");
		}
		StartCoroutine(Looper());
		StartCoroutine(Looper2());
	}
	public virtual IEnumerator Looper2()
	{
		yield return new WaitForSeconds(2);
		if(transform.GetComponentInParent<Passengers>() && transform.GetComponentInParent<Passengers>().PassengerNumber <= 0)
		{
			TargetEmpty = true;
			if(transform.parent) transform.parent = null;
			transform.SendMessage("ReturnToMotherShip");
			yield break;
		}
	}
	public virtual IEnumerator Looper()
	{
		while(true)
		{
			if(TargetEmpty) yield break;
			// The wait comes before each removal, so the first passenger leaves after one full
			// EvacTicker, 20 seconds by default.
			yield return new WaitForSeconds(EvacTicker);
			if(transform.GetComponentInParent<Passengers>())
			{				
				if(transform.GetComponentInParent<Passengers>().PassengerNumber <= 0)
				{
					TargetEmpty = true;
					break;
				}
				transform.GetComponentInParent<Passengers>().RemovePassenger(1);
				numberOnBoard += 1;
				// With the default limit of 3, the third removal sets Full. If the parent runs out
				// first, the drone leaves with a partial load.
				if(numberOnBoard >= MaxNumberOnBoard || transform.GetComponentInParent<Passengers>().PassengerNumber == 0) 
				{
					Full = true;
					break;
				}
			}
			else yield break;
		}		
		if(transform.parent) transform.parent = null;
		transform.SendMessage("ReturnToMotherShip");
	}
}
