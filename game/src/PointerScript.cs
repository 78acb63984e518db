/*
 * Moves the object toward end at speed units per second, snapping back to start once within 10
 * units of end, so the motion loops endlessly.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PointerScript : MonoBehaviour
{
	public Transform start;
	public Transform end;
	public float speed;
	
	public PointerScript()
	{
		speed = 10f;
	}

	public virtual void Start()
	{
		StartCoroutine(Move());
	}

	public virtual IEnumerator Move()
	{
		do
		{
			transform.LookAt(end);
			transform.Translate(Vector3.forward * Time.deltaTime * speed);
			var distance = System.Math.Abs((float)Vector3.Distance(transform.position, end.position));
			if (distance < 10)
			{
				transform.position = start.position;
			}
			// Yielding null resumes next frame, so each frame takes one step.
			yield return null;
		} while(true);
	}
}
