/*
 * Measures frame rate and sheds load when it is low. Update averages the per-frame rate over
 * updateInterval into FPSnumber and shows it on a GUIText if one exists. A coroutine checks every
 * 0.1 s and sends RemoveAsteroids to each asteroid field while FPSnumber is below desiredFPS.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public
class FramesPerSecond : MonoBehaviour {
	public float updateInterval = 0.5f;
	private float accum= 0;
	private int frames= 0;
	private float timeleft;
	public float FPSnumber;
	public Transform[] AsteroidFields;
	public int count;
	public float desiredFPS = 25f;
	public virtual void Start()
	{
		if ( !this.guiText ) {
			print( "FramesPerSecond needs a GUIText component to display" );
		}
		timeleft = updateInterval;
		StartCoroutine( CheckIfBelowDesiredFPS() );
	}

	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its instantaneous rate; a 0.02 s frame at timeScale 1 adds 50, and the
		// sum is averaged over the frame count.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		if ( timeleft <= 0.0 ) {
			FPSnumber = ( accum / frames );
			if ( this.guiText ) {
				this.guiText.text = string.Empty + FPSnumber.ToString( "f2" );
			}
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
	
	public virtual IEnumerator CheckIfBelowDesiredFPS()
	{
		for (;;)
		{
			// FPSnumber stays 0 until the first interval ends, so nothing is removed before a real
			// reading exists.
			if (FPSnumber > 0f && FPSnumber < desiredFPS) {
				foreach (Transform field in AsteroidFields) {
					field.SendMessage("RemoveAsteroids");
				}
				// Counts how many times asteroid fields were told to shed asteroids.
				count++;
			}
			
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual void Main()
	{
	}
}
