// A stand-in for the Unity engine: UnityEngine.Rendering.ShadowCastingMode.
// The game only opens the namespace (using UnityEngine.Rendering); this type gives it something to hold.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1
	}
}
