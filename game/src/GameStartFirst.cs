/*
 * Contains only empty Start, Update and Main methods, so it adds no behaviour.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GameStartFirst : MonoBehaviour
{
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
