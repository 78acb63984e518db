// A stand-in for the Unity engine: GUIStyle.
namespace UnityEngine
{
	public class GUIStyle
	{
	}
}
