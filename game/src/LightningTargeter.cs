/*
 * Drives a lightning effect between the StartLightning and EndLightning transforms. Start launches
 * three endless coroutines that share target. RandomlyTargetObjects periodically picks a target
 * from the unit manager's LightningTargets. TargetRandomPositionOnTarget repositions the two ends
 * and plays or stops the end particle system. ApplyDamageToTarget hits the target once a second.
 * Update keeps EndLightning on the target. A leader instance broadcasts triggerNewEndLightningPos
 * to the components on its own game object, and the non-leader ones respond by choosing a new end
 * point around their start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public partial class LightningTargeter : MonoBehaviour
{
    public GameObject[] AudioPrefabs;
    /// <summary>
    /// Last thunder sound spawned; a new one is spawned only after this one has been destroyed.
    /// </summary>
    public GameObject AudioInUse;
    /// <summary>
    /// Only the leader moves the start point, plays the end particles and broadcasts new end
    /// positions.
    /// </summary>
    public bool LeaderScript = false;
    public Transform target = null;
    public Transform EndLightning = null;
    public Transform StartLightning = null;
    public Collider targetCollider = null;
    public int LightningMaxRange = 200;
    public int LightningMinRange = 100;
    public float LightningchangePosIntervalMin = 1f;
    public float LightningchangePosIntervalMax = 1f;
    public float RandomTargetIntervalMin = 1f;
    public float RandomTargetIntervalMax = 3f;
    public float TargetSeekRange = 500f;
    public Transform TargetSeekCenterTrans = null;
    public float ChanceToStrike = 0.5f;
    public UnityScript.Lang.Array Objects = new UnityScript.Lang.Array();
    public float chanceOfExtralightning = 0.2f;
    public int MinDamage = 1;
    public int MaxDamage = 5;
    public int EnergyBoostToShip = 3;
    public bool DoRandomTargeting = true;
    public bool IfNoTargetUseEndPos = false;
    public Transform EndPos = null;
    public bool RandomStartPos = true;
    public string TagToIgnore = "";
    public int RandAudio = 0;
    
    public virtual void Start()
    {
        // When no target is set in the Inspector, the flag is forced off, so with no target the
        // end point sits at EndPos if one exists.
        if(!(bool)target)
        {
            target = EndPos;
            IfNoTargetUseEndPos = false;
        }
        // Seek distances are measured from this transform when no center is given.
        if(!(bool)TargetSeekCenterTrans) TargetSeekCenterTrans = transform;
        // Every run begins with no target; only RandomlyTargetObjects assigns one.
        target = null;
        ((ParticleSystem)EndLightning.GetComponent(typeof(ParticleSystem))).Stop();
        StartCoroutine(TargetRandomPositionOnTarget());
        StartCoroutine(RandomlyTargetObjects());
        StartCoroutine(ApplyDamageToTarget());
        // When no thunder prefabs are assigned, five are loaded by path from Resources.
        if(AudioPrefabs.Length == 0)
        {
            AudioPrefabs = new GameObject[5];
            AudioPrefabs[0] = (GameObject)Resources.Load("Sounds/AudioPrefabs/AudioThunder 1", typeof(GameObject));
            AudioPrefabs[1] = (GameObject)Resources.Load("Sounds/AudioPrefabs/AudioThunder 2", typeof(GameObject));
            AudioPrefabs[2] = (GameObject)Resources.Load("Sounds/AudioPrefabs/AudioThunder 3", typeof(GameObject));
            AudioPrefabs[3] = (GameObject)Resources.Load("Sounds/AudioPrefabs/AudioThunder 4", typeof(GameObject));
            AudioPrefabs[4] = (GameObject)Resources.Load("Sounds/AudioPrefabs/AudioThunder 5", typeof(GameObject));
        }
    }
    
    /// <summary>
    /// Every RandomTargetIntervalMin to RandomTargetIntervalMax seconds, rebuilds the candidate
    /// list and, with probability ChanceToStrike, picks one candidate as the target; otherwise the
    /// target is left null.
    /// </summary>
    public virtual IEnumerator RandomlyTargetObjects()
    {
        while(true)
        {
            if(DoRandomTargeting)
            {
                float dist = default(float);
                // The list is rebuilt from scratch each pass, so destroyed or out-of-range units
                // drop out.
                Objects = new UnityScript.Lang.Array();
                IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().LightningTargets);
                while(enumerator.MoveNext())
                {
                    object item = enumerator.Current;
                    if(!(item is GameObject)) item = RuntimeServices.Coerce(item, typeof(GameObject));
                    GameObject child = (GameObject)item;
                    if((bool)child)
                    {
                        dist = (TargetSeekCenterTrans.position - child.transform.position).magnitude;
                        UnityRuntimeServices.Update(enumerator, child);
                        // Only units strictly closer than TargetSeekRange qualify, and units with
                        // TagToIgnore are skipped; with a range of 500, a unit at 499.9 is kept
                        // and one at 500 is dropped.
                        if(!(dist >= TargetSeekRange) && !(child.tag == TagToIgnore))
                        {
                            Objects.Add(child);
                            UnityRuntimeServices.Update(enumerator, child);
                        }
                    }
                    // Yields once per candidate, so a scan of N units takes N frames, and the old
                    // target stays active until the scan ends.
                    yield return null;
                }
                target = null;
                try
                {
                    if(Objects.length > 0)
                    {
                        // A roll below ChanceToStrike means a strike, so with 0.5 about half of
                        // the passes choose a target; the integer Range excludes its maximum, so
                        // the index is always valid.
                        if(!(UnityEngine.Random.Range(0, (float)1) >= ChanceToStrike)) target = (Objects[UnityEngine.Random.Range(0, Objects.length)] as GameObject).transform;
                    }
                    if((bool)target)
                    {
                        // A second check, measured from this transform rather than the seek
                        // center, drops any target farther than LightningMaxRange.
                        dist = (transform.position - target.position).magnitude;
                        if(!(dist <= LightningMaxRange)) target = null;
                    }
                }
                catch (Exception)
                {
                }
            }
            yield return new WaitForSeconds(UnityEngine.Random.Range(RandomTargetIntervalMin, RandomTargetIntervalMax));
        }
    }
    
    public virtual void Update()
    {
        // Follows a moving target every frame; without a target, the coroutine places EndLightning
        // instead.
        if((bool)target) EndLightning.position = target.position;
    }
    
    /// <summary>
    /// Every LightningchangePosIntervalMin to LightningchangePosIntervalMax seconds, repositions
    /// the lightning ends. With a target, the leader plays the end particles. Without one, the
    /// particles stop and the end goes to EndPos or to a random point near the start.
    /// </summary>
    public virtual IEnumerator TargetRandomPositionOnTarget()
    {
        while(true)
        {
            if(DoRandomTargeting)
            {
                if((bool)target)
                {
                    if(LeaderScript)
                    {
                        // Both range values are ints, so the integer overload is used: with 100
                        // and 200, the distance is a whole number from 100 to 199.
                        if(RandomStartPos) StartLightning.position = target.position + UnityEngine.Random.insideUnitSphere * UnityEngine.Random.Range(LightningMinRange, LightningMaxRange);
                        ((ParticleSystem)EndLightning.GetComponent(typeof(ParticleSystem))).Play();
                        // SendMessage reaches every component on this game object, so non-leader
                        // LightningTargeters there move their end point around the new start.
                        transform.SendMessage("triggerNewEndLightningPos", null, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    ((ParticleSystem)EndLightning.GetComponent(typeof(ParticleSystem))).Stop();
                    if(LeaderScript)
                    {
                        // Without a target, the start point wanders anywhere inside the seek
                        // sphere.
                        if(RandomStartPos) StartLightning.position = TargetSeekCenterTrans.position + UnityEngine.Random.insideUnitSphere * UnityEngine.Random.Range(0, TargetSeekRange);
                        transform.SendMessage("triggerNewEndLightningPos", null, SendMessageOptions.DontRequireReceiver);
                    }
                    if(IfNoTargetUseEndPos || !(bool)EndPos) EndLightning.position = StartLightning.position + UnityEngine.Random.insideUnitSphere * UnityEngine.Random.Range(LightningMinRange, LightningMaxRange); else EndLightning.position = EndPos.position;
                }
            }
            yield return new WaitForSeconds(UnityEngine.Random.Range(LightningchangePosIntervalMin, LightningchangePosIntervalMax));
        }
    }
    
    /// <summary>
    /// Once a second the current target takes lightning damage from MinDamage to MaxDamage and
    /// gains EnergyBoostToShip energy; a random thunder sound plays at the strike unless one is
    /// still playing.
    /// </summary>
    public virtual IEnumerator ApplyDamageToTarget()
    {
        while(true)
        {
            // The wait comes before the check, so no damage is dealt during the first second.
            yield return new WaitForSeconds(1f);
            if((bool)target)
            {
                // The integer Range excludes its maximum, hence MaxDamage + 1: with 1 and 5, the
                // damage is 1 to 5.
                target.SendMessage("ApplyLightningCloudDamage", UnityEngine.Random.Range(MinDamage, MaxDamage + 1), SendMessageOptions.DontRequireReceiver);
                target.SendMessage("ChangeCurrentEnergy", EnergyBoostToShip, SendMessageOptions.DontRequireReceiver);
                if(AudioPrefabs.Length > 0 && !(bool)AudioInUse)
                {
                    RandAudio = UnityEngine.Random.Range(0, AudioPrefabs.Length);
                    AudioInUse = (GameObject)Instantiate(AudioPrefabs[RandAudio], target.position, Quaternion.identity);
                }
            }
        }
    }
    
    public virtual void SetIfNoTargetUseEndPos(bool @bool)
    {
        IfNoTargetUseEndPos = @bool;
    }
    
    public virtual void triggerNewEndLightningPos()
    {
        // Only non-leaders act; the leader has already placed its own end point.
        if(!LeaderScript) EndLightning.position = StartLightning.position + UnityEngine.Random.insideUnitSphere * UnityEngine.Random.Range(LightningMinRange, LightningMaxRange);
    }
    
    /// <summary>
    /// Casts a ray from a random point 100 units out on a sphere around this object back toward its
    /// center, over 200 units and against this object's own collider only; when nothing is hit, the
    /// default RaycastHit is returned.
    /// </summary>
    public virtual RaycastHit GetPointOnMesh()
    {
        float rayLength = 100f;
        Vector3 dir = UnityEngine.Random.onUnitSphere;
        Ray ray = new Ray(transform.position + dir * rayLength, - dir);
        RaycastHit hit = default(RaycastHit);
        collider.Raycast(ray, out hit, rayLength * 2);
        return hit;
    }
    
    public virtual void OnDrawGizmosSelected()
    {
        // Shows the seek radius in the editor, centered where Start would center it.
        Gizmos.color = Color.white;
        if((bool)TargetSeekCenterTrans) Gizmos.DrawWireSphere(TargetSeekCenterTrans.position, TargetSeekRange); else Gizmos.DrawWireSphere(transform.position, TargetSeekRange);
    }
    
    public virtual void Main()
    {
    }
}
