/*
 * Waits a few seconds after start, then repeatedly tries to spawn Lightning near a randomly chosen
 * player ship inside Range. Each try happens once per TimeTocheckMinutes minutes and succeeds with
 * probability Chance. ToggleDetectionAlloved pauses and resumes these tries without stopping the
 * loop.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class RandomLightningAppear : MonoBehaviour {

	public GameObject Lightning;

	public float Range = 1500;
	public int DistFromTarget = 300;
	public float TimeTocheckMinutes = 1.5f;
	public float Chance = 0.5f;	
	public bool DetectionAlloved = true;
	
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(3);
		StartCoroutine(DetectIfPlayerShipWithinRange());
	}
	
	public virtual IEnumerator DetectIfPlayerShipWithinRange () {
		// With the default 1.5 minutes, this first wait is between 10 and 90 seconds.
		yield return new WaitForSeconds(Random.Range(10,TimeTocheckMinutes*60));
		while(true){
			if(DetectionAlloved){
				var Targ = PlayerShipWithinRange();
				// The candidate ship is looked up before the roll, so the lookup runs even when
				// the roll fails.
				if(Random.Range(0,1.0f) < Chance && Targ){
					print("Random Generation");
					var pos = Targ.transform.position + Random.insideUnitSphere * DistFromTarget;
					var Ligh = Instantiate(Lightning, pos, Quaternion.identity);
				}
			} else {
				print("No  generation");
			}
			yield return new WaitForSeconds(TimeTocheckMinutes*60);
		}
	}

	public virtual GameObject PlayerShipWithinRange () {
		Array playerUnits = UnitManager.GetInstance().PlayerUnitsList;
		Array list = new Array();
		foreach(object item in playerUnits){
			GameObject unit = (GameObject)item;
			// Only live units whose ShipType is above 1 and that are closer than Range qualify.
			if(unit && (int)unit.GetComponent<ShipStats>().ShipType > 1 && Vector3.Distance(unit.transform.position, transform.position) < Range)
				list.Push(unit);
				
		}
		// Returns null when no unit qualifies, so nothing spawns.
		return list.length > 0 ? list[Random.Range(0, list.length)] as GameObject : null;
	    
	}
	
	public virtual void ToggleDetectionAlloved ( bool @bool  ) {
		DetectionAlloved = @bool;
	}
	
	public virtual void OnDrawGizmos () {
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, Range);

	}
	}
