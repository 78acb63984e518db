/*
 * Fades a Light's intensity and a LensFlare's brightness from start to end values over duration
 * seconds, using two coroutines that run side by side. DoGlareLoop runs that fade, waits ten
 * seconds, swaps the start and end values, and then fades back over two seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class IncreaseLightAndFlare : MonoBehaviour {
	public LensFlare LensF;
	public Light Ligh;
	public float StartIntensity;
	public float EndIntensity;
	public float StartBrightness;
	public float EndBrightness;
	public float duration = 5f;
	/// <summary>
	/// Progress fractions from 0 to 1 for the light fade and the flare fade.
	/// </summary>
	private float t;
	private float t2;
	private float t3;

	public virtual void DoGlare() {
		StartCoroutine(Lerp1());
		StartCoroutine(Lerp2());
	}

	public virtual IEnumerator DoGlareLoop() {
		StartCoroutine(Lerp1());
		StartCoroutine(Lerp2());
		print("dd");
		yield return new WaitForSeconds(10f);
		print("dd10");
		// Swapping start and end values makes the second pair of coroutines fade back to the
		// original levels.
		var tempIntensity = StartIntensity;
		StartIntensity = EndIntensity;
		EndIntensity = tempIntensity;
		var tempBrightness = StartBrightness;
		StartBrightness = EndBrightness;
		EndBrightness = tempBrightness;
		t = 0;
		t2 = 0;
		// This shorter duration stays in place for any later DoGlare call.
		duration = 2f;
		StartCoroutine(Lerp1());
		StartCoroutine(Lerp2());
	}

	public virtual IEnumerator Lerp1() {
		t = 0;
		while (true) {
			Ligh.intensity = Mathf.Lerp(StartIntensity, EndIntensity, t);
			if (t < 1f) {
				// With duration 5 at 60 frames per second, each frame adds about 0.0033. On the
				// frame where t reaches 1, Mathf.Lerp clamps to EndIntensity and the loop exits,
				// so the end value is set exactly.
				t += Time.deltaTime / duration;
			} else {
				yield break;
			}

			yield return null;
		}
	}

	public virtual IEnumerator Lerp2() {
		t2 = 0;
		while (true) {
			LensF.brightness = Mathf.Lerp(StartBrightness, EndBrightness, t2);
			if (t2 < 1f) {
				t2 += Time.deltaTime / duration;
			} else {
				yield break;
			}

			yield return null;
		}
	}
}
