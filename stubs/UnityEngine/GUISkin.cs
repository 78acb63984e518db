// A stand-in for the Unity engine: GUISkin.
namespace UnityEngine
{
	public class GUISkin : Object
	{
	}
}
