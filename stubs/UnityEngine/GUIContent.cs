// A stand-in for the Unity engine: GUIContent.
namespace UnityEngine
{
	public class GUIContent
	{
	}
}
