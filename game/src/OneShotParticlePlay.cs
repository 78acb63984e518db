/*
 * Plays the attached AudioSource at the saved effect volume without restarting a clip that is
 * already playing, and stops it when asked.
 */
using UnityEngine;

[System.Serializable]
public class OneShotParticlePlay : MonoBehaviour
{
    public virtual void PlayAudio()
    {
        if(audio)
        {
            audio.volume = PlayerPrefs.GetFloat("EffectVolume");
            if(!audio.isPlaying)
                audio.Play();
        }
    }     
    public virtual void StopAudio()
    {
        if(audio)
            audio.Stop();
    }
}
