// A stand-in for the Unity engine: ExecuteInEditModeAttribute.
namespace UnityEngine
{
	public class ExecuteInEditModeAttribute : System.Attribute
	{
	}
}
