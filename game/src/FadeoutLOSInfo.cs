/*
 * Holds one renderer with its original and alpha material arrays; needFadeOut starts true.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class FadeoutLOSInfo
{
	public Renderer renderer;
	public Material[] originalMaterials;
	public Material[] alphaMaterials;
	public bool needFadeOut;
	public FadeoutLOSInfo()
	{
		needFadeOut = true;
	}

}
