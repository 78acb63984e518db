/*
 * Accumulates knockback in impact, moves the CharacterController by it each frame, and decays it
 * toward zero.
 */
using System;
using UnityEngine;
[Serializable]
public class ImpactReceiver : MonoBehaviour
{
    public float mass;
    public Vector3 impact;
    private CharacterController character;
    public ImpactReceiver()
    {
        mass = 3f;
        impact = Vector3.zero;
    }
    public virtual void Start()
    {
        character = (CharacterController)gameObject.GetComponent(typeof(CharacterController));
    }
    public virtual void AddImpact(Vector3 dir, float force)
    {
        dir.Normalize();
        // Flips any downward component so the push never drives the character into the ground.
        if (!(dir.y >= 0))
        {
            dir.y = -dir.y;
        }
        // Heavier mass gives a weaker push: force 9 with mass 3 adds 3 units.
        impact += (dir.normalized * force) / mass;
    }
    public virtual void Update()
    {
        if (!(impact.magnitude <= 0.2f))
        {
            character.Move(impact * Time.deltaTime);
        }
        // Decay runs even below the 0.2 threshold, so the impact keeps shrinking while no movement
        // happens.
        impact = Vector3.Lerp(impact, Vector3.zero, 5 * Time.deltaTime);
    }
    public virtual void Main()
    {
    }
}
