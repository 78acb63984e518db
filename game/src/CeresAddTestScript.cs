/*
 * Three seconds after start, if targ is set, replaces targ's Ship AI child with CeresAI, resetting
 * its local pose and renaming it Ship AI. Two seconds later it sends JunoAI to GameControl through
 * AddToCeres.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CeresAddTestScript : MonoBehaviour
{
    public Transform targ;

    public Transform CeresAI;

    public Transform JunoAI;

    public int testnumber;

    public CeresAddTestScript()
    {
        testnumber = 3;
    }

    public virtual void Start()
    {
        StartCoroutine_Auto(AddTestCeres());
    }

    public virtual System.Collections.IEnumerator AddTestCeres()
    {
        if (!targ)
        {
            yield break;
        }
        yield return new WaitForSeconds(3f);
        print("Installing AI To Player Ship");
        // targ must already have a child at Ship AI, because Find's result is dereferenced without
        // a check.
        Destroy(targ.Find("Ship AI").gameObject);
        CeresAI.parent = targ;
        CeresAI.localRotation = Quaternion.identity;
        CeresAI.localPosition = Vector3.zero;
        CeresAI.name = "Ship AI";
        yield return new WaitForSeconds(2f);
        AddJuno();
    }

    public virtual void AddJuno()
    {
        print("Adding Juno");
        GameObject.Find("GameControl").SendMessage("AddToCeres", JunoAI);
    }

    public virtual void Main()
    {
    }
}
