/*
 * Fetches the Loot component on this object once in Start, then calls its GUIDATA on each OnGUI
 * event.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class MineGui : MonoBehaviour
{
	public Loot Loo;
	public MineGui () {}
	public virtual void Start ()
	{
		Loo = (Loot) GetComponent(typeof(Loot));
	}
	public virtual void OnGUI ()
	{
		Loo.GUIDATA();
	}
	public virtual void Main() {}
}
