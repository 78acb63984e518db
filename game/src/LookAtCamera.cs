/*
 * After all Update calls each frame, turns the object toward the main camera's position, with FF
 * as the up direction.
 */
using UnityEngine; using Boo.Lang.Runtime; 
using Boo.Lang.Compiler;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class LookAtCamera : MonoBehaviour {

	public Vector3 FF = Vector3.up;

	public virtual void Start()
	{
	}

	public virtual void LateUpdate()
	{
		transform.LookAt(Camera.main.transform.position, FF);
	}
	public virtual void Main() { }
}
