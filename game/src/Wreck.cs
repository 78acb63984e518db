/*
 * Removes a wreck object and leaves an instance of Bigexplosion at its position and rotation. This
 * happens at Start, after TimeToDestroy seconds when DestroyWreck is set, or on a hard enough
 * collision.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Wreck : MonoBehaviour
{
    public bool DestroyWreck;

    public float TimeToDestroy = 10;

    public GameObject Bigexplosion;

    public virtual void Start()
    {
        if (DestroyWreck)
            StartCoroutine(DestroyafterSec());
        else
            DestroyWreckNow();
    }

    public virtual IEnumerator DestroyafterSec()
    {
        yield return new WaitForSeconds(TimeToDestroy);
        DestroyWreckNow();
    }

    public virtual void DestroyWreckNow()
    {
        var instExplo = (GameObject) Instantiate(Bigexplosion, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // The other body's speed is divided by 100 and multiplied by its mass. Speed 50 with mass
        // 10 gives 5, which destroys a wreck of mass 4.
        if ((collision.rigidbody.velocity.magnitude/100*collision.rigidbody.mass) > rigidbody.mass)
            DestroyWreckNow();
    }

    public virtual void Main()
    {
    }
}
