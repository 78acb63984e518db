/*
 * Draws the movie stretched over the whole screen on each GUI pass, with one button in the same
 * spot: Play while the movie is stopped, Stop while it plays.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayMovie : MonoBehaviour
{
	public MovieTexture movie;

	public virtual void OnGUI()
	{
		bool playing = true;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), movie, ScaleMode.StretchToFill, false, 0f);
		if (!movie.isPlaying && GUI.Button(new Rect(1000f, 25f, 40f, 40f), "Play"))
		{
			movie.Play();
		}
		if (movie.isPlaying == playing && GUI.Button(new Rect(1000f, 25f, 40f, 40f), "Stop"))
		{
			movie.Stop();
		}
	}

	public virtual void Main()
	{
	}
}
