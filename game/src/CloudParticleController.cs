/*
 * Start and Update are empty, so this component does nothing.
 */
using UnityEngine;

public class CloudParticleController : MonoBehaviour
{
	public void Start ()
	{
		
	}
	
	public void Update ()
	{
     
	}
}
