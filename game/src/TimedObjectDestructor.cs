// Destroys its game object timeOut seconds after it starts; removing this component keeps the object alive.
using UnityEngine;

[System.Serializable]
public class TimedObjectDestructor : MonoBehaviour
{
	public float timeOut = 1;
	public float Elapsed;

	public virtual void Update()
	{
		Elapsed += Time.deltaTime;
		if (Elapsed >= timeOut)
			Destroy(gameObject);
	}
}
