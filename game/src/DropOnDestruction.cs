/*
 * Turns this object into a burst of debris. Awake collects and hides every direct child. The
 * DropItems coroutine later detaches the object, brings those children back and pushes them,
 * spawns a copy of each prefab in DropAblesPrefs, and destroys the object one second later. Awake
 * must run before DropItems, because ObjArray is filled only there.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DropOnDestruction : MonoBehaviour
{
    /// <summary>
    /// Size of the push given to each piece; the direction is normalized first, so this value alone
    /// sets the force.
    /// </summary>
    public float Force;

    /// <summary>
    /// Used as set only when SpecificDir is true; otherwise each spawned item with a rigidbody
    /// overwrites it, and it keeps the last value.
    /// </summary>
    public Vector3 direction;

    public bool SpecificDir;

    public GameObject[] DropAblesPrefs;

    public UnityScript.Lang.Array ObjArray;

    public DropOnDestruction()
    {
        Force = 1000f;
        ObjArray = new UnityScript.Lang.Array();
    }

    public virtual void Awake()
    {
        // Each child is stored before it is deactivated, so DropItems1 can find and reactivate it
        // later.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Transform))
            {
                current = RuntimeServices.Coerce(current, typeof(Transform));
            }
            Transform child = (Transform)current;
            ObjArray.Add(child);
            UnityRuntimeServices.Update(enumerator, child);
            child.gameObject.SetActive(false);
            UnityRuntimeServices.Update(enumerator, child);
        }
    }

    public virtual IEnumerator DropItems()
    {
        transform.parent = null;
        DropItems1();
        DropItems2();
        // The wait comes after every piece is unparented, so the final Destroy removes only this
        // object and none of the dropped pieces.
        yield return new WaitForSeconds(1f);
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void DropItems2()
    {
        GameObject dropped = null;
        GameObject[] dropAblesPrefs = DropAblesPrefs;
        int index = 0;
        int length = dropAblesPrefs.Length;
        while (index < length)
        {
            GameObject prefab = dropAblesPrefs[index];
            if ((bool)prefab)
            {
                dropped = (GameObject)UnityEngine.Object.Instantiate(prefab, transform.position, Quaternion.identity);
                // Copying the name drops the "(Clone)" suffix that Instantiate adds.
                dropped.name = prefab.name;
                if ((bool)dropped.rigidbody)
                {
                    if (!SpecificDir)
                    {
                        // The spawn position minus a random integer offset, each axis from -10 to
                        // 9 because integer Random.Range excludes its maximum; position (0,0,0)
                        // with offset (3,-2,5) gives (-3,2,-5).
                        direction = dropped.rigidbody.transform.position - new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10));
                    }
                    // Applying the force at a randomly offset point, not at the centre, also sets
                    // the piece spinning.
                    dropped.rigidbody.AddForceAtPosition(direction.normalized * Force, transform.position - new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10)));
                    dropped.SendMessage("Start");
                }
            }
            index++;
        }
    }

    public virtual void DropItems1()
    {
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ObjArray);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Transform))
            {
                current = RuntimeServices.Coerce(current, typeof(Transform));
            }
            Transform child = (Transform)current;
            child.gameObject.SetActive(true);
            UnityRuntimeServices.Update(enumerator, child);
            child.parent = null;
            UnityRuntimeServices.Update(enumerator, child);
            if ((bool)child.rigidbody)
            {
                Vector3 partDirection = child.rigidbody.transform.position - new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10));
                UnityRuntimeServices.Update(enumerator, child);
                // This push uses a direction just calculated for this part, leaving the shared
                // direction field untouched. A part without a rigidbody is only shown and detached.
                child.rigidbody.AddForceAtPosition(partDirection.normalized * Force, transform.position - new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10)));
                UnityRuntimeServices.Update(enumerator, child);
                child.SendMessage("Start");
                UnityRuntimeServices.Update(enumerator, child);
            }
        }
    }
}
