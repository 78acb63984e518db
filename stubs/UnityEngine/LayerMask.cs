// A stand-in for the Unity engine: LayerMask.
namespace UnityEngine
{
	public struct LayerMask
	{
	}
}
