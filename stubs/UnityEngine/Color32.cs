// A stand-in for the Unity engine: Color32.
namespace UnityEngine
{
	public struct Color32
	{
	}
}
