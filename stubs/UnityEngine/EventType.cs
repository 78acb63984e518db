// A stand-in for the Unity engine: EventType.
namespace UnityEngine
{
	public enum EventType
	{
	}
}
