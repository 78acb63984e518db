// A stand-in for the Unity engine: RenderTexture.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
	}
}
