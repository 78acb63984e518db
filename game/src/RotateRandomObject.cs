/*
 * Gives a rigidbody object a random starting orientation, then spins it slowly and evenly about
 * all three axes at a rate chosen per instance.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

#pragma warning disable 219, 414

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class RotateRandomObject : MonoBehaviour
{
	private object Rand;

	public virtual void Awake()
	{
		this.transform.Rotate(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));
		// Boxed float in [0, 2); FixedUpdate multiplies it by Time.deltaTime, so every axis turns
		// by the same small angle each physics step.
		this.Rand = UnityEngine.Random.Range(0f, 2f);
	}

	public virtual void FixedUpdate()
	{
		UnityRuntimeServices.Invoke(this.transform, "Rotate", new object[]
	{
		RuntimeServices.InvokeBinaryOperator("op_Multiply", Time.deltaTime, this.Rand),
		RuntimeServices.InvokeBinaryOperator("op_Multiply", Time.deltaTime, this.Rand),
		RuntimeServices.InvokeBinaryOperator("op_Multiply", Time.deltaTime, this.Rand)
	}, typeof(UnityEngine.MonoBehaviour));
	}
}
