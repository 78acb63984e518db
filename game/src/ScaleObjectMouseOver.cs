/*
 * Grows the object toward MaxSize while the pointer is over it and shrinks it toward MinSize after
 * it leaves, at SizeSpeed scale units per second.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class ScaleObjectMouseOver : UnityEngine.MonoBehaviour {
	public bool IncreaseBool;
	public float MinSize;
	public float MaxSize;
	public float SizeSpeed;
	protected bool loopin;
	
	public ScaleObjectMouseOver() {
		MinSize = 1.0f;
		MaxSize = 1.5f;
		SizeSpeed = 1.0f;
	}
	
	public virtual void OnMouseEnter() {
		IncreaseBool = true;
		StartCoroutine_Auto(Resize());
	}
	
	public virtual void OnMouseExit() {
		IncreaseBool = false;
		StartCoroutine_Auto(Resize());
	}
	
	public virtual IEnumerator Resize() {
		// A second call returns at once while a loop runs. The running loop reads IncreaseBool
		// every frame, so enter or exit reverses it without starting a new one.
		if (loopin) {
			yield break;
		}
		loopin = true;
		while (true) {
			if (IncreaseBool) {
				transform.localScale = transform.localScale + UnityEngine.Vector3.one * SizeSpeed * UnityEngine.Time.deltaTime;
				// Magnitudes are compared, which suits uniform scales. For example, growing from 1
				// to 1.5 at speed 1 takes about half a second, then snaps to exactly 1.5.
				if (transform.localScale.magnitude >= (UnityEngine.Vector3.one * MaxSize).magnitude) {
					transform.localScale = UnityEngine.Vector3.one * MaxSize;
					loopin = false;
					yield break;
				}
			} else 
			{
				transform.localScale = transform.localScale - UnityEngine.Vector3.one * SizeSpeed * UnityEngine.Time.deltaTime;
				if (transform.localScale.magnitude <= (UnityEngine.Vector3.one * MinSize).magnitude) {
					transform.localScale = UnityEngine.Vector3.one * MinSize;
					loopin = false;
					yield break;
				}
			}
			yield return null;
		}
	}
	public virtual void Main() {
	}
}
