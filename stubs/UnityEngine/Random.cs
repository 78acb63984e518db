// A stand-in for the Unity engine: Random.
namespace UnityEngine
{
	public static class Random
	{
		private static int s_Seed = System.Environment.TickCount;
		private static System.Random s_Random = new System.Random(s_Seed);

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				s_Seed = value;
				s_Random = new System.Random(value);
			}
		}

		// 0 to 1, both inclusive.
		public static float value
		{
			get { return (float)(s_Random.Next(0, 16777217) / 16777216.0); }
		}

		// min and max are both inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// max is exclusive; when max is below min the result lies in (max, min].
		public static int Range(int min, int max)
		{
			if (min < max)
			{
				return min + s_Random.Next(max - min);
			}
			if (min > max)
			{
				return min - s_Random.Next(min - max);
			}
			return min;
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
					{
						return v;
					}
				}
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					float sqr = v.sqrMagnitude;
					if (sqr <= 1f && sqr > 1E-06f)
					{
						return v / (float)System.Math.Sqrt(sqr);
					}
				}
			}
		}
	}
}
