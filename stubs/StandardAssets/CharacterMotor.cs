// A working replacement of the engine's standard-assets script CharacterMotor: moves the object's CharacterController each frame from inputMoveDirection, with gravity, and jumps on inputJump while grounded.
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump;

	private const float MaxSpeed = 10f;
	private const float JumpSpeed = 5f;
	private const float Gravity = 10f;
	private float fallSpeed;
	private bool grounded;

	public virtual void Update()
	{
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		if (!controller)
		{
			return;
		}
		if (grounded && inputJump)
		{
			fallSpeed = -JumpSpeed;
		}
		else
		{
			fallSpeed += Gravity * Time.deltaTime;
		}
		Vector3 velocity = inputMoveDirection * MaxSpeed;
		velocity.y = -fallSpeed;
		CollisionFlags flags = controller.Move(velocity * Time.deltaTime);
		grounded = (flags & CollisionFlags.Below) != 0;
		if (grounded || ((flags & CollisionFlags.Above) != 0 && fallSpeed < 0f))
		{
			fallSpeed = 0f;
		}
	}
}
