// A stand-in for the Unity engine: Time. Each frame of the loop lasts a fixed 1/60 s of real time.
namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameLength = 1f / 60f;

		internal static float gameTime;
		internal static float frameDelta;
		internal static float realTime;
		internal static int frames;
		internal static bool inFixedStep;
		static float scale = 1f;
		static float fixedDelta = 0.02f;

		public static float time
		{
			get { return gameTime; }
		}

		public static float deltaTime
		{
			get { return inFixedStep ? fixedDelta : frameDelta; }
		}

		public static float unscaledDeltaTime
		{
			// A constant here, where Unity measures the time each frame really took.
			get { return FrameLength; }
		}

		public static float fixedDeltaTime
		{
			get { return fixedDelta; }
			set { fixedDelta = value; }
		}

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}

		public static int frameCount
		{
			get { return frames; }
		}

		public static float realtimeSinceStartup
		{
			get { return realTime; }
		}

		internal static void Reset()
		{
			gameTime = 0f;
			frameDelta = 0f;
			realTime = 0f;
			frames = 0;
			inFixedStep = false;
			scale = 1f;
			fixedDelta = 0.02f;
		}
	}
}
