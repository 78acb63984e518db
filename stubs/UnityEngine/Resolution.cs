// A stand-in for the Unity engine: Resolution.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width;

		public int height;

		internal Resolution(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
