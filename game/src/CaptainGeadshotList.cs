// Holds the captain headshots and background images, and picks them by name, by faction and sex, or at random.
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CaptainGeadshotList : MonoBehaviour
{
	public Texture[] HeadShots = new Texture[0];
	public Texture[] PlayerImages = new Texture[0];
	public Texture[] Backgrounds = new Texture[0];

	public virtual Texture ReturnTexture(string Fname)
	{
		foreach (Texture t in HeadShots)
			if (t && t.name == Fname)
				return t;
		foreach (Texture t in PlayerImages)
			if (t && t.name == Fname)
				return t;
		foreach (Texture t in Backgrounds)
			if (t && t.name == Fname)
				return t;
		return null;
	}

	public virtual Texture[] GetPlayerAvailableImages()
	{
		return PlayerImages;
	}

	public virtual Texture[] GetBackgrounds()
	{
		return Backgrounds;
	}

	/// <summary>
	/// The faces whose name holds the faction code followed by the sex letter ("-TA_" and "M" match "-TA_M");
	/// an empty sex matches every face of the faction.
	/// </summary>
	public virtual Texture[] GetRandomFace(string FactionCode, string Sex)
	{
		Array faces = new Array();
		foreach (Texture t in HeadShots)
			if (t && t.name.Contains(FactionCode + Sex))
				faces.Add(t);
		return (Texture[])faces.ToBuiltin(typeof(Texture));
	}

	public virtual Texture GetRandomBackground()
	{
		return Backgrounds[UnityEngine.Random.Range(0, Backgrounds.Length)];
	}
}
