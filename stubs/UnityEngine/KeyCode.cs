// A stand-in for the Unity engine: KeyCode.
namespace UnityEngine
{
	public enum KeyCode
	{
	}
}
