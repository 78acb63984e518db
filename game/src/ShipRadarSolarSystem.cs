/*
 * Twice a second, while enabled, this recomputes the radar range as the largest radar value among
 * child ShipStats, scaled by RadarMod. It then sorts every other child of the "Fleets"-tagged
 * object by distance. A fleet within half range gets layer 0 and LightDown; between half and full
 * range it gets LightUp and layer 11; beyond range it gets layer 11 and LightDown. RadarMod resets
 * to 1 after each tick, so any boost must be reapplied before every pass.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShipRadarSolarSystem : MonoBehaviour {
    public float RadarRange;
    public bool RadarEnabled;
    
    public float RadarMod;
    
	public ShipRadarSolarSystem () {
		this.RadarRange = 75;
		this.RadarEnabled = true;		
		this.RadarMod = 1;
	}

	public void Start () {
		StartCoroutine(this.Radar());
	}

	public IEnumerator Radar () {
		while (true) {
			if (this.RadarEnabled && this.enabled) {
				this.RadarRange = this.GetBiggestRadarRange();
				this.RadarRange = this.RadarRange * this.RadarMod;
				
				GameObject Target = GameObject.FindGameObjectWithTag("Fleets");
				Vector3 pos = transform.position;
				
				if (Target) foreach (Transform fleet in Target.transform) {
						if (fleet.gameObject != gameObject) {
							float DistanceToFleet = Vector3.Distance(pos, fleet.position);

							// With a range of 75, a fleet at 50 lights up, while one at 30 is
							// inside 37.5 and goes to layer 0 instead.
							if (DistanceToFleet <= this.RadarRange && DistanceToFleet > this.RadarRange/2) {
								fleet.SendMessage("LightUp",SendMessageOptions.DontRequireReceiver);
							}
							
							if (DistanceToFleet <= this.RadarRange/2) {
								fleet.SendMessage("ChangeLayer",0,SendMessageOptions.DontRequireReceiver);
								fleet.SendMessage("LightDown",SendMessageOptions.DontRequireReceiver);
							}
							else {
								fleet.SendMessage("ChangeLayer",11,SendMessageOptions.DontRequireReceiver);
							}
							if (DistanceToFleet > this.RadarRange) {
								fleet.SendMessage("LightDown",SendMessageOptions.DontRequireReceiver);
							}

						}
					}
			}
			
			this.RadarMod = 1;
			
			yield return new WaitForSeconds(0.5f);
        }
	}
		
	/// <summary>
	/// Each value is truncated to int, and the result is 0 when no child has ShipStats.
	/// </summary>
	public int GetBiggestRadarRange () {
		int RadarRange = 0;
		foreach (Transform child in transform) {
			if (child.GetComponent(typeof(ShipStats))) {
				float ActRadarRange = ((ShipStats)child.GetComponent(typeof(ShipStats))).GetGetRadarRange();
				if (ActRadarRange > RadarRange) {
					RadarRange = (int)ActRadarRange;
				}
			}
		}
		return RadarRange;
	}
	
	public void OnDrawGizmosSelected()
	{
		// Display the radar range when selected
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere (transform.position, this.RadarRange);
	}
}
