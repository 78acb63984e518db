/*
 * Marks every combat and ambient AudioSource to keep playing while the AudioListener is paused,
 * and records an ambient source as the current music.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicScript : MonoBehaviour
{
	public AudioSource[] CombatMusic;

	public AudioSource[] AmbientMusic;

	public AudioSource CurrentMusicPlaying;

	public virtual void Start()
	{
		foreach (AudioSource combatSource in CombatMusic)
		{
			combatSource.ignoreListenerPause = true;
		}
		AudioSource[] ambientMusic = AmbientMusic;
		foreach (AudioSource ambientSource in ambientMusic)
		{
			ambientSource.ignoreListenerPause = true;
			// After the loop this holds the last entry of AmbientMusic; with an empty array it
			// keeps its previous value.
			CurrentMusicPlaying = ambientSource;
		}
	}

	public virtual void SwitchToCombatMusic()
	{
	}

	public virtual void SwitchToAmbientMusic()
	{
	}

	public virtual void FadeCombatIn()
	{
	}

	public virtual void FadeAmbientIn()
	{
	}

	public virtual void Main()
	{
	}
}
