// A stand-in for the Unity engine: Color.
namespace UnityEngine
{
	public struct Color
	{
	}
}
