/*
 * Animates a set of arm objects. Each frame it spins the object and, while CoolDown is false,
 * pulses the alpha of each arm's first two child renderers. The RandomScaleMethod coroutine
 * repeatedly eases the Y scale toward a random target through Change, then waits a random delay
 * before the next target.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScanEffectArms : MonoBehaviour
{
	public float randomDelay = 5;
		
	public float MinScale=1;
	public float MaxScale=30;
	
	public float currentScale = 1f;
	public float RandomScale=1;
	public float LastScale=1;
	public float RandomDelayMin = 3;
	public float RandomDelayMax= 10;
	public float tParam;
	
	public float speed = 0.3f;
	public float speedArms=0.5f;
	
	public float duration = 1f;  //to specify your set time interval
	public float minval;
	public float maxval;
	public float alpha;
	public float lerp;
	public bool CoolDown;
	
	public Vector3 RotateSpeed= Vector3.zero;
	public float range;
	public float TargetY;
	
	public virtual void  Start (){
		float fange=3.4906585f *  Mathf.Atan(MinScale);
		Vector3 scale = transform.localScale;
		scale.y=fange;
		transform.localScale = scale;
		currentScale = transform.localScale.y;
		randomDelay = Random.Range(RandomDelayMin,RandomDelayMax);
	}
	
	public virtual void  Update (){
		
		transform.Rotate(RotateSpeed *  Time.deltaTime);
		
		if (!CoolDown)
			lerpAlpha();
	}
	
	public virtual void  SetArmLength ( float val){
		range = val;
		foreach(Transform t in transform)
		{
			Vector3 scale = t.localScale;
			scale.x = val;
			// Each child arm's height is half its length, so val 4 gives a scale of 4 by 2.
			scale.y = val/2;
			t.localScale = scale;
		}
	}
		
	public virtual void  lerpAlpha (){
		
		// PingPong makes lerp run from 0 to 1 and back; with duration 1, a time of 1.5 gives lerp
		// 0.5.
		lerp = Mathf.PingPong (Time.time, duration) / duration;
        alpha = Mathf.Lerp (minval, maxval, lerp);
	
		// Alpha is written only while it lies in [0, 0.5); other values leave the last written
		// alpha in place. Each arm needs at least two children with renderers.
		if (alpha>=0 && alpha < 0.5f){
			foreach(Transform t in transform)
			{
				Color color0 = t.GetChild(0).renderer.material.color;
				color0.a =alpha;
				t.GetChild(0).renderer.material.color = color0;
				Color color1 = t.GetChild(1).renderer.material.color;
				color1.a =alpha;
				t.GetChild(1).renderer.material.color = color1;
			}
		}
	}
	
	public virtual IEnumerator  RandomScaleMethod (){
		while (true) {
		
			LastScale = transform.localScale.y  ;
			RandomScale = Random.Range (MinScale, MaxScale);
			// The target is an arctangent in degrees, so MinScale 1 gives 45 and MaxScale 30 gives
			// about 88.1, and growth flattens at large values.
			TargetY = Mathf.Rad2Deg *  Mathf.Atan(RandomScale);
			// The next delay is picked only after Change finishes.
			yield return StartCoroutine(Change());
			randomDelay = Random.Range (RandomDelayMin, RandomDelayMax);
			yield return new WaitForSeconds (randomDelay);		
		}
	}

	public virtual IEnumerator  Change (){
		tParam = 0;
		while (true) {

			if (tParam < 1) {
				tParam += Time.deltaTime * speed;
		
				currentScale = Mathf.Lerp(LastScale,TargetY,tParam);	
				transform.localScale = new Vector3(transform.localScale.x, currentScale, transform.localScale.z);
			}
			// Lerp clamps tParam, so once it passes 1 the scale equals TargetY exactly and this
			// check ends the loop; at speed 0.3 that takes about 3.3 seconds.
			if  (transform.localScale.y == TargetY)
				yield break; 

			yield return null;
		}
	}
}
