/*
 * On start, attaches the assigned asteroid to the ship, adds its rigidbody mass to the ship's
 * stored mass and records how far apart they are.
 */
using System;
using UnityEngine;

[Serializable]
public class AsteroidHauler : MonoBehaviour
{
  public GameObject Asteroid;
  public bool Pushing;
  public float pushDist;
  public int OrgMass;
  public float pickupDist;

  public AsteroidHauler()
  {
    this.Pushing = true;
    this.pushDist = 20f;
  }

  public virtual void Start()
  {
    // The cast truncates ShipMass, so a mass of 12.7 is stored as 12.
    this.OrgMass = (int) ((ShipStats) this.gameObject.GetComponent(typeof (ShipStats))).ShipMass;
    if (!(bool) this.Asteroid)
      return;
    if ((bool) this.Asteroid.rigidbody)
      this.rigidbody.mass = OrgMass + this.Asteroid.rigidbody.mass;
    this.pickupDist = Vector3.Distance(this.Asteroid.transform.position, this.transform.position);
    // Parenting makes the asteroid follow the ship's transform from here on.
    this.Asteroid.transform.parent = this.transform;
  }

  public virtual void Main()
  {
  }
}
