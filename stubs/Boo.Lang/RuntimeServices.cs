// Replaces Boo.Lang.Runtime.RuntimeServices of UnityScript's runtime.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
	}
}
