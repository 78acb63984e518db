// A stand-in for the Unity engine: RequireComponentAttribute.
namespace UnityEngine
{
	public class RequireComponentAttribute : System.Attribute
	{
		public System.Type m_Type0;

		public RequireComponentAttribute(System.Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
