/*
 * Animates a hologram: each frame it spins the object, keeps only its yaw, bobs it up and down,
 * randomises the model material's alpha to make it flicker, and scrolls the main texture. The
 * bobbing alternates through the floatup flag. Update starts floatingup or floatingdown every
 * frame according to the flag, and each coroutine moves the object a little and flips the flag
 * after its wait.
 */
using System;
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;
[Serializable]
public class AndromedaModelSystem : MonoBehaviour
{
    public float floatUpSpeed;
    public float floatDownSpeed;
    public float shakeIntensity;
    public GameObject hologramModel;
    public float rotateSpeed;
    /// <summary>
    /// Holds a boxed bool, which is read through RuntimeServices.ToBool.
    /// </summary>
    private object floatup;
    private float flickerSpeed;
    public float minFlicker;
    public float maxFlicker;
    public float offsetX;
    public float offsetY;
    public float xSpeed;
    public float ySpeed;
    public AndromedaModelSystem()
    {
        floatUpSpeed = 0.01f;
        floatDownSpeed = 0.01f;
        shakeIntensity = 0.1f;
        maxFlicker = 1;
        xSpeed = 1;
        ySpeed = 1;
    }

    public virtual void Start()
    {
        floatup = false;
        if (hologramModel == null) Debug.LogError("You need to apply a model to the Hologram Model slot. The model must contain 1st the the Hologram Static Shader then the Hologram Solid Shader. Refer to the demo scene for an example if needed.");
    }
    public virtual void Update()
    {
        transform.Rotate(Vector3.right * rotateSpeed);
        transform.Rotate(Vector3.up * rotateSpeed, Space.World);
        Quaternion rotation = transform.rotation;
        Vector3 angles = rotation.eulerAngles;
        // Zeroing the x Euler angle and then the z angle discards the pitch from the first Rotate,
        // so only the world-space spin about y remains.
        angles.x = 0;
        rotation.eulerAngles = angles;
        transform.rotation = rotation;
        rotation = transform.rotation;
        angles = rotation.eulerAngles;
        angles.z = 0;
        rotation.eulerAngles = angles;
        transform.rotation = rotation;
        // The offsets grow with Time.time; for example, xSpeed 1 at 2.5 seconds gives an x offset
        // of 2.5.
        offsetX = Time.time * xSpeed;
        offsetY = Time.time * ySpeed;
        if (RuntimeServices.ToBool(floatup)) StartCoroutine_Auto(floatingup()); else if (!RuntimeServices.ToBool(floatup)) StartCoroutine_Auto(floatingdown());
        flickerSpeed = UnityEngine.Random.Range(minFlicker, maxFlicker);
        Color color = hologramModel.renderer.material.color;
        // Alpha is drawn from the range minFlicker to maxFlicker each frame; the checks below only
        // log an error when these limits leave the range -1 to 2.
        color.a = flickerSpeed;
        hologramModel.renderer.material.color = color;
        if (!(maxFlicker <= 2)) Debug.LogError("Max flicker amount should not exceed 2");
        if (!(minFlicker >= -1)) Debug.LogError("Min flicker amount should not go below -1");
        hologramModel.renderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }
    public virtual IEnumerator floatingup()
    {
        float newY = transform.position.y + shakeIntensity * Time.deltaTime;
        Vector3 position = transform.position;
        position.y = newY;
        transform.position = position;
        yield return new WaitForSeconds(floatUpSpeed);
        floatup = false;
    }
    public virtual IEnumerator floatingdown()
    {
        float newY = transform.position.y - shakeIntensity * Time.deltaTime;
        Vector3 position = transform.position;
        position.y = newY;
        transform.position = position;
        yield return new WaitForSeconds(floatDownSpeed);
        floatup = true;
    }
    public void Main()
    {
    }
}
