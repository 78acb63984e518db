/*
 * Plays the assigned AudioSource once at the saved effect volume, then destroys its own GameObject
 * when the source is missing or has finished playing.
 */
using UnityEngine;

[System.Serializable]
public class AudioOnePlay : MonoBehaviour
{
    public AudioSource AudioS;
    // Use this for initialization
    public virtual void Start () {
        if(!AudioS)
        {
            Debug.LogWarning("No Audio for AudioS");
            Destroy(this.gameObject);
        }
        if(AudioS)
        {
            // PlayerPrefs.GetFloat returns 0 when "EffectVolume" was never saved, so the clip
            // plays silently in that case.
            AudioS.volume = PlayerPrefs.GetFloat("EffectVolume");
            AudioS.Play();
        }
        
    }
    
    // Update is called once per frame
    public virtual void Update () {
        if(!AudioS)
        {
            Debug.LogWarning("No Audio for AudioS");
            Destroy(this.gameObject);
        }
        // Checked every frame, so the object lasts exactly as long as the clip is playing.
        if(AudioS && !AudioS.isPlaying)
            Destroy(this.gameObject);
    }
}
