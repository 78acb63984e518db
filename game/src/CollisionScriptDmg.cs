/*
 * Plays a random hit sound picked by damage size at effect volume, and destroys its object once
 * the sound stops.
 */
using UnityEngine;

[System.Serializable]
public class CollisionScriptDmg : MonoBehaviour
{
    public AudioClip[] lightDmg;
    public AudioClip[] MediumDmg;
    public AudioClip[] HeavyDmg;

    /// <summary>
    /// The bands are under 20, 20 to 50 inclusive, and over 50: a damage of 50 picks medium and 51
    /// picks heavy.
    /// </summary>
    public virtual void SetAudioFromDamage(int damage)
    {
        if(damage < 20)
        {
            audio.clip = lightDmg[Random.Range(0,lightDmg.Length)];
        }
        if(damage >= 20 && damage <= 50)
        {
            audio.clip = MediumDmg[Random.Range(0,MediumDmg.Length)];
        }
        if(damage > 50)
        {
            audio.clip = HeavyDmg[Random.Range(0,HeavyDmg.Length)];
        }
        audio.volume = PlayerPrefs.GetFloat("EffectVolume");
        audio.Play();
    }
    
    // Update is called once per frame
    public virtual void Update () {
        // A source that has not been started counts as not playing, so SetAudioFromDamage has to
        // run before the first Update.
        if(!audio.isPlaying)
            Destroy(this.gameObject);
    }
}
