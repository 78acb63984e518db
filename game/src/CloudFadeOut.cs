/*
 * Fades a particle cloud's one or two materials to endColor and then destroys the object. Start
 * saves each material's starting _TintColor, or its main color when it has no such property.
 * Setting Entering starts the fade only once, because FadeColor clears the flag before it starts
 * the Lerp coroutine.
 */
using UnityEngine;
using System.Collections;

public class CloudFadeOut : MonoBehaviour
{
	public Transform Cam;
	public Color ColorStart1 = Color.white;
	public Color ColorStart2 = Color.white;
	public Color ColorEnd = Color.white;
	public bool Entering;
	public bool Exiting;
	public bool SetColorOnStart = true;
	public Material Material1;
	public Material Material2;
	public Color startColor;
	public Color endColor;
	private float t;
	public float duration = 5;

	public void Start()
	{
		ParticleRenderer renderer = (ParticleRenderer)transform.GetComponent(typeof(ParticleRenderer));
		Material1 = renderer.materials[0];
		if(Material1.HasProperty("_TintColor")) ColorStart1 = Material1.GetColor("_TintColor");
		else ColorStart1 = Material1.color;
		
		if(renderer.materials.Length>1)
		{
			Material2 = renderer.materials[1];
			if(Material2.HasProperty("_TintColor")) ColorStart2 = Material2.GetColor("_TintColor");
			else ColorStart2 = Material2.color;
		}
		
	}

	public void Update()
	{
		if(Entering)
		{
			FadeColor();
		}
	}

	public void FadeColor()
	{	
		Entering = false;
		Exiting = true;
		t = 0;
		StartCoroutine(Lerp());
	}

	public IEnumerator Lerp()
	 {
	        while (true)
	        {

			if(Material1)
			if(Material1.HasProperty("_TintColor")) Material1.SetColor("_TintColor", Color.Lerp(ColorStart1, endColor, t));
			else Material1.color = Color.Lerp(ColorStart1, endColor, t);

			if(Material2)
			if(Material2.HasProperty("_TintColor")) Material2.SetColor("_TintColor", Color.Lerp(ColorStart2, endColor, t));
			else Material2.color = Color.Lerp(ColorStart2, endColor, t);

			// t grows by deltaTime/duration, so with duration 5 at 60 frames per second it reaches
			// 1 after about 300 frames; the next frame destroys the object.
			if(t < 1)
	            {
				t += Time.deltaTime/duration;
				
			}
	                else
			{
				Destroy(gameObject);
			}

	            yield return null;
	        }
	    }
}
