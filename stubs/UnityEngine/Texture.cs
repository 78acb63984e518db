// A stand-in for the Unity engine: Texture.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width
		{
			get { return 0; }
		}

		public virtual int height
		{
			get { return 0; }
		}
	}
}
