// Replaces UnityScript.Lang.UnityBuiltins of UnityScript's runtime: the global functions of UnityScript.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(int value)
		{
			return value;
		}

		// The whole part of value, as a cast does.
		public static int parseInt(float value)
		{
			return (int)value;
		}

		public static int parseInt(string value)
		{
			return int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
