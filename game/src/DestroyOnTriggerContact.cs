/*
 * Destroys the whole game object of any collider that enters this object's trigger.
 */
using System;
using UnityEngine;
[Serializable]
public class DestroyOnTriggerContact : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		UnityEngine.Object.Destroy(other.gameObject);
	}

	public virtual void Main()
	{
	}

}
