/*
 * Forwards every OnGUI pass to the ShipAI on this GameObject, which draws its window.
 */
using System;
using UnityEngine;

[Serializable]
public class ShipAIGui : MonoBehaviour
{
	public ShipAI ShAI;
	
	public virtual void Start()
	{
		ShAI = (ShipAI)GetComponent(typeof(ShipAI));
	}
	
	public virtual void OnGUI()
	{
		ShAI.GUIDATA();
	}
	
	public virtual void Main()
	{
	}
}
