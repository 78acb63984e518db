// A stand-in for the Unity engine: MovieTexture.
namespace UnityEngine
{
	public class MovieTexture : Texture
	{
	}
}
