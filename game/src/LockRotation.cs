/*
 * Each frame sets the world rotation to 270 degrees about X and zero about the other axes,
 * overriding parent or animated rotation.
 */
using UnityEngine; using Boo.Lang.Runtime; 
using Boo.Lang.Compiler;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class LockRotation : MonoBehaviour {

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.eulerAngles = new Vector3(270, 0, 0);
	}
	public virtual void Main() { }
}
