/*
 * Plays background music from two pools of AudioSources, ambient and combat, which it reads half a
 * second after Start from MusicList components on child objects. A coroutine polls the combat
 * state once a second and calls the switch methods. A switch starts a random track from the other
 * pool at zero volume and cross-fades it in against the current track through FadeInAndOutMusic.
 * Update replaces a finished track with a random one from the same pool and acts on the ToCombat
 * and ToAmbient flags. CurrentMusic, MusicCurrentlyPlaying, fadeId and fading are shared between
 * these paths, so that only the newest fade finishes and stray tracks are stopped.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MusicController : MonoBehaviour
{
    public string CurrentSongName = string.Empty;
    public AudioSource CurrentMusic;
    public AudioSource SwitchTMusic;
    public AudioSource LastMusic;
    public bool CurrentIsPlaying;
    public bool SwitchIsPlaying;
    public bool LastMusicIsPlaying;
    public AudioSource[] Ambient;
    public AudioSource[] Combat;
    /// <summary>
    /// Target volume for every track. A fade-in ends when the incoming track reaches it, and
    /// SetMusicVolume stores it rounded to two decimals.
    /// </summary>
    public float MusicVolume = 0.4f;
    /// <summary>
    /// Working volumes of the incoming (1) and outgoing (2) tracks during a fade, kept as fields so
    /// they can be inspected.
    /// </summary>
    public float Audio1Volume;
    public float Audio2Volume;
    /// <summary>
    /// Set at the start of a switch, before the fade ends, so the switch methods' early return
    /// stops the once-a-second poll from starting the same switch again.
    /// </summary>
    public MusicSty MusicCurrentlyPlaying;
    /// <summary>
    /// Index into the current pool; NextSong advances it and wraps it to 0.
    /// </summary>
    public int MusicNumber;
    [NonSerialized]
    public static float FadeTime = 0.1f;
    protected TimeControl TimeC;
    /// <summary>
    /// Starts true, so Update does nothing until OnApplicationFocus reports focus.
    /// </summary>
    public bool noFocus = true;
    public bool ToCombat;
    public bool ToAmbient;
    /// <summary>
    /// Incremented by each new fade; a running fade quits once this no longer equals the id it
    /// captured.
    /// </summary>
    private int fadeId;
    private bool fading;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        // Find returns null when the named child is absent, and GetComponent on it then throws.
        Ambient = ((MusicList)transform.Find("AmbientMusic").GetComponent(typeof(MusicList))).AudioS;
        Combat = ((MusicList)transform.Find("CombatMusic").GetComponent(typeof(MusicList))).AudioS;
        // In the two menu levels no track starts and the combat poll is never launched.
        if (!(UnityRuntimeServices.Equals(Application.loadedLevelName, "StartMenu")
                || UnityRuntimeServices.Equals(Application.loadedLevelName, "FirstStartMenu")))
        {
            // Integer Random.Range excludes its upper bound, so the index stays within
            // 0..Length-1.
            CurrentMusic = Ambient[UnityEngine.Random.Range(0, Ambient.Length)];
            CurrentMusic.Play();
            CurrentMusic.volume = MusicVolume;
            CurrentSongName = CurrentMusic.clip.name;
            StartCoroutine_Auto(CheckIfCombatIsInProgress());
        }
    }

    public virtual void OnApplicationFocus(bool focusStatus)
    {
        MonoBehaviour.print(transform.name + " lost focus " + focusStatus);
        noFocus = !focusStatus;
    }

    public virtual IEnumerator CheckIfCombatIsInProgress()
    {
        while (true)
        {
            // Called every second; each switch method returns at once if its pool is already
            // selected.
            if (UnitManager.GetInstance().CombatInProgress())
                SwitchToCombatMusic();
            else
                SwitchToAmbientMusic();

            // Runs after the wait, so a fade that completed in that second has already set
            // CurrentMusic, and any strays are silenced here unless a fade is still running.
            yield return new WaitForSeconds(1f);
            // Runs after the wait, so a fade that completed in that second has already set
            // CurrentMusic, and any strays are silenced here unless a fade is still running.
            if (!fading)
                StopAllOtherMusic(CurrentMusic);
        }
    }

    public virtual void OnLevelWasLoaded(int lvl)
    {
        // Levels 0 and 1 keep whatever is playing; any other level asks for ambient, which does
        // nothing if ambient is already selected.
        if (lvl != 0 && lvl != 1)
            SwitchToAmbientMusic();
    }


    public virtual void SetMusicVolume(float vol)
    {
        // Example: 0.456 becomes 0.46. Zero or negative input gives 0.
        if (!(vol <= 0))
            MusicVolume = Mathf.Round(vol * 100) / 100;
        else
            MusicVolume = 0;
        // A Unity object tests false when unassigned or destroyed.
        if (CurrentMusic)
            CurrentMusic.volume = MusicVolume;
    }

    //calls when particular song ended
    public virtual void NextSong()
    {
        // Stops every track in both pools, then plays the next index of the current pool. Example:
        // with 3 combat tracks and MusicNumber 2, the index becomes 3 and wraps to 0.
        CurrentMusic.Stop();
        AudioSource[] audioSrcC;
        int iC = 0;
        for (iC = 0, audioSrcC = Combat; iC < audioSrcC.Length; iC++)
        {
            AudioSource a = audioSrcC[iC];
            a.Stop();
        }
        AudioSource[] audioSrcA;
        int iA = 0;
        for (iA = 0, audioSrcA = Ambient; iA < audioSrcA.Length; iA++)
        {
            AudioSource a = audioSrcA[iA];
            a.Stop();
        }
        MusicNumber++;
        if (MusicCurrentlyPlaying == MusicSty.Combat)
            if (MusicNumber > Combat.Length - 1)
            {
                MusicNumber = 0;
                LastMusic = CurrentMusic;
                CurrentMusic = Combat[0];
            }
            else
            {
                LastMusic = CurrentMusic;
                CurrentMusic = Combat[MusicNumber];
            }

        if (MusicCurrentlyPlaying == MusicSty.Ambient)
            if (MusicNumber > Ambient.Length - 1)
            {
                MusicNumber = 0;
                LastMusic = CurrentMusic;
                CurrentMusic = Ambient[0];
            }
            else
            {
                LastMusic = CurrentMusic;
                CurrentMusic = Ambient[MusicNumber];
            }

        CurrentMusic.Play();
        CurrentMusic.volume = MusicVolume;
        CurrentSongName = CurrentMusic.clip.name;
    }


    public virtual void Update()
    {
        // While unfocused, even a finished track is not replaced.
        if (noFocus)
            return;

        // Each flag triggers one switch and is cleared.
        if (ToCombat)
        {
            SwitchToCombatMusic();
            ToCombat = false;
        }

        if (ToAmbient)
        {
            SwitchToAmbientMusic();
            ToAmbient = false;
        }

        // A track that stopped on its own while time is not frozen is replaced by a random one
        // from the current pool, which may be the same track again.
        if (CurrentMusic && !CurrentMusic.isPlaying && (double)Time.timeScale != 0)
        {
            if (MusicCurrentlyPlaying == MusicSty.Combat)
                CurrentMusic = Combat[UnityEngine.Random.Range(0, Combat.Length)];
            if (MusicCurrentlyPlaying == MusicSty.Ambient)
                CurrentMusic = Ambient[UnityEngine.Random.Range(0, Ambient.Length)];

            CurrentMusic.Play();
            CurrentMusic.volume = MusicVolume;
            CurrentSongName = CurrentMusic.clip.name;
        }

        // Mirrors playing state into public fields for inspection.
        if (CurrentMusic)
            CurrentIsPlaying = CurrentMusic.isPlaying;
        if (SwitchTMusic)
            SwitchIsPlaying = SwitchTMusic.isPlaying;
        if (LastMusic)
            LastMusicIsPlaying = LastMusic.isPlaying;
    }

    //calls when switching to combat music
    public virtual void SwitchToCombatMusic()
    {
        if (MusicCurrentlyPlaying == MusicSty.Combat)
            return;

        MonoBehaviour.print("Switching to combat music");
        // The outgoing track; CurrentMusic keeps pointing to it until the fade completes.
        LastMusic = CurrentMusic;
        MusicNumber = UnityEngine.Random.Range(0, Combat.Length);
        SwitchTMusic = Combat[MusicNumber];
        SwitchTMusic.Play();
        // The new track starts silent and is raised by the fade.
        SwitchTMusic.volume = 0;
        MusicCurrentlyPlaying = MusicSty.Combat;
        MonoBehaviour.print(MusicCurrentlyPlaying);

        StartCoroutine_Auto(FadeInAndOutMusic(SwitchTMusic, CurrentMusic));
    }

    //calls when switching to ambient music
    public virtual void SwitchToAmbientMusic()
    {
        if (MusicCurrentlyPlaying == MusicSty.Ambient)
            return;

        MonoBehaviour.print("Switching to ambient music");
        LastMusic = CurrentMusic;
        MusicNumber = UnityEngine.Random.Range(0, Ambient.Length);
        SwitchTMusic = Ambient[MusicNumber];
        SwitchTMusic.Play();
        SwitchTMusic.volume = 0;
        MusicCurrentlyPlaying = MusicSty.Ambient;
        StartCoroutine_Auto(FadeInAndOutMusic(SwitchTMusic, CurrentMusic));
    }

    public virtual IEnumerator FadeInAndOutMusic(AudioSource Music1, AudioSource Music2)
    {
        // Captured so a later switch can supersede this fade.
        int id = ++fadeId;
        fading = true;
        Audio1Volume = 0;
        // The fade-out starts from the outgoing track's present volume.
        Audio2Volume = Music2.volume;
        while (true)
        {
            if (id != fadeId)
                yield break;
            // Both ramps move FadeTime × deltaTime per frame. An outgoing volume of 0.4 reaches 0
            // in about the same 4 seconds as the fade-in.
            if (!(Audio1Volume >= (double)MusicVolume))
            {
                Audio1Volume += MusicController.FadeTime * Time.deltaTime;
                Music1.volume = Audio1Volume;
            }
            if (!(Audio2Volume <= 0))
            {
                Audio2Volume -= MusicController.FadeTime * Time.deltaTime;
                Music2.volume = Audio2Volume;
            }
            // Completion depends only on the incoming track. If MusicVolume is 0, this happens on
            // the first frame.
            if (Audio1Volume >= MusicVolume)
            {
                // The only place where a switch makes the new track current.
                CurrentMusic = Music1;
                fading = false;
                StopAllOtherMusic(CurrentMusic);
                CurrentSongName = CurrentMusic.clip.name;
                Music2.Stop();
                Music2.volume = 0;
                MonoBehaviour.print("Stopping");
                yield break;
            }
            // One fade step per frame.
            yield return null;
        }
    }

    /// <summary>
    /// Stops every source in both pools except currentM, compared with Unity object equality.
    /// </summary>
    public virtual void StopAllOtherMusic(AudioSource currentM)
    {
        AudioSource[] audioSrcA;
        int iA = 0;
        for (iA = 0, audioSrcA = Ambient; iA < audioSrcA.Length; iA++)
        {
            AudioSource a = audioSrcA[iA];
            if (a != currentM)
                a.Stop();
        }
        AudioSource[] audioSrcC;
        int iC = 0;
        for (iC = 0, audioSrcC = Combat; iC < audioSrcC.Length; iC++)
        {
            AudioSource c = audioSrcC[iC];
            if (c != currentM)
                c.Stop();
        }
    }

    public virtual void Main()
    {
    }
}
