// A stand-in for the Unity engine: GUITexture.
namespace UnityEngine
{
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}
}
