// A stand-in for the Unity engine: ScaleMode.
namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleToFit = 2
	}
}
