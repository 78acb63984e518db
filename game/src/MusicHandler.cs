/*
 * Loads the "Drama" and "Relaxed" music clips at Start and runs a loop that keeps ambience playing
 * by starting a random clip whenever the source is silent. PlayRandomCombatMusic works the same
 * way for the combat set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MusicHandler : MonoBehaviour
{
    public object[] CombatMusic;
    public object[] AmbienceMusic;

    public virtual void Start () {
        CombatMusic = Resources.LoadAll("Sounds/Music/Drama", typeof(AudioClip));
        AmbienceMusic = Resources.LoadAll("Sounds/Music/Relaxed", typeof(AudioClip));
        // Only the ambience loop is started here.
        StartCoroutine(PlayRandomAmbienceMusic());
    }

    public virtual IEnumerator PlayRandomAmbienceMusic(){
        while(true)
        {
            // Polls every 2 seconds, so there can be up to about 2 seconds of silence between
            // tracks. With an empty set, the index is out of range.
            if(!audio.isPlaying)
            {
                StartCoroutine(PlayAudio((AudioClip)AmbienceMusic[Random.Range(0, AmbienceMusic.Length)]));
            }
            yield return new WaitForSeconds(2);
        }
    }
    /// <summary>
    /// Same as the ambience loop but checks every second. If both loops run, whichever sees silence
    /// first picks the next clip.
    /// </summary>
    public virtual IEnumerator PlayRandomCombatMusic(){
        while(true)
        {
            if(!audio.isPlaying)
            {
                StartCoroutine(PlayAudio((AudioClip)CombatMusic[Random.Range(0, CombatMusic.Length)]));
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Volume is not set from preferences here. When the clip ends, this coroutine ends and the
    /// running loop picks the next clip.
    /// </summary>
    public virtual IEnumerator PlayAudio(AudioClip clip1){
        audio.clip = clip1;
        audio.Play();
        while(true)
        {
            if(!audio.isPlaying)
                yield break;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
