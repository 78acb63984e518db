// The handles of the solar map course curve: how far the start and end handles reach out.
using System;
using UnityEngine;

[Serializable]
public class HandleBezier : MonoBehaviour
{
	public float point1Mult = 1f;
	public float point2Mult = 1f;
}
