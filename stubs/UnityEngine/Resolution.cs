// A stand-in for the Unity engine: Resolution.
namespace UnityEngine
{
	public struct Resolution
	{
	}
}
