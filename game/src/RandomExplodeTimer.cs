/*
 * Spawns the Explosion prefab at this object's position and destroys this object, either
 * timeToExplode seconds after Start or after a random delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RandomExplodeTimer : MonoBehaviour {

	public GameObject Explosion;
	public float timeToExplode = 5;
	
	public bool StartOnStart;
	
	public virtual void Start () {
	    if(StartOnStart){
	    	Invoke("Explode", timeToExplode);
	    }
	}

	public virtual void Explode () {
		Instantiate(Explosion, transform.position, Quaternion.identity);
		Destroy(gameObject);

	}

	public virtual IEnumerator RandomExplode (float min , float max) {
		// The float delay falls between min and max.
		yield return new WaitForSeconds(Random.Range(min, max));
		
		Explode();
	    
	}

}
