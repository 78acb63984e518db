// A stand-in for the Unity engine: RenderTexture.
namespace UnityEngine
{
	// A render target that is never rendered to, of a plain size.
	public class RenderTexture : Texture
	{
		// The render target that ReadPixels reads from.
		public static RenderTexture active;

		public override int width
		{
			get { return 256; }
		}

		public override int height
		{
			get { return 256; }
		}
	}
}
