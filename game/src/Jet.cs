using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one engine exhaust effect from its parent ship's thrust and speed setting; it removes
/// itself when the parent has no SpaceShip.
/// </summary>
[System.Serializable]
public class Jet : MonoBehaviour
{


    public Color JetColor = Color.gray;

    public float StartMinSize = 1.0f;
    public float StartMaxSize = 1.0f;
    public float StartLightIntensity = 1.0f;
    public float StartLightRange = 1.0f;

    public Light LightS ;
    public ParticleEmitter emitter ;
    public ParticleSystem emitter2 ;

    public float mod = 1.0f;

    public SpaceShip SpaceS ;
    public ShipStats ShipSt ;
    public bool emitting = false;

    public LensFlare JetFlare ;
    public SwitchCamera SwitchCam ;
    public float FlareSeenDistance = 500 ;
    public int FlareStrength = 5 ;

    public SpeedTypes currentSpeed ;

	// Use this for initialization



    public virtual void  Awake()
    {
        // Stop the audio playing
        if (audio) audio.Stop();
    }

    public virtual void Start()
    {
        // Get the SwitchCamera script from the GUI
        if (GameObject.Find("Gui")) SwitchCam = ((SwitchCamera)(GameObject.Find("Gui").GetComponent(typeof(SwitchCamera))));


        if (audio && GameObject.Find("GUIInGameMenu"))
        {
            audio.volume = ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).EffectVolume;
        }



        // Sets the trail's render queue to 2900, one step before the default transparent queue of
        // 3000, so it draws ahead of other transparent effects.
        if (((TrailRenderer)transform.GetComponent(typeof(TrailRenderer))))  ((TrailRenderer)transform.GetComponent(typeof(TrailRenderer))).renderer.materials[0].renderQueue = 2900;


        // Get the Light component in the object above

        LightS = ((Light)GetComponent(typeof(Light)));

        if (LightS)
        {
            LightS.range = 100;
            LightS.intensity = 1;
            // Both baselines are captured after forcing range 100 and intensity 1, so editor
            // values on the Light are ignored.
            StartLightIntensity = LightS.intensity;
            StartLightRange = LightS.range;
        }



        // Get the particle emitter in the object above
        emitter = ((ParticleEmitter)GetComponent(typeof(ParticleEmitter)));
        emitter2 = ((ParticleSystem)GetComponent(typeof(ParticleSystem)));


        // Get the LensFlare in the object above
        JetFlare = ((LensFlare)gameObject.GetComponent(typeof(LensFlare)));


        // Store some initial values
        if (emitter)
        {
            // Size baselines are read once; Emitt scales from these, so repeated calls never
            // compound the shrink.
            StartMinSize = emitter.minSize;
            StartMaxSize = emitter.maxSize;
        }


        //Make sure this JetFX is attached to a spaceship and the proper scripts are attached
        SpaceS = ((SpaceShip)(transform.parent.GetComponent(typeof(SpaceShip))));
        ShipSt = ((ShipStats)(transform.parent.GetComponent(typeof(ShipStats))));

        if (!SpaceS)
        {
            // Destroy takes effect at frame end, so the remaining lines of Start still run; Update
            // also guards on SpaceS.
            Destroy(this);
        }

        // Starts silent and dark until the ship reports thrust.
        StopEmitting();

        if (ShipSt) currentSpeed = ShipSt.SpeedMod;

        StartCoroutine(CheckQualityLevel());

        if (audio)
        {
            audio.priority = 128;
            audio.maxDistance = 200;
        }
    }

    /// <summary>
    /// Polls once a second for the life of the component, so quality changes mid-game alter the
    /// base light intensity used by the next Emitt.
    /// </summary>
    public virtual IEnumerator CheckQualityLevel()
    {
        while (true)
        {
            if (QualitySettings.GetQualityLevel() < 5) StartLightIntensity = 1.1f;
            else StartLightIntensity = 1.0f;

            yield return new WaitForSeconds(1.0f);
        }
    }

    public virtual void Update()
    {

        // Check to see if the refereces to SpaceShip is present, if not then stop
        if (!SpaceS) return;

        // Check to see if the ParticleRenderer is attached, if not  then stop
        if (!((ParticleRenderer)transform.GetComponent(typeof(ParticleRenderer)))) enabled = false ;

        // Otherwise, change the tint colour for the particle render
        else
        {
            ((ParticleRenderer)transform.GetComponent(typeof(ParticleRenderer))).renderer.material.SetColor("_TintColor", JetColor);

            //Check to see if the application is using thrust, and the two particle emitters are turned off
            if (SpaceS.GetThrust() == true && emitter.emit == false)
            {
                // The start branch needs emitter non-null; a jet with only a
                // ParticleSystem throws here.
                emitting = true;
                Emitt(ShipSt ? ShipSt.SpeedMod : currentSpeed);
            }

            //otherwise stop the TFX
            if (SpaceS.GetThrust() == false && emitting == true)
            {
                emitting = false;
                StopEmitting();
            }


            // Check the speed to ensure the TFX reflect the ships movement
            if ((emitting == true) && ShipSt && (currentSpeed != ShipSt.SpeedMod)) Emitt(ShipSt.SpeedMod);

            // Check to make sure the main camera is near the flare, if it is then make it visiable
            if (JetFlare)
            {
                // Layer 11 objects never show the flare.
                if ((SpaceS.GetThrust() == true) && (gameObject.layer != 11)) FlareSeen();
                else
                {
                    JetFlare.enabled = false;
                }
            }
        }

    }

    /// <summary>
    /// Without a SwitchCamera the flare is always on; otherwise only within FlareSeenDistance of
    /// the active camera.
    /// </summary>
    public virtual void FlareSeen()
    {
        if (!SwitchCam) JetFlare.enabled = true;
        else
        {
            Vector3 direction = gameObject.transform.position - SwitchCam.currentCam.transform.position;
            float distance = direction.magnitude;

            if (distance > FlareSeenDistance) { JetFlare.enabled = false; return; }

            JetFlare.enabled = true;
            // Brightness uses depth along the camera's forward axis, not straight distance: with
            // FlareStrength 5 and depth 50, brightness is 0.1. A point behind the camera gives a
            // negative depth.
            distance = Vector3.Dot(direction, SwitchCam.currentCam.transform.forward);
            JetFlare.brightness = FlareStrength / distance;
        }
    }

    public virtual void Emitt(SpeedTypes SpeedMod)
    {

        //Check to see if one of the emitters is applied to this object

        if (emitter || emitter2)
        {
            // currentSpeed is set to Creep here whatever SpeedMod is, so the speed check in Update
            // keeps calling Emitt while the ship is not at Creep.
            currentSpeed = SpeedTypes.Creep;
            // Scale factors: Creep 0.3, Cruise 0.7, Full 1.0. Any other value keeps the previous
            // mod.
            if (SpeedMod == SpeedTypes.Creep) mod = .3f;
            if (SpeedMod == SpeedTypes.Cruise) mod = .7f;
            if (SpeedMod == SpeedTypes.Full) mod = 1.0f;

            if (emitter2)
            {
                emitter2.Play();
                // The ParticleSystem is sized from StartMaxSize, which stays 1 unless a
                // ParticleEmitter supplied a baseline.
                emitter2.startSize = StartMaxSize * mod;
            }


            if (emitter)
            {
                // change the TFX particle size and emitingm mode
                emitter.minSize = StartMinSize * mod;
                emitter.maxSize = StartMaxSize * mod;
                emitter.emit = true;
            }
        }

        // change the JetTFX light's intensity and range
        if (LightS)
        {
            LightS.enabled = true;
            LightS.intensity = StartLightIntensity * mod;
            LightS.range = StartLightRange * mod;

        }

        // run the JetTFX sound
        if (audio)
        {
            // The isPlaying check avoids restarting the loop on every speed change.
            if (!audio.isPlaying) audio.Play(	) ;

        }
    }

    public virtual void StopEmitting()
    {

        //Check to see if one of the emitters is applied to this object
        if (emitter2) emitter2.Stop();

        if (emitter) emitter.emit = false;

        //Check to see if the light compenent is applied
        if (LightS)	LightS.enabled = false;


        //Check to see if the audio source compenent is applied
        if (audio)
        {
            if (audio.isPlaying) audio.Stop();

        }
    }
}
