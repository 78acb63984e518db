/*
 * Fades the scene's ambient light between an outside colour and an inside colour, depending on
 * whether the combat camera is within this object's renderer bounds. Start records the camera, its
 * culling mask and the current ambient colour as the outside values. Update then picks a fade
 * direction once per crossing, and the Lerp coroutine moves the shared field t from 0 to 1 over
 * duration seconds.
 */
using System;
using UnityEngine;
[Serializable]
public class AmbientLightController : MonoBehaviour
{
    public Transform Cam;
    public Color ColorInside;
    public Color ColorOutside;
    public bool Entering;
    public bool Exiting;
    public LayerMask InsideCullingMask;
    public LayerMask OutsideCullingMask;
    public Color startColor;
    public Color endColor;
    public float duration;
    private float t;
    public AmbientLightController()
    {
        ColorInside = Color.white;
        ColorOutside = Color.white;
        duration = 5;
    }

    public virtual void Start()
    {
        Cam = GameObject.Find("CombatCamera").transform;
        OutsideCullingMask = (int)(LayerMask)Cam.camera.cullingMask;
        ColorOutside = RenderSettings.ambientLight;
    }
    public virtual void Update()
    {
        // The Entering and Exiting flags act as latches, so a fade is not restarted on every frame
        // that the camera stays on the same side.
        if (renderer.bounds.Contains(Cam.position)) {
            if (!Entering) FadeColorToBlack();
        }
        else if (!Exiting) FadeColorToLight();
    }
    public virtual void ToggleCameraSeeLayer(bool @bool)
    {
        if (@bool) Cam.camera.cullingMask = (int)(InsideCullingMask); else Cam.camera.cullingMask = (int)(OutsideCullingMask);
    }
    public virtual void FadeColorToBlack()
    {
        Entering = true;
        Exiting = false;
        startColor = ColorOutside;
        endColor = ColorInside;
        t = 0;
        StartCoroutine_Auto(Lerp());
    }
    public virtual void FadeColorToLight()
    {
        Entering = false;
        Exiting = true;
        startColor = ColorInside;
        endColor = ColorOutside;
        t = 0;
        StartCoroutine_Auto(Lerp());
    }
    public virtual void SetColorToLight()
    {
        Entering = false;
        Exiting = true;
        t = 1;
        RenderSettings.ambientLight = ColorOutside;
    }
    public virtual System.Collections.IEnumerator Lerp()
    {
        while (true)
        {
            RenderSettings.ambientLight = Color.Lerp(startColor, endColor, t);
            if (!(t >= 1)) {
                // With duration 5 at 60 frames per second, t grows by about 0.0033 per frame and
                // reaches 1 after roughly 5 seconds. Color.Lerp clamps t, so a final value
                // slightly above 1 still gives exactly endColor.
                t += Time.deltaTime / duration;
            }
            else {
                break;
            }
            yield return null;
        }
    }
    public void Main()
    {
    }
}
