/*
 * Swaps an object's renderer between its own material and a two-material hologram look loaded from
 * Resources. It adds and configures an AndromedaModelSystem1 component for the hologram and
 * removes it when returning to normal. Start records the original material and colour. SetNormal
 * and SetHoloGram can be called directly or through the _Color-guarded ChangeToCyber and
 * ChangeToOrignal.
 */
using System;

[Serializable]
public class MaterialColorChange : UnityEngine.MonoBehaviour
{
	public UnityEngine.Color OriginalColor;

	public UnityEngine.Color CyberColor;

	public UnityEngine.Material[] Mymaterials;

	public MaterialColorChange()
	{
		CyberColor = UnityEngine.Color.blue;
		// Slot 0 holds the object's own material and slots 1 and 2 the hologram materials, all
		// filled by SetUpMaterials.
		Mymaterials = new UnityEngine.Material[3];
	}

	public virtual void Start()
	{
		// Destroy takes effect at the end of the frame, so on an object named PlaneE the rest of
		// Start still runs before the component is removed.
		if (transform.name == "PlaneE")
		{
			UnityEngine.Object.Destroy(this);
		}
		SetUpMaterials();
		if (renderer.material.HasProperty("_Color"))
		{
			OriginalColor = renderer.material.color;
		}
	}

	public virtual void SetUpMaterials()
	{
		// Must be captured before any swap, because SetNormal restores exactly this material.
		Mymaterials[0] = renderer.material;
		Mymaterials[1] = (UnityEngine.Material)UnityEngine.Resources.Load("Materials/HologramFlicker");
		Mymaterials[2] = (UnityEngine.Material)UnityEngine.Resources.Load("Materials/HoloBase");
	}

	public virtual void ChangeToCyber()
	{
		if (renderer.material.HasProperty("_Color"))
		{
			SetHoloGram();
		}
	}

	public virtual void ChangeToOrignal()
	{
		if (renderer.material.HasProperty("_Color"))
		{
			SetNormal();
		}
	}

	public virtual void SetNormal()
	{
		renderer.materials = new UnityEngine.Material[1];
		renderer.material = Mymaterials[0];
		UnityEngine.Object.Destroy(gameObject.GetComponent(typeof(AndromedaModelSystem1)));
	}

	public virtual void SetHoloGram()
	{
		renderer.materials = new UnityEngine.Material[2]
		{
			Mymaterials[1],
			Mymaterials[2]
		};
		// The second hologram material takes the original material's main texture.
		renderer.materials[1].mainTexture = Mymaterials[0].mainTexture;
		AndromedaModelSystem1 andromedaModelSystem;
		// Reuses an existing AndromedaModelSystem1 or adds one, so repeated calls do not stack
		// components, and the settings below are reapplied on each call.
		if ((bool)((AndromedaModelSystem1)gameObject.GetComponent(typeof(AndromedaModelSystem1))))
		{
			andromedaModelSystem = (AndromedaModelSystem1)gameObject.GetComponent(typeof(AndromedaModelSystem1));
		}
		else
		{
			andromedaModelSystem = (AndromedaModelSystem1)gameObject.AddComponent(typeof(AndromedaModelSystem1));
		}
		andromedaModelSystem.hologramModel = gameObject;
		andromedaModelSystem.shakeIntensity = 0;
		andromedaModelSystem.rotateSpeed = 0;
		andromedaModelSystem.minFlicker = 0.1f;
		andromedaModelSystem.maxFlicker = 0.5f;
		andromedaModelSystem.xSpeed = 1;
		andromedaModelSystem.ySpeed = 1;
	}

	public virtual void Main()
	{
	}
}
