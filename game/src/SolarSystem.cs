// The sun of the solar map: holds the speed of solar map time and whether object data may be shown.
using System;
using UnityEngine;

[Serializable]
public class SolarSystem : MonoBehaviour
{
	public float TimeSpeed = 1f;
	public float TimeSpeedWhenStop = 0.001f;
	public bool DataShowAllowed = true;

	/// <summary>
	/// Stopped time still creeps at TimeSpeedWhenStop, the lowest time level.
	/// </summary>
	public virtual void SetTimeToStop()
	{
		TimeSpeed = TimeSpeedWhenStop;
	}

	public virtual void SetTimeSpeed(float speed)
	{
		TimeSpeed = speed;
	}
}
