// Put on a particle system detached from a destroyed ship: removes its game object once the system has played out.
using System;
using UnityEngine;

[Serializable]
public class ParticleSystemDestroy : MonoBehaviour
{
	public ParticleSystem particleS;

	public virtual void Update()
	{
		if (particleS && !particleS.IsAlive())
			Destroy(gameObject);
	}
}
