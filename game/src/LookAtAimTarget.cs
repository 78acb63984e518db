/*
 * Each frame turns the object's forward axis toward AimTarget, with world up as the up direction.
 */
using UnityEngine; using Boo.Lang.Runtime; 
using Boo.Lang.Compiler;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class LookAtAimTarget : MonoBehaviour {

	public Transform AimTarget;

	public virtual void Update()
	{
		transform.LookAt(AimTarget);
	}
	public virtual void Main() { }
}
