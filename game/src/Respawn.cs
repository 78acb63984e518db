/*
 * Start records the starting pose. Destruction clones this same GameObject in its current state
 * back at that pose, copying tag and name and activating it, so the clone carries this component
 * too.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Respawn : UnityEngine.MonoBehaviour {
	public UnityEngine.Vector3 startpos;
	public UnityEngine.Quaternion startrot;
	protected UnityEngine.GameObject RespawnObject;
	
	public Respawn() {
	}
	
	public virtual void Start() {
		startpos = transform.position;
		startrot = transform.rotation;
		RespawnObject = gameObject;
	}
	
	public virtual void Destruction() {
		 UnityEngine.GameObject Sp = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(RespawnObject, startpos, startrot) ;
		Sp.tag = gameObject.tag;
		Sp.name = gameObject.name;
		Sp.SetActive(true);
	}
	public virtual void Main() {
	}
}
