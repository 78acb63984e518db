/*
 * Gives an object a random starting orientation, with optional random scale and tint, then spins
 * it at a random speed. Start picks the speed in RotaterHandler and schedules CheckIfObserved each
 * second to set viewed, which Update reads before rotating any renderer that a camera can see.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class RandomRotate : UnityEngine.MonoBehaviour {
	public float Rand;
	public float SpeedMax;
	public float SpeedMin;
	public UnityEngine.Renderer renderer1;
	public UnityEngine.Renderer renderer2;
	public UnityEngine.Renderer renderer3;
	public bool RandomRotateAtStart;
	public bool DestroyIfunder2;
	public UnityEngine.Color AstColor;
	public UnityEngine.Camera CCam;
	public bool viewed;
	public bool DoColor;
	protected UnityEngine.Transform MyTransform;
	protected UnityEngine.GameObject GUIGo;
	public float MinScale;
	public float MaxScale;
	public bool RandomsScaleBool;
	
	public RandomRotate() {
		SpeedMax = 10.0f;
		SpeedMin = 2.0f;
		RandomRotateAtStart = true;
		MinScale = 1.0f;
		MaxScale = 1.0f;
	}
	
	public virtual void Start() {
		// DirectionOfTravel is moved out to this object's parent, so the spin below no longer
		// carries it.
		if ((bool)(SpaceObjMove) transform.GetComponent(typeof(SpaceObjMove))) {
			((SpaceObjMove) transform.GetComponent(typeof(SpaceObjMove))).DirectionOfTravel.parent = transform.parent;
		}
		if (RandomsScaleBool) {
			RandomScale();
		}
		RotaterHandler();
		MyTransform = transform;
		if (DoColor) {
			 if ((bool) renderer1) renderer1.material.color = AstColor ;
			 if ((bool) renderer2) renderer2.material.color = AstColor ;
			 if ((bool) renderer3) renderer3.material.color = AstColor ;
		}
		 // Without a Gui object, CheckIfObserved never changes viewed, so it stays true and
		 // spinning depends only on visibility.
		 if ((bool) UnityEngine.GameObject.Find("Gui")) GUIGo = UnityEngine.GameObject.Find("Gui") ; else viewed = true ;
		 InvokeRepeating("CheckIfObserved", 1.0f, 1.0f) ;
	}
	
	public virtual void RandomScale() {
		float scaleFactor = UnityEngine.Random.Range(MinScale, MaxScale);
		transform.localScale = transform.localScale * scaleFactor;
	}
	
	public virtual void RotaterHandler() {
		if (RandomRotateAtStart) {
		    transform.Rotate(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));
			
		}
		Rand = UnityEngine.Random.Range(SpeedMin, SpeedMax);
		// Float Random.Range includes SpeedMin, so with the default 2 to 10 range Rand is never
		// below 2. This branch only applies when SpeedMin is set lower, and the deferred destroy
		// lets the rest of Start run first.
		if (	DestroyIfunder2 && (			Rand < 2)) {
			gameObject.isStatic = true;
			 UnityEngine.Object.Destroy(this) ;
		}	
		if (!renderer1) renderer1 = (UnityEngine.MeshRenderer) GetComponentInChildren(typeof(UnityEngine.MeshRenderer));
	}
	
	public virtual void CheckIfObserved() {
		if ((bool) GUIGo && (bool)(SwitchCamera) GUIGo.GetComponent(typeof(SwitchCamera)) ) {
			CCam = ((SwitchCamera) GUIGo.GetComponent(typeof(SwitchCamera))).currentCam;
			// Viewport z is the distance in world units in front of the current camera, so
			// anything behind it or within 0.5 counts as unseen.
			if (CCam.WorldToViewportPoint(transform.position).z > 0.5f) {
				viewed = true;
			} else 
			{
				viewed = false;
			}
		}
	}
	
	public virtual void Update() {
		try {
			if (!viewed) {
				return;
			}
			// Each visible renderer adds one rotation step. For example, Rand 5 at 60 fps turns
			// about 0.083 degrees per axis per visible renderer.
			if ((bool) renderer1 && renderer1.isVisible) {
			    MyTransform.Rotate(UnityEngine.Time.deltaTime * Rand, UnityEngine.Time.deltaTime * Rand, UnityEngine.Time.deltaTime * Rand);
			}
			if ((bool) renderer2 && renderer2.isVisible) {
				 MyTransform.Rotate(UnityEngine.Time.deltaTime*Rand, UnityEngine.Time.deltaTime*Rand, UnityEngine.Time.deltaTime*Rand) ;
			}
			if ((bool) renderer3 && renderer3.isVisible) {
				 MyTransform.Rotate(UnityEngine.Time.deltaTime*Rand, UnityEngine.Time.deltaTime*Rand, UnityEngine.Time.deltaTime*Rand) ;
			}
		}catch ( System.Exception   e ) {
		     UnityEngine.Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition(transform.name, "  "), e));
		}
	}
	public virtual void Main() {
	}
}
