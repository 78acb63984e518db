/*
 * Forwards each OnGUI call to the CombatLayerChanger found on the same GameObject in Start,
 * through its GUIDATA method.
 */
using System;
using UnityEngine;

[Serializable]
public class CombatLayerGUI : MonoBehaviour
{
    public virtual void Start()
    {
        CLC = (CombatLayerChanger) GetComponent(typeof(CombatLayerChanger));
    }

    public virtual void OnGUI()
    {
        CLC.GUIDATA();
    }

    public virtual void Main()
    {
    }

    public CombatLayerChanger CLC;
}
