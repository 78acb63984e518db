// A stand-in for the Unity engine: MonoBehaviour.
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
	}
}
