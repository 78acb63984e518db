// A stand-in for the Unity engine: QualitySettings.
namespace UnityEngine
{
	public static class QualitySettings
	{
		// The six levels of the engine's default list, Fastest (0) to Fantastic (5), kept between runs in the player prefs
		// as the engine keeps them.
		public static int GetQualityLevel()
		{
			return PlayerPrefs.GetInt("UnityGraphicsQuality", 5);
		}

		public static void IncreaseLevel()
		{
			if (GetQualityLevel() < 5)
			{
				PlayerPrefs.SetInt("UnityGraphicsQuality", GetQualityLevel() + 1);
			}
		}

		public static void DecreaseLevel()
		{
			if (GetQualityLevel() > 0)
			{
				PlayerPrefs.SetInt("UnityGraphicsQuality", GetQualityLevel() - 1);
			}
		}
	}
}
