// A stand-in for the Unity engine: EventType.
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		KeyDown = 4,
		Repaint = 7,
		Used = 12,
		mouseUp = 1
	}
}
