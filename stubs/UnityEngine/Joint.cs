// A stand-in for the Unity engine: Joint.
namespace UnityEngine
{
	public class Joint : Component
	{
		// Only kept as state: the stand-in does not hold the bodies together.
		public Rigidbody connectedBody;
	}
}
