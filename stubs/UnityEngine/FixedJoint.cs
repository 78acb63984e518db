// A stand-in for the Unity engine: FixedJoint.
namespace UnityEngine
{
	public class FixedJoint : Joint
	{
	}
}
