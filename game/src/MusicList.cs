/*
 * Gathers the AudioSource of each direct child into AudioS in child order, leaving each one
 * stopped, with play-on-awake off and set to keep playing through a listener pause.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MusicList : MonoBehaviour
{
    public AudioSource[] AudioS;

    // Use this for initialization  
    public virtual void Awake()
    {
        AudioS = new AudioSource[transform.childCount];
        int i = 0;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
        while (enumerator.MoveNext())
        {
            Transform tras = (Transform)enumerator.Current;
            AudioSource sas = ((AudioSource)tras.GetComponent(typeof(AudioSource)));
            UnityRuntimeServices.Update(enumerator, tras);
            AudioS[i] = sas;
            sas.playOnAwake = false;
            sas.Stop();
            // Pausing the AudioListener does not silence these tracks.
            sas.ignoreListenerPause = true;
            i++;
        }
    }

    public virtual void Main()
    {
    }
}
