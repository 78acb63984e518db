// Replaces UnityScript's namespace of UnityScript's runtime.
namespace UnityScript
{
	public static class Builtins
	{
	}
}
