/*
 * Awake hides all direct children. When DetonateAll runs as a coroutine, it reshows them and
 * converts ExplDelay into absolute times. It then sends "Explode" to the first child of each due
 * expTrans entry until this object is destroyed.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ExplosionScriptManager : MonoBehaviour
{
    public Transform[] expTrans;
    public float[] ExplDelay;
    public float highest;

    public virtual void Awake()
    {
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);

        while (enumerator.MoveNext())
        {
            object objCurrent = enumerator.Current;
            if (!(objCurrent is Transform))
                objCurrent = RuntimeServices.Coerce(objCurrent, typeof(Transform));
            Transform trans = (Transform)objCurrent;
            trans.gameObject.SetActive(false);
            UnityRuntimeServices.Update(enumerator, trans);
        }
    }

    public virtual void Start()
    {
        FindhighestTime();
    }

    public virtual IEnumerator DetonateAll()
    {
        print("Detonating");
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);

        while (enumerator.MoveNext())
        {
            object objCurrent = enumerator.Current;
            if (!(objCurrent is Transform))
                objCurrent = RuntimeServices.Coerce(objCurrent, typeof(Transform));
            Transform trans = (Transform)objCurrent;
            trans.gameObject.SetActive(true);
            UnityRuntimeServices.Update(enumerator, trans);
        }

        // This runs before the offsets below are added, so highest stays a relative delay, which
        // is what Destroy expects.
        FindhighestTime();

        // ExplDelay needs at least as many entries as expTrans. For example, a delay of 2 at
        // Time.time 10 becomes 12.
        for (int i = 0; i < expTrans.Length; i++)
            ExplDelay[i] = ExplDelay[i] + Time.time;

        // With highest 3, the object goes 8 seconds later, which also ends the loop below.
        Destroy(gameObject, highest + 5);

        while (true)
        {
            for (int i = 0; i < expTrans.Length; i++)
                if (!(Time.time <= ExplDelay[i]) && expTrans[i].childCount > 0)
                {
                    Transform t = expTrans[i].GetChild(0);
                    // Detaching lowers childCount, so the next child becomes due on a later frame.
                    t.parent = null;
                    t.SendMessage("Explode");
                }

            yield return null;
        }
    }

    public virtual void FindhighestTime()
    {
        // need to check time of last explosion
        for (int i = 0; i < ExplDelay.Length; i++)
            if (!(ExplDelay[i] <= highest))
                highest = ExplDelay[i];
    }

    public virtual void Main()
    {
    }
}
