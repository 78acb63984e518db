// The antialiasing image effect on the combat camera: the mode and settings the options menu sets (the stand-in draws no image).
using System;
using UnityEngine;

[Serializable]
public class AntialiasingAsPostEffect : MonoBehaviour
{
	public AAMode mode;
	public bool showGeneratedNormals;
	public float offsetScale;
	public float blurRadius;
	public float edgeThresholdMin;
	public float edgeThreshold;
	public float edgeSharpness;
	public bool dlaaSharp;
}
