// A stand-in for the Unity engine: LensFlare.
namespace UnityEngine
{
	public class LensFlare : Behaviour
	{
		public float brightness = 1f;
	}
}
