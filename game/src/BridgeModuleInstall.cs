/*
 * Replaces itself with an instance of the Module prefab. Start spawns the copy as a child of this
 * object and sets its layer and materials from the parent's tag and this object's name. It then
 * passes the copy's transform to the parent through SetBridge and removes this component, so the
 * setup runs only once.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BridgeModuleInstall : MonoBehaviour
{
	public GameObject Module;

	public BridgeModuleInstall()
	{
	}

	public virtual void Start()
	{
		// The copy keeps the prefab's name and gets zero local rotation. transform.parent must
		// exist, because its tag and SendMessage are used below.
		GameObject module = (GameObject)UnityEngine.Object.Instantiate(Module, transform.position, Quaternion.identity);
		module.name = Module.name;
		module.transform.position = transform.position;
		module.transform.parent = transform;
		module.transform.localRotation = Quaternion.identity;
		if (transform.parent.tag != "Player")
		{
			ChangeLayerRecursive(module.transform, 11);
		}
		if (transform.name == "Bridge")
		{
			AddHoloScriptstoExternalMeshes(module);
		}
		transform.parent.SendMessage("SetBridge", module.transform, SendMessageOptions.DontRequireReceiver);
		UnityEngine.Object.Destroy(this);
	}

	public virtual void AddHoloScriptstoExternalMeshes(GameObject targ)
	{
		// Each renderer gets three material slots: its own material, a loaded hologram material,
		// and a transparent copy with the same texture tinted blue-green.
		Component[] meshRenderers = targ.GetComponentsInChildren(typeof(MeshRenderer));
		for (int i = 0; i < meshRenderers.Length; i++)
		{
			MeshRenderer meshRenderer = (MeshRenderer)meshRenderers[i];
			SwitchMaterial switchMaterial;
			if (!(SwitchMaterial)meshRenderer.gameObject.GetComponent(typeof(SwitchMaterial)))
			{
				switchMaterial = (SwitchMaterial)meshRenderer.gameObject.AddComponent(typeof(SwitchMaterial));
			}
			else
			{
				switchMaterial = (SwitchMaterial)meshRenderer.gameObject.GetComponent(typeof(SwitchMaterial));
			}
			switchMaterial.Mymaterials[0] = meshRenderer.material;
			switchMaterial.Mymaterials[1] = (Material)Resources.Load("Materials/HologramFlicker");
			Material material = new Material(Shader.Find("Transparent/Diffuse"));
			material.mainTexture = meshRenderer.material.mainTexture;
			material.color = (Color)new Color32(0, 213, byte.MaxValue, byte.MaxValue);
			switchMaterial.Mymaterials[2] = material;
		}
	}

	/// <summary>
	/// Sets the layer on root and all descendants. Renderers are shown for layer 0 and hidden for
	/// layer 11, and left alone for other layers. Objects named MuzzleFlash keep their renderer
	/// state.
	/// </summary>
	public virtual void ChangeLayerRecursive(Transform root, int newLayer)
	{
		root.gameObject.layer = newLayer;
		if ((bool)root.gameObject.renderer && root.gameObject.name != "MuzzleFlash")
		{
			if (newLayer == 0)
			{
				root.gameObject.renderer.enabled = true;
			}
			if (newLayer == 11)
			{
				root.gameObject.renderer.enabled = false;
			}
		}
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(root);
		while (enumerator.MoveNext())
		{
			object entry = enumerator.Current;
			if (!(entry is Transform))
			{
				entry = RuntimeServices.Coerce(entry, typeof(Transform));
			}
			Transform child = (Transform)entry;
			ChangeLayerRecursive(child, newLayer);
			UnityRuntimeServices.Update(enumerator, child);
		}
		// This search starts from this component's object, not from root, and repeats at every
		// level of the recursion.
		Component[] lineRenderers = GetComponentsInChildren(typeof(LineRenderer));
		for (int i = 0; i < lineRenderers.Length; i++)
		{
			((LineRenderer)lineRenderers[i]).gameObject.layer = 0;
		}
	}

	public virtual void Main()
	{
	}
}
