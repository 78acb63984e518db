/*
 * Stores six movement limits, one per direction along each axis, each starting at 400. Nothing in
 * this component applies them.
 */
using System;
using UnityEngine;

[Serializable]
public class ShipMovementLimit : MonoBehaviour
{
  public int LimitPositiveY;
  public int LimitNegativeY;
  public int LimitPositiveZ;
  public int LimitNegativeZ;
  public int LimitPositiveX;
  public int LimitNegativeX;

  /// <summary>
  /// Each direction is set on its own, so the limits can differ per side.
  /// </summary>
  public ShipMovementLimit()
  {
    this.LimitPositiveY = 400;
    this.LimitNegativeY = 400;
    this.LimitPositiveZ = 400;
    this.LimitNegativeZ = 400;
    this.LimitPositiveX = 400;
    this.LimitNegativeX = 400;
  }

  public virtual void Main()
  {
  }
}
