/*
 * Moves this object in world space along a path shaped by force, dampening and gravity. Start
 * shifts each base speed and force by a random amount within half of its Rnd spread. Each Update
 * then zeroes tiny speed components, adds force as an acceleration, pulls each speed toward speed
 * times dampening, and translates. A gravity fall speed is kept apart from the other speeds and
 * adds its own translation.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Ast_moveThisAdvanced : MonoBehaviour
{
    public float translationSpeedX;
    public float translationSpeedY;
    public float translationSpeedZ;
    public float translationSpeedXRnd;
    public float translationSpeedYRnd;
    public float translationSpeedZRnd;
    public float forceX;
    public float forceY;
    public float forceZ;
    public float forceXRnd;
    public float forceYRnd;
    public float forceZRnd;
    public float gravity;
    public float dampening;
    private float dampeningTargetAtNextSecond;
    /// <summary>
    /// Seconds since the first Update, used as the Lerp weight; once it reaches 1, each axis is set
    /// straight to speed times dampening every frame.
    /// </summary>
    private float dampeningTime;
    public float speedTreshold;
    private float gravityAdd;
    
    public Ast_moveThisAdvanced()
    {
        translationSpeedY = 1;
        gravity = -10;
        dampening = 1;
        speedTreshold = 0.001f;
    }
    
    public virtual void Start()
    {
        // The offset is spread evenly around zero; for example, a forceXRnd of 4 shifts forceX by
        // somewhere between -2 and +2.
        forceX += UnityEngine.Random.value * forceXRnd - forceXRnd / 2;
        forceY += UnityEngine.Random.value * forceYRnd - forceYRnd / 2;
        forceZ += UnityEngine.Random.value * forceZRnd - forceZRnd / 2;
        translationSpeedX += translationSpeedXRnd * UnityEngine.Random.value - translationSpeedXRnd / 2;
        translationSpeedY += translationSpeedYRnd * UnityEngine.Random.value - translationSpeedYRnd / 2;
        translationSpeedZ += translationSpeedZRnd * UnityEngine.Random.value - translationSpeedZRnd / 2;
    }
    
    public virtual void Update()
    {
        // With dampening below 1, speeds keep shrinking, and this snap to zero is what finally
        // stops the drift.
        if(!(Mathf.Abs(translationSpeedX) >= speedTreshold)) translationSpeedX = 0;
        if(!(Mathf.Abs(translationSpeedY) >= speedTreshold)) translationSpeedY = 0;
        if(!(Mathf.Abs(translationSpeedZ) >= speedTreshold)) translationSpeedZ = 0;
        translationSpeedX += Time.deltaTime * forceX;
        translationSpeedY += Time.deltaTime * forceY;
        translationSpeedZ += Time.deltaTime * forceZ;
        dampeningTime += Time.deltaTime;
        dampeningTargetAtNextSecond = translationSpeedX * dampening;
        // Example: with dampening 0.9 and dampeningTime 0.5, a speed of 10 becomes Lerp(10, 9,
        // 0.5) = 9.5.
        translationSpeedX = Mathf.Lerp(translationSpeedX, dampeningTargetAtNextSecond, dampeningTime);
        dampeningTargetAtNextSecond = translationSpeedY * dampening;
        translationSpeedY = Mathf.Lerp(translationSpeedY, dampeningTargetAtNextSecond, dampeningTime);
        dampeningTargetAtNextSecond = translationSpeedZ * dampening;
        translationSpeedZ = Mathf.Lerp(translationSpeedZ, dampeningTargetAtNextSecond, dampeningTime);
        transform.Translate(new Vector3(translationSpeedX, translationSpeedY, translationSpeedZ) * Time.deltaTime, Space.World);
        // gravityAdd is never reset, so the fall keeps speeding up for the object's whole life,
        // independent of forceY and dampening.
        gravityAdd += gravity * Time.deltaTime;
        transform.Translate(new Vector3(0, gravityAdd, 0) * Time.deltaTime, Space.World);
    }
    
    public virtual void Main()
    {
    }
}
