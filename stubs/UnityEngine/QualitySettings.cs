// A stand-in for the Unity engine: QualitySettings.
namespace UnityEngine
{
	public static class QualitySettings
	{
		// The six levels of the engine's default list, Fastest (0) to Fantastic (5).
		private static int level = 5;

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void IncreaseLevel()
		{
			if (level < 5)
			{
				level++;
			}
		}

		public static void DecreaseLevel()
		{
			if (level > 0)
			{
				level--;
			}
		}
	}
}
