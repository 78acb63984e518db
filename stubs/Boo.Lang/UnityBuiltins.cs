// Replaces UnityScript.Lang.UnityBuiltins of UnityScript's runtime.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
	}
}
