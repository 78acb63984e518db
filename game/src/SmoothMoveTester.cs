/*
 * Eight seconds after start, sends SmoothMoveToo with Target to the CombatCamera object, ignoring
 * a missing receiver, then sets its MouseOrbit TargetDistance to 75 and calls SetSelfXY with 15
 * and 97.
 */
using System;
using System.Collections;
using UnityEngine;

///// <summary>
///// Tests the smooth move function
///// </summary>

[Serializable]
public class SmoothMoveTester : MonoBehaviour
{
	public GameObject Target;

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(8f);
		GameObject.Find("CombatCamera").transform.SendMessage("SmoothMoveToo", Target, SendMessageOptions.DontRequireReceiver);
		(GameObject.Find("CombatCamera").transform.GetComponent(typeof (MouseOrbit)) as MouseOrbit).TargetDistance = 75;
		(GameObject.Find("CombatCamera").transform.GetComponent(typeof (MouseOrbit)) as MouseOrbit).SetSelfXY(15, 97, true);
	}
}
