/*
 * Flies a rigidbody from keyboard and mouse. FixedUpdate clamps flySpeed to -30..60 and pushes the
 * body along its local axes with it. Update turns accumulated mouse angles into a local rotation,
 * applies a pending slap impulse once, plays Buzzing while not Grounded and eases the rotation
 * during collision states. Mouse steering is skipped while either collision flag is set, so the
 * two never write the rotation in the same frame.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[AddComponentMenu("Third Person Player/Third Person Controller")]
[RequireComponent(typeof(Rigidbody))]
[Serializable]
public class FlyFlightController : MonoBehaviour
{
	public float flySpeed;
	public float rotateSpeed;
	private Vector3 slappedDirection;
	private bool slapped;
	public AudioSource Buzzing;
	private float lockCameraTimer;
	private bool Grounded;
	private Vector3 moveDirection;
	private float verticalSpeed;
	private float moveSpeed;
	private CollisionFlags collisionFlags;
	private bool movingBack;
	private bool isMoving;
	private Vector3 wallJumpContactNormal;
	private float wallJumpContactNormalHeight;
	private float lastJumpStartHeight;
	private float touchWallJumpTime;
	private bool isControllable;
	private Quaternion originalRotation;
	private Quaternion originalRotation2;
	public Quaternion rotationCollision;
	public Quaternion TargetRotationCollision;
	private bool CollisionEntering;
	private bool CollisionExiting;
	public object angle;
	public float smooth;
	public int rotationX;
	public int rotationY;
	public int rotationZ;
	private float rotationXFine;
	private float rotationYFine;
	private float rotationZFine;
	public int sensitivityX;
	public int minimumX;
	public int maximumX;
	public int minimumY;
	public int maximumY;
	public int sensitivityY;
	public int sensitivityZ;
	public RotationAxes axes;
	public FlyFlightController()
	{
		flySpeed = 8;
		rotateSpeed = 500;
		slappedDirection = Vector3.zero;
		moveDirection = Vector3.zero;
		touchWallJumpTime = -1;
		isControllable = true;
		smooth = 2;
		sensitivityX = 5;
		minimumX = -360;
		maximumX = 360;
		minimumY = -60;
		maximumY = 60;
		sensitivityY = 5;
		sensitivityZ = 1;
		axes = RotationAxes.MouseXAndY;
	}

	/// <summary>
	/// Rotation is frozen so physics contacts do not spin the body. originalRotation becomes the
	/// base that every mouse rotation is composed with.
	/// </summary>
	public virtual void Awake()
	{
		if(rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
		originalRotation = transform.localRotation;
		rotationXFine = rotationX;
		rotationYFine = rotationY;
		rotationZFine = rotationZ;
		moveDirection = transform.TransformDirection(Vector3.forward);
	}

	public virtual void FixedUpdate()
	{
		if(Input.GetButton("Fire1"))
		{
			BroadcastMessage("Fire", false);
		}
		if(Input.GetButton("Thrust"))
		{
			// Each physics step adds the axis value, so holding it at 1 from 8 reaches the 60 cap
			// after 52 steps.
			flySpeed += Input.GetAxis("Thrust") * 1;
			MonoBehaviour.print(RuntimeServices.op_Addition("thrust: ", flySpeed));
		}
		if(flySpeed >= 60)
		{
			flySpeed = 60;
		}
		if(flySpeed < -30)
		{
			flySpeed = -30;
		}
		rigidbody.AddRelativeForce(Vector3.forward * flySpeed);
		// Arrow forces reuse flySpeed, so a negative speed reverses their directions too.
		if(Input.GetKey(KeyCode.UpArrow))
		{
			rigidbody.AddRelativeForce(Vector3.up * flySpeed);
		}
		if(Input.GetKey(KeyCode.DownArrow))
		{
			rigidbody.AddRelativeForce(Vector3.up * -flySpeed);
		}
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			rigidbody.AddRelativeForce(Vector3.right * -flySpeed);
		}
		if(Input.GetKey(KeyCode.RightArrow))
		{
			rigidbody.AddRelativeForce(Vector3.right * flySpeed);
		}
		if(Input.GetMouseButton(2))
		{
			camera.enabled = false;
		}
	}

	public virtual void Update()
	{
		bool flag = true;
		var xQuaternion = default(Quaternion);
		var yQuaternion = default(Quaternion);
		var zQuaternion = default(Quaternion);
		if(!CollisionEntering)
		{
			if(!CollisionExiting)
			{
				if(axes == RotationAxes.MouseXAndY)
				{
					// The angles accumulate as floats; the int fields hold a truncated copy.
					rotationXFine += Input.GetAxis("Mouse X") * sensitivityX;
					rotationX = ((int)rotationXFine);
					rotationYFine += Input.GetAxis("Mouse Y") * sensitivityY;
					rotationY = ((int)rotationYFine);
					// Roll follows Mouse X negated. With sensitivities 5 and 1, a Mouse X of 1
					// adds 5 degrees of yaw and -1 degree of roll.
					rotationZFine += Input.GetAxis("Mouse X") * -sensitivityZ;
					rotationZ = ((int)rotationZFine);
					xQuaternion = Quaternion.AngleAxis(rotationXFine, Vector3.up);
					yQuaternion = Quaternion.AngleAxis(rotationYFine, Vector3.right);
					zQuaternion = Quaternion.AngleAxis(rotationZFine, Vector3.forward);
					transform.localRotation = xQuaternion * yQuaternion * zQuaternion * originalRotation;
				}
				else if(axes == RotationAxes.MouseX)
				{
					rotationXFine += Input.GetAxis("Mouse X") * sensitivityX;
					rotationX = ((int)rotationXFine);
					rotationZFine += Input.GetAxis("Mouse X") * -sensitivityZ;
					rotationZ = ((int)rotationZFine);
					zQuaternion = Quaternion.AngleAxis(rotationZFine, Vector3.forward);
					xQuaternion = Quaternion.AngleAxis(rotationXFine, Vector3.up);
					// Here the turns come after originalRotation, so they act about its own axes
					// rather than the parent's.
					transform.localRotation = originalRotation * xQuaternion * zQuaternion;
				}
				else
				{
					rotationYFine += Input.GetAxis("Mouse Y") * sensitivityY;
					rotationY = ((int)rotationYFine);
					// Vector3.left makes a positive Mouse Y pitch the opposite way to the
					// Vector3.right used above.
					yQuaternion = Quaternion.AngleAxis(rotationYFine, Vector3.left);
					transform.localRotation = originalRotation * yQuaternion;
				}
			}
		}
		if(slapped == flag)
		{
			// The impulse fires once per request, and then the flag is cleared.
			rigidbody.AddRelativeForce(slappedDirection * 1000);
			slapped = false;
		}
		if(!Grounded)
		{
			// Checking isPlaying keeps the clip from restarting every frame.
			if(!Buzzing.isPlaying)
			{
				Buzzing.Play();
			}
		}
		else
		{
			Buzzing.Stop();
		}
		if(CollisionEntering)
		{
			Quaternion targetRotationCollision = TargetRotationCollision;
			// The step fraction is deltaTime times smooth, about 0.033 at 60 frames per second
			// with smooth 2.
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotationCollision, Time.deltaTime * smooth);
		}
		if(CollisionExiting)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, originalRotation2, Time.deltaTime * smooth);
			// CollisionExiting clears only once the eased rotation equals originalRotation2, and
			// mouse steering stays off until then.
			if(transform.rotation == originalRotation2)
			{
				CollisionExiting = false;
			}
		}
		if(!isControllable)
		{
			// Zeroes all input axes for one frame, for every script that reads them.
			Input.ResetInputAxes();
		}
	}

	/// <summary>
	/// Wraps at most one turn and then clamps. In -60..60, 370 gives 10, but 800 gives 440 and then
	/// 60.
	/// </summary>
	public virtual float ClampAngle(float angle, float min, float max)
	{
		if(angle < -360)
		{
			angle += 360;
		}
		if(angle > 360)
		{
			angle -= 360;
		}
		return Mathf.Clamp(angle, min, max);
	}

	public virtual float GetSpeed()
	{
		return moveSpeed;
	}

	public virtual bool IsGrounded()
	{
		return (collisionFlags & CollisionFlags.None) != 0;
	}

	public virtual Vector3 GetDirection()
	{
		return moveDirection;
	}

	public virtual float GetLockCameraTimer()
	{
		return lockCameraTimer;
	}

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor, which tags the object
	/// Player.
	/// </summary>
	public virtual void Reset()
	{
		gameObject.tag = "Player";
	}

	public virtual void Main()
	{
	}

}
