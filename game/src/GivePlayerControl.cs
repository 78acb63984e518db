/*
 * Hands a set of target units over to the player when TriggerVal receives the matching trigger
 * number.
 */
using System;
using UnityEngine;

[Serializable]
public class GivePlayerControl : MonoBehaviour
{
    public GameObject[] Targets;
    public string TagToChangeTo;
    public int TriggerNumber;

    public GivePlayerControl()
    {
        TagToChangeTo = "Player";
        TriggerNumber = 45;
    }

    /// <summary>
    /// Ignores every number except TriggerNumber (45 by default). Each target is removed from
    /// UnitManager's list, retagged ("Player" by default), deselected and asked to add itself to
    /// the unit manager. Its AudioForOrders child is then sent Start.
    /// </summary>
    public virtual void TriggerVal(int numb)
    {
        if (numb != TriggerNumber) return;
        int index = 0;
        GameObject[] array = Targets;
        for (int length = array.Length; index < length; index++)
        {
            ((UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager))).ClearUnitFromList(array[index]);
            array[index].SendMessage("SetTag", TagToChangeTo);
            array[index].SendMessage("NotSelected");
            array[index].SendMessage("AddToUnitManager", SendMessageOptions.DontRequireReceiver);
            array[index].transform.Find("AudioForOrders").SendMessage("Start");
        }
    }

    public virtual void Main()
    {
    }
}
