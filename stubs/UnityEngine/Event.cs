// A stand-in for the Unity engine: Event.
namespace UnityEngine
{
	public class Event
	{
	}
}
