/*
 * Keeps a rigidbody circling Destination: each frame it pushes toward the target when farther than
 * OrbitDistance and away when at or inside it, then adds a sideways push and yaws a quarter turn
 * off facing the target. Needs Destination set and a rigidbody attached.
 */
using UnityEngine;

[System.Serializable]
public class OrbitForce2 : MonoBehaviour 
{
	public int Speed = 50;
	 
	public float SpeedMod = 1; 
	public Transform Destination;
	public float OrbitDistance = 50;
	public float EnemyDistance;
	public Vector3 diff;
	public Quaternion targetRotation;

	public virtual void  Start (){}
		 

	//for enemy ships
	public virtual void  Update ()
	{
	 
		 EnemyDistance = Vector3.Distance(Destination.position,transform.position);
	     
         if (EnemyDistance <= OrbitDistance )

		    {
			 //Move away from target
			    diff = ( Destination.position - transform.position);
			    diff = diff.normalized;
		    
		        
			    rigidbody.AddForce (-diff * Speed * Time.deltaTime, ForceMode.Force);
		    }
        else
			{
		     //Move towards target
			     diff = ( Destination.position - transform.position);
			     diff = diff.normalized;
		   
		  
			     rigidbody.AddForce (diff * Speed*Time.deltaTime, ForceMode.Force);
			}
		 
		     diff = ( Destination.position - transform.position);
			 diff = diff.normalized;
	
			 // Turning the unit direction 90 degrees about the body's own up axis gives a tangent
			 // to the orbit; the last force pushes along its negative, which drives the circling.
			 diff = Quaternion.AngleAxis(90, transform.up) * diff;


		 targetRotation = Quaternion.LookRotation (Destination.position - transform.position);
		 float targetAngle = targetRotation.eulerAngles.y+90;
		 
		  Vector3 targetVector = targetRotation.eulerAngles;
				 targetVector.y = targetAngle;
				 targetRotation.eulerAngles = targetVector;
		 
		 // t is deltaTime*Speed, about 0.83 for Speed 50 at 60 fps, so the turn nearly snaps each
		 // frame.
		 transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation,Time.deltaTime * Speed);
		 rigidbody.AddForce(diff * -Speed * Time.deltaTime, ForceMode.Force);

	}
	 
	 public virtual void Main () {}
	
	 
}
