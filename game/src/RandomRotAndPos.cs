/*
 * On Start, optionally shifts the object by a random point within a sphere of radius MaxRangePos
 * and replaces its yaw with a random angle in ±MaxRot degrees, then removes this component so this
 * happens once.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class RandomRotAndPos : UnityEngine.MonoBehaviour {
	public bool RandomPos;
	public bool RandomRot;
	public float MaxRangePos;
	public float MaxRot;
	
	public RandomRotAndPos() {
		MaxRangePos = 50.0f;
		MaxRot = 45.0f;
	}
	
	public virtual void Start() {
		if (RandomPos) {
			RandomPosition();
		}
		if (RandomRot) {
			RandomRotation();
		}
		 // Only this component is destroyed; the GameObject keeps its randomized pose.
		 UnityEngine.Object.Destroy(this) ;
	}
	
	public virtual void RandomPosition() {
		 transform.position = transform.position + UnityEngine.Random.insideUnitSphere * MaxRangePos ;
	}
	
	public virtual void RandomRotation() {
		float y = UnityEngine.Random.Range(-MaxRot, MaxRot);
		 UnityEngine.Vector3 vector = transform.eulerAngles;  vector.y = y ;
		 transform.eulerAngles = vector ; ;
	}
	
	public virtual void OnDrawGizmosSelected() {
		 UnityEngine.Gizmos.color = UnityEngine.Color.magenta ;
		 UnityEngine.Gizmos.DrawWireSphere(transform.position, MaxRangePos) ;
	}
	public virtual void Main() {
	}
}
