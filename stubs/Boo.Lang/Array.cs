// Replaces UnityScript.Lang.Array of UnityScript's runtime.
namespace UnityScript.Lang
{
	public class Array
	{
	}
}
