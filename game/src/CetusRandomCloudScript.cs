/*
 * Runs three particle systems as intermittent clouds. StartParticles launches one coroutine per
 * system. Each coroutine waits a random sleep time, plays its system for a random emit time, stops
 * it and repeats. The three loops draw their times independently, so the clouds switch on and off
 * out of step. Start is empty, so nothing cycles until StartParticles is called.
 * StopAllParticleSystems ends every coroutine on this component and stops all three systems.
 */
using System;using System.Collections;using System.Collections.Generic;using Boo.Lang;using UnityEngine;using UnityScript.Lang;[Serializable]
public class CetusRandomCloudScript : MonoBehaviour
{
    public ParticleSystem ParSystem1;
    public ParticleSystem ParSystem2;
    public ParticleSystem ParSystem3;
    public float MinEmittTime;
    public float MaxEmittTime;
    public float MinSleepTime;
    public float MaxSleepTime;

    public CetusRandomCloudScript()
    {
        MinEmittTime = 10f;
        MaxEmittTime = 30f;
        MinSleepTime = 10f;
        MaxSleepTime = 30f;
    }

    public virtual void Start()
    {
    }

    public virtual void StartParticles()
    {
        StartCoroutine("ParticleToggler1");
        StartCoroutine("ParticleToggler2");
        StartCoroutine("ParticleToggler3");
    }

    public virtual void StopAllParticleSystems()
    {
        StopAllCoroutines();
        ParSystem1.Stop();
        ParSystem2.Stop();
        ParSystem3.Stop();
    }

    public virtual IEnumerator ParticleToggler1()
    {
        while (true)
        {
            // The float Random.Range includes both ends. With the defaults, each phase lasts 10–30
            // s, so one sleep-and-emit cycle lasts 20–60 s.
            yield return new WaitForSeconds(UnityEngine.Random.Range(MinSleepTime, MaxSleepTime));
            ParSystem1.Play();
            yield return new WaitForSeconds(UnityEngine.Random.Range(MinEmittTime, MaxEmittTime));
            ParSystem1.Stop();
        }
    }

    public virtual IEnumerator ParticleToggler2()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(MinSleepTime, MaxSleepTime));
            ParSystem2.Play();
            yield return new WaitForSeconds(UnityEngine.Random.Range(MinEmittTime, MaxEmittTime));
            ParSystem2.Stop();
        }
    }

    public virtual IEnumerator ParticleToggler3()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(MinSleepTime, MaxSleepTime));
            ParSystem3.Play();
            yield return new WaitForSeconds(UnityEngine.Random.Range(MinEmittTime, MaxEmittTime));
            ParSystem3.Stop();
        }
    }
}
