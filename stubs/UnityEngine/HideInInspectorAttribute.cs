// A stand-in for the Unity engine: HideInInspectorAttribute.
namespace UnityEngine
{
	public class HideInInspectorAttribute : System.Attribute
	{
	}
}
