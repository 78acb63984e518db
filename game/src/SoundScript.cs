/*
 * Starts the assigned audio source once on wake, if one is set.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

#pragma warning disable 219, 414

[Serializable]
public class SoundScript : MonoBehaviour
{
	public AudioSource AudioS;

	public virtual void Awake()
	{
		if (this.AudioS)
		{
			this.AudioS.Play();
		}
	}
}
