// A stand-in for the Unity engine: Texture2D.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
