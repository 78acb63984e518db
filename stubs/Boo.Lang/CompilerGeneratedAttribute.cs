// Replaces Boo.Lang.Compiler's namespace of UnityScript's runtime.
namespace Boo.Lang.Compiler
{
	public class CompilerGeneratedAttribute : System.Attribute
	{
	}
}
