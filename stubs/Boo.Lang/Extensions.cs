// Replaces UnityScript.Lang.Extensions of UnityScript's runtime: the "length" of builtin arrays.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array a)
		{
			return a.Length;
		}
	}
}
