// Replaces UnityScript.Lang.UnityBuiltins of UnityScript's runtime: the global functions of UnityScript.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(int value)
		{
			return value;
		}
	}
}
