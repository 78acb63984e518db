// A stand-in for the Unity engine: GUIStyleState.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}
}
