/*
 * A component whose lifecycle methods are all empty and do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class ExtractPerkData : MonoBehaviour
{
	public ExtractPerkData()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
