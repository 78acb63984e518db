// Replaces UnityScript.Lang.Extensions of UnityScript's runtime: the "length" of builtin arrays and strings.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array a)
		{
			return a.Length;
		}

		public static int get_length(string s)
		{
			return s.Length;
		}
	}
}
