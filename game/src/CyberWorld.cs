/*
 * Switches the scene between a normal view and a cyber view by broadcasting material messages to
 * units tracked by UnitManager, swapping the skybox, playing a sound and drawing a full-screen
 * texture overlay. ToggleOn and ToggleOff apply a change immediately. Toggle only sets request
 * flags, which the Checker coroutine polls every 0.1 seconds. While TurnOnCyber stays set, Checker
 * re-sends the cyber messages on each poll, so units added later also receive them. A TurnOffCyber
 * request restores normal materials and clears both flags, and PaintMeBlue gates the overlay drawn
 * in OnGUI.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class CyberWorld : UnityEngine.MonoBehaviour
{
	public bool testColorChange;

	public UnityScript.Lang.Array OriginalColor;

	public UnityEngine.Color HostileColor;

	public bool TurnOnCyber;

	public bool TurnOffCyber;

	public bool PaintMeBlue;

	public SwitchCamera CCam;

	public UnityEngine.Material SceneSkyBox;

	public UnityEngine.Material CyberSkyBox;

	public UnityEngine.AudioClip SoundSpeedDown;

	public UnityEngine.AudioClip SoundSpeedUp;

	public UnityEngine.Texture2D fadeOutTexture;

	public int drawDepth;

	public float alpha;

	public CyberWorld()
	{
		testColorChange = true;
		OriginalColor = new UnityScript.Lang.Array();
		HostileColor = UnityEngine.Color.red;
		drawDepth = -1000;
		alpha = 1f;
	}

	public virtual void Start()
	{
		CCam = (SwitchCamera)UnityEngine.GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
		// Caches the scene's skybox so ToggleOff can restore it after the cyber skybox is swapped
		// in.
		SceneSkyBox = UnityEngine.RenderSettings.skybox;
		// With testColorChange at its default true, units start in the cyber look while no flag is
		// set. They stay that way until an off request or ToggleOff.
		if (testColorChange)
		{
			DoColorChange2();
		}
		StartCoroutine_Auto(Checker());
		// PlaySound uses this added AudioSource through the audio property, so it must not be
		// called before Start has run.
		gameObject.AddComponent(typeof(UnityEngine.AudioSource));
	}

	public virtual void PlaySound(UnityEngine.AudioClip clip)
	{
		audio.clip = clip;
		audio.loop = false;
		audio.Play();
	}

	public virtual void ToggleOn()
	{
		TurnOffCyber = false;
		TurnOnCyber = true;
		PlaySound(SoundSpeedDown);
		DoColorChange2();
		UnityEngine.RenderSettings.skybox = CyberSkyBox;
		PaintMeBlue = true;
	}

	public virtual void ToggleOff()
	{
		TurnOffCyber = true;
		TurnOnCyber = false;
		DoColorChange1();
		PaintMeBlue = false;
		PlaySound(SoundSpeedUp);
		UnityEngine.RenderSettings.skybox = SceneSkyBox;
	}

	/// <summary>
	/// Only sets flags. When the view is already on, TurnOnCyber stays true and TurnOffCyber is
	/// set, so the next Checker poll re-applies the cyber look and then restores normal materials
	/// and clears both flags. Unlike ToggleOn and ToggleOff, this changes neither the skybox nor
	/// the sound.
	/// </summary>
	public virtual void Toggle()
	{
		if (TurnOnCyber)
		{
			TurnOffCyber = true;
			return;
		}
		TurnOffCyber = false;
		TurnOnCyber = true;
	}

	public virtual IEnumerator Checker()
	{
		while (true)
		{
			if (TurnOnCyber)
			{
				DoColorChange2();
				PaintMeBlue = true;
			}
			if (TurnOffCyber)
			{
				DoColorChange1();
				TurnOnCyber = false;
				TurnOffCyber = false;
				PaintMeBlue = false;
			}
			yield return new UnityEngine.WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Sends SetNormal to every unit that passes the bool check, so null or destroyed entries are
	/// skipped. DontRequireReceiver lets units without a handler pass without error.
	/// </summary>
	public virtual void DoColorChange1()
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().allUnitsList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is UnityEngine.GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(UnityEngine.GameObject));
			}
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)current;
			if ((bool)gameObject)
			{
				gameObject.BroadcastMessage("SetNormal", UnityEngine.SendMessageOptions.DontRequireReceiver);
				UnityRuntimeServices.Update(enumerator, gameObject);
			}
		}
	}

	/// <summary>
	/// All units get SetHoloGramCyber first, then hostile units also receive SetColorHoloGramCyber
	/// carrying HostileColor, so each hostile unit gets a second, coloured message after the plain
	/// one.
	/// </summary>
	public virtual void DoColorChange2()
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().allUnitsList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is UnityEngine.GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(UnityEngine.GameObject));
			}
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)current;
			if ((bool)gameObject)
			{
				gameObject.BroadcastMessage("SetHoloGramCyber", UnityEngine.SendMessageOptions.DontRequireReceiver);
				UnityRuntimeServices.Update(enumerator, gameObject);
			}
		}
		System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerHostileUnitsList);
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			if (!(current2 is UnityEngine.GameObject))
			{
				current2 = RuntimeServices.Coerce(current2, typeof(UnityEngine.GameObject));
			}
			UnityEngine.GameObject gameObject2 = (UnityEngine.GameObject)current2;
			if ((bool)gameObject2)
			{
				gameObject2.BroadcastMessage("SetColorHoloGramCyber", HostileColor, UnityEngine.SendMessageOptions.DontRequireReceiver);
				UnityRuntimeServices.Update(enumerator2, gameObject2);
			}
		}
	}

	/// <summary>
	/// Sets the GUI alpha to the alpha field (1 by default) and the depth to -1000. Because lower
	/// GUI depth draws on top, the texture is stretched over the whole screen in front of GUI drawn
	/// at higher depths.
	/// </summary>
	public virtual void OnGUI()
	{
		if (PaintMeBlue)
		{
			float num = alpha;
			UnityEngine.Color color = UnityEngine.GUI.color;
			float a;
			color.a = (a = num);
			UnityEngine.Color color2;
			UnityEngine.GUI.color = (color2 = color);
			UnityEngine.GUI.depth = drawDepth;
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), fadeOutTexture);
		}
	}

	public virtual void Main()
	{
	}
}
