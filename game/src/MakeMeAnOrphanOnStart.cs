/*
 * On start, moves the object to the scene root while keeping its world position, then removes this
 * component.
 */
using UnityEngine; using Boo.Lang.Runtime; 
using Boo.Lang.Compiler;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class MakeMeAnOrphanOnStart : MonoBehaviour {

	public virtual void Start()
	{
		transform.parent = null;
		Destroy(this);
	}
	public virtual void Main() { }
}
