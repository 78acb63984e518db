/*
 * Shows or hides a whole object tree by moving every descendant to layer 0 or 11 and enabling or
 * disabling its renderer, and records the state in Seen.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class ObjSeen : MonoBehaviour
{
	public bool Seen;
	public ObjSeen () {}
	public virtual void IsSeen ( bool @bool )
	{
		Seen = @bool;
		if (@bool) ChangeLayerRecursive(transform,0);
		else ChangeLayerRecursive(transform,11);
	}
	public virtual void ChangeLayerRecursive ( Transform root,int newLayer )
	{
		root.gameObject.layer = newLayer;
		// Objects named MuzzleFlash still change layer but keep their renderer state. Layers other
		// than 0 and 11 leave renderers untouched.
		if (root.gameObject.renderer && root.gameObject.name != "MuzzleFlash") {
			if (newLayer == 0) root.gameObject.renderer.enabled = true;
			if (newLayer == 11) root.gameObject.renderer.enabled = false;
		}
		Transform child;
		foreach (object item in root) {
			object current = item;
			if (!(current is Transform)) current = RuntimeServices.Coerce(current, typeof(Transform));
			child = (Transform)current;
			ChangeLayerRecursive(child,newLayer);
		}
	}
	public virtual bool GetSeen ()
	{
		return Seen;
	}
	public virtual void Main() {}
}
