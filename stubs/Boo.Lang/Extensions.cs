// Replaces UnityScript.Lang.Extensions of UnityScript's runtime.
namespace UnityScript.Lang
{
	public static class Extensions
	{
	}
}
