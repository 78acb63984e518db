/*
 * Pulls nearby rigidbodies toward this object and damages them. A coroutine scans all rigidbodies
 * in the scene every half second, sends pressure damage to those within DamageRange, and stores
 * those within Range in Rigids. FixedUpdate pushes each stored non-kinematic body toward the
 * centre. Any collider entering the trigger gets a very large damage message.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class GravityHole : MonoBehaviour
{
    public float DamageMod = 1;
    public int Range = 400;
    public int DamageRange = 400;
    public float Force = 400;
    /// <summary>
    /// Shared between the scan coroutine, which replaces it, and FixedUpdate, which reads it.
    /// </summary>
    public Array Rigids = new Array();
    public ParticleSystem Ps = null;
    public virtual void Start()
    {
        new WaitForSeconds(1);
        StartCoroutine(CheckForObjects());
    }
    public virtual IEnumerator CheckForObjects()
    {
        while (true)
        {
            Array allObjects = (Array)(Rigidbody[])FindObjectsOfType(typeof(Rigidbody));
            float dist = default(float);
            Array found = new Array();
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(allObjects);
            while (enumerator.MoveNext())
            {
                Rigidbody body = (Rigidbody)enumerator.Current;
                if (body)
                {
                    dist = (transform.position - body.transform.position).magnitude;
                    UnityRuntimeServices.Update(enumerator, body);
                    if (!(dist >= Range))
                    {
                        found.Add(body);
                        UnityRuntimeServices.Update(enumerator, body);
                        if (!(dist >= DamageRange))
                        {
                            // Damage grows as bodies get closer: with DamageRange 400, DamageMod 1
                            // and a distance of 100, the message carries 4.
                            body.SendMessage("ApplyPressureDamage", Mathf.RoundToInt(DamageRange / dist * DamageMod), SendMessageOptions.DontRequireReceiver);
                            UnityRuntimeServices.Update(enumerator, body);
                            Debug.DrawLine(transform.position, body.transform.position, Color.red, 1);
                            UnityRuntimeServices.Update(enumerator, body);
                        }
                    }
                }
                // Waits one frame per body, so a scan of N bodies spans N frames. Rigids keeps the
                // previous list until the scan finishes.
                yield return null;
            }
            Rigids = found;
            yield return new WaitForSeconds((float)0.5F);
        }
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        // SendMessageUpwards also reaches the collider's parent objects.
        other.SendMessageUpwards("ApplyPressureDamage", 900000, SendMessageOptions.DontRequireReceiver);
    }
    public virtual void FixedUpdate()
    {
        float distance = default(float);
        Vector3 direction = default(Vector3);
        Rigidbody body;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Rigids);
        while (enumerator.MoveNext())
        {
            body = (Rigidbody)enumerator.Current;
            if (body)
            {
                if (!body.isKinematic)
                {
                    direction = transform.position - body.transform.position;
                    UnityRuntimeServices.Update(enumerator, body);
                    distance = direction.magnitude;
                    // direction/distance is a unit vector, so the pull is Force*100/distance. With
                    // Force 400 and a distance of 200 that is 200, and it falls off with distance.
                    body.AddForce(direction / distance * Force / distance * 100);
                    UnityRuntimeServices.Update(enumerator, body);
                }
            }
        }
    }
    public virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(transform.position, Range);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, DamageRange);
    }
}
