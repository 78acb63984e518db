// A stand-in for the Unity engine: ForceMode.
namespace UnityEngine
{
	public enum ForceMode
	{
	}
}
