// A stand-in for the Unity engine: Screen.
namespace UnityEngine
{
	public static class Screen
	{
		static int w = 1280;
		static int h = 720;

		public static int width
		{
			get { return w; }
		}

		public static int height
		{
			get { return h; }
		}

		public static bool fullScreen;

		public static bool lockCursor;

		// The modes a display offers, smallest first.
		public static Resolution[] resolutions
		{
			get
			{
				return new Resolution[]
				{
					new Resolution(800, 600),
					new Resolution(1024, 768),
					new Resolution(1280, 720),
					new Resolution(1280, 1024),
					new Resolution(1600, 900),
					new Resolution(1920, 1080)
				};
			}
		}

		// The desktop's mode.
		public static Resolution currentResolution
		{
			get { return new Resolution(1920, 1080); }
		}

		// The game and the host set the size of the screen here.
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			w = width;
			h = height;
			fullScreen = fullscreen;
		}
	}
}
