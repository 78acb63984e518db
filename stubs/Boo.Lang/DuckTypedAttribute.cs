// Replaces Boo.Lang.DuckTypedAttribute of UnityScript's runtime.
namespace Boo.Lang
{
	public class DuckTypedAttribute : System.Attribute
	{
	}
}
