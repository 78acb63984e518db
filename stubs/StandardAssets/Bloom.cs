// A working replacement of the engine's standard-assets image effect Bloom: keeps the glow intensity the game sets on the combat camera; draws nothing.
using UnityEngine;

public class Bloom : MonoBehaviour
{
	public float bloomIntensity = 0.5f;
}
