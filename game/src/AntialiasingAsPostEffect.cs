// The antialiasing image effect on the combat camera: the mode and settings the options menu sets (the stand-in draws no image).
using System;
using UnityEngine;

[Serializable]
public class AntialiasingAsPostEffect : MonoBehaviour
{
	public AAMode mode = AAMode.FXAA3Console;
	public bool showGeneratedNormals;
	public float offsetScale = 0.2f;
	public float blurRadius = 18f;
	public float edgeThresholdMin = 0.05f;
	public float edgeThreshold = 0.2f;
	public float edgeSharpness = 4f;
	public bool dlaaSharp;
}
