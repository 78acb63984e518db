/*
 * Exposes a single scene-wide instance through the static use field. Its coroutines move or rotate
 * a transform from a start value to an end value over several frames.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class MoveObject : MonoBehaviour
{
	[NonSerialized]
	public static MoveObject use;
	public MoveObject () {}
	public virtual void Awake ()
	{
		if (use) Debug.LogWarning("Only one instance of the MoveObject script in a scene is allowed");
		else use = this;
	}
	public virtual IEnumerator Translation ( Transform thisTransform,Vector3 startPos,Vector3 endPos,float value,MoveType moveType )
	{
		// For MoveType.Time, value is the duration in seconds; for any other type it is a speed.
		// For example, a distance of 10 with value 5 gives a rate of 0.5, so the move takes two
		// seconds.
		float rate = moveType != MoveType.Time ? 1f / Vector3.Distance(startPos,endPos) * value : 1f / value;
		float t = 0;
		while (t < 1f) {
			t += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos,endPos,t);
			yield return null;
		}
	}
	public virtual IEnumerator Rotation ( Transform thisTransform,Quaternion startRotation,Quaternion endRotation,float time )
	{
		float rate = 1f / time;
		float t = 0;
		while (t < 1f) {
			t += Time.deltaTime * rate;
			thisTransform.rotation = Quaternion.Slerp(startRotation,endRotation,t);
			yield return null;
		}
	}
	public virtual void Main() {}
}
