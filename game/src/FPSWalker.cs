/*
 * Walks a CharacterController from the Horizontal and Vertical input axes each physics step,
 * jumping on "Jump" and applying gravity throughout.
 */
using UnityEngine;
[RequireComponent(typeof(CharacterController))]
public class FPSWalker : MonoBehaviour
{
	public float speed;
	public float jumpSpeed;
	public float gravity;
	private Vector3 moveDirection;
	private bool grounded;
	public FPSWalker()
	{
		speed = 6f;
		jumpSpeed = 8f;
		gravity = 20f;
		moveDirection = Vector3.zero;
	}

	public virtual void FixedUpdate()
	{
		// While airborne the previous horizontal velocity is kept, so input is ignored mid-jump.
		if ( grounded ) {
			moveDirection = new Vector3( Input.GetAxis( "Horizontal" ), 0f, Input.GetAxis( "Vertical" ) );
			moveDirection = transform.TransformDirection( moveDirection );
			moveDirection *= speed;
			if ( Input.GetButton( "Jump" ) ) {
				moveDirection.y = jumpSpeed;
			}
		}
		// With gravity 20 and a 0.02 s step, vertical speed drops by 0.4 each step.
		moveDirection.y = moveDirection.y - gravity * Time.deltaTime;
		var controller = ( CharacterController )GetComponent( typeof( CharacterController ) );
		var flags = controller.Move( moveDirection * Time.deltaTime );
		// The Below flag from this move decides whether input is read next step.
		grounded = ( ( flags & CollisionFlags.Below ) != 0 );
	}

	public virtual void Main()
	{
	}
}
