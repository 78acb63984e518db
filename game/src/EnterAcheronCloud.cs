/*
 * After a 3 s delay, sends TriggerVal 1212 to Dialog, but only if the CeresAIManager on
 * GameControl reports CeresFound. Otherwise nothing is sent, AreaEntered stays false and there is
 * no retry.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EnterAcheronCloud : MonoBehaviour
{
    public bool AreaEntered;

    public Transform Dialog;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(3f);
        if (!this.AreaEntered)
        {
            TriggerDialog();
        }
    }

    public virtual void TriggerDialog()
    {
        if (!((CeresAIManager)GameObject.Find("GameControl").transform.GetComponent(typeof(CeresAIManager))).CeresFound)
        {
            return;
        }
        Dialog.SendMessage("TriggerVal", 1212);
        this.AreaEntered = true;
    }

    public virtual void Main()
    {
    }
}
