/*
 * Pulses a Light's intensity on a cosine wave and fades its colour toward LightColor1 or
 * LightColor2. SetColor1 or SetColor2 records the current colour as the start and resets tParam,
 * and Update then lerps from there until tParam reaches 1.
 */
using UnityEngine; using Boo.Lang.Runtime; 
using Boo.Lang.Compiler;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class LightBeacon : MonoBehaviour {

	public Color LightColor1 = Color.cyan;

	public Color LightColor2 = Color.green;

	public float duration = 1;

	public float max = 1.2f;

	public float min = 0.5f;

	public float LightRange1 = 10;

	public float LightRange2 = 10;

	protected Vector4 ChangeToColor = new Vector4();

	protected Vector4 LastColor = new Vector4();

	public float TimeMod = 1;

	public float tParam = new float();

	public float r = new float();

	public float g = new float();

	public float b = new float();

	public float a = new float();

	public float phi = new float();

	public float amplitude = new float();

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!light)
			return;
		phi = Time.time / duration * 2 * Mathf.PI;
		// min is the swing and max is the centre: with duration 1, min 0.5 and max 1.2, intensity
		// runs from 0.7 to 1.7 once per second.
		amplitude = Mathf.Cos(phi) * min + max;
		if (light)
			light.intensity = amplitude;
		if (ChangeToColor != LastColor && !(tParam >= 1))
			{
				// With TimeMod 1 the fade takes one second, and with 2 it takes half a second.
				tParam += Time.deltaTime * TimeMod;
				r = Mathf.Lerp(LastColor.x, ChangeToColor.x, tParam);
				g = Mathf.Lerp(LastColor.y, ChangeToColor.y, tParam);
				b = Mathf.Lerp(LastColor.z, ChangeToColor.z, tParam);
				a = Mathf.Lerp(LastColor.w, ChangeToColor.w, tParam);
				light.color = (Color)new Vector4(r, g, b, a);
			}
	}

	public virtual void SetColor1()
	{
		ChangeToColor = LightColor1;
		LastColor = light.color;
		tParam = 0;
	}

	public virtual void SetColor2()
	{
		ChangeToColor = LightColor2;
		LastColor = light.color;
		tParam = 0;
	}
	public virtual void Main() { }
}
