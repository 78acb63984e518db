/*
 * Trigger is a coroutine that moves the pod's captain, and any ship AI, under the player fleet's
 * holders, then broadcasts Detonate after five seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EscapePodCaptain : MonoBehaviour
{
	public GameObject capt;
	public UnitManager Unitm;
	public Camera Cam;
	public Renderer render;

	public virtual void Start()
	{
		if (!capt)
		{
			var Captobj = transform.Find("Ship Captain");
			if (Captobj) capt = Captobj.gameObject;
		}
		Unitm = GameObject.Find("UnitManager").GetComponent(typeof (UnitManager)) as UnitManager;
		Cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		render = transform.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer;
		if (!render) render = transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
	}

	public virtual IEnumerator Trigger()
	{
		// This repeats the lookup from Start, so a captain found only now is still picked up.
		if (!capt)
		{
			var Captobj = transform.Find("Ship Captain");
			if (Captobj) capt = Captobj.gameObject;
		}
		if (!capt)
		{
			print("No capt");
			yield break;
		}
		// Once moved out, the captain no longer gets the later Detonate, because BroadcastMessage
		// reaches only this object and its descendants.
		capt.transform.parent = GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains").transform;
		capt.transform.localPosition = Vector3.zero;
		if ((bool)transform.Find("Ship A.I"))
		{
			var AITrans = transform.Find("Ship A.I");
			AITrans.parent = GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("PlayerModules").transform;
			AITrans.localPosition = Vector3.zero;
			AITrans.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(5f);
		BroadcastMessage("Detonate", SendMessageOptions.DontRequireReceiver);
	}
}
