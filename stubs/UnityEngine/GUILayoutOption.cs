// A stand-in for the Unity engine: GUILayoutOption.
namespace UnityEngine
{
	public class GUILayoutOption
	{
		internal GUILayoutOption()
		{
		}
	}
}
