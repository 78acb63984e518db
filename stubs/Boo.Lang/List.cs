// Replaces Boo.Lang.List<T> of UnityScript's runtime.
namespace Boo.Lang
{
	public class List<T> : System.Collections.Generic.List<T>
	{
	}
}
