// A stand-in for the Unity engine: Rect.
namespace UnityEngine
{
	public struct Rect
	{
	}
}
