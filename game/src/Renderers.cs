/*
 * Hides the object's child renderers unless something marks it seen within each 1.5 second window.
 * The coroutine clears ShipSeen after every check, so EnableRenderes must be called again before
 * the next check to keep the renderers on. The SolarSystem level skips this loop.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class Renderers : UnityEngine.MonoBehaviour {
	public bool NotDisableRenderer;
	public bool ShipSeen;
	
	public Renderers() {
	}
	
	public virtual void Start() {
		if (UnityEngine.Application.loadedLevelName != "SolarSystem") {
			StartCoroutine(ShutOffRenderes());
		}
	}
	
	public virtual IEnumerator ShutOffRenderes() {
		while (true) {
			if (!ShipSeen) {
				DisableRenderes();
			}
			ShipSeen = false;
			yield return new UnityEngine.WaitForSeconds(1.5f);
		}
	}		
	
	public virtual void DisableRenderes() {
		UnityEngine.Component[] renderers;
		// With NotDisableRenderer set, this path turns renderers on instead, except those named
		// Selected and MoveRing. It marks the object seen until the coroutine clears the flag.
		if (!NotDisableRenderer) {
			renderers = GetComponentsInChildren(typeof(UnityEngine.Renderer));
			int i = 0;
			 UnityEngine.Component[] components = renderers;
			for (int len = components.Length; i < len; i++) {
				 ((UnityEngine.Renderer) components[i]) .enabled = false ;
			}
			ShipSeen = false;
		} else 
		{
			renderers = GetComponentsInChildren(typeof(UnityEngine.Renderer));
			int j = 0;
			 UnityEngine.Component[] components2 = renderers;
			for (int len2 = components2.Length; j < len2; j++) {
				if ((((UnityEngine.Renderer) components2[j]) .name != "Selected") && (((UnityEngine.Renderer) components2[j]) .name != "MoveRing")) {
					 ((UnityEngine.Renderer) components2[j]) .enabled = true ;
				}
			}
			ShipSeen = true;
		}
	}
	
	public virtual void EnableRenderes() {
		UnityEngine.Component[] renderers = GetComponentsInChildren(typeof(UnityEngine.Renderer));
		int i = 0;
		 UnityEngine.Component[] components = renderers;
		for (int len = components.Length; i < len; i++) {
			// Names are read from each renderer's own transform, so Selected, MoveRing and
			// WaypointLine keep whatever enabled state they already have.
			if ((((UnityEngine.Renderer) components[i]) .transform.name != "MoveRing") && (((UnityEngine.Renderer) components[i]) .transform.name != "Selected") && (((UnityEngine.Renderer) components[i]) .transform.name != "WaypointLine")) {
				 ((UnityEngine.Renderer) components[i]) .enabled = true ;
			}
		}
		ShipSeen = true;
	}
	public virtual void Main() {
	}
}
