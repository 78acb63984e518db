// Replaces UnityScript.Lang.UnityRuntimeServices of UnityScript's runtime.
namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
	}
}
