// A stand-in for the Unity engine: AddComponentMenuAttribute.
namespace UnityEngine
{
	public class AddComponentMenuAttribute : System.Attribute
	{
		public AddComponentMenuAttribute(string menuName)
		{
		}
	}
}
