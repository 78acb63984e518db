/*
 * Scrolls the renderer's main texture vertically each frame by adding Speed to a running offset.
 */
using System;

[Serializable]
public class AnimateMaterial : UnityEngine.MonoBehaviour
{
	public float offset;

	public float Speed;

	public AnimateMaterial()
	{
		Speed = 0.001f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		offset += Speed;
		renderer.material.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0f, offset));
	}

	public virtual void Main()
	{
	}
}
