/*
 * Jitters the object around where it starts: a coroutine picks a new random offset of up to 0.5 on
 * each axis every two seconds, and Update moves the object toward that offset.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RandomMovement : MonoBehaviour
{
/*
This scripr randomly moves the object from its orginial position
*/
public Vector3 startpos;

public float modifier = 1;
public float speed = 1;
public float rand1;
public float rand2;
public float rand3;
    public virtual void Start()
    {
	startpos = transform.position;
	StartCoroutine(pulse());
    }

    public virtual void Update()
    {
			Vector3 newpos = startpos + new Vector3(rand1,rand2, rand3);
			// The blend factor uses total game time, so with speed 1 it is 0.1 at 100 seconds and
			// grows as play goes on.
			transform.position = Vector3.Slerp(transform.position, newpos, (speed * Time.time) / 1000);
    }
	
	public virtual IEnumerator pulse(){
		for(;;){
		rand1 = Random.Range(-0.5f, 0.5f);
		rand2 = Random.Range(-0.5f, 0.5f);
		rand3 = Random.Range(-0.5f, 0.5f);
		yield return new WaitForSeconds(2);}
	}
}
