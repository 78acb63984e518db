// A stand-in for the Unity engine: Event.
namespace UnityEngine
{
	// The one event of a frame's OnGUI pass: KeyDown when the host pressed a key this frame,
	// MouseUp when it released a mouse button, Repaint otherwise.
	public class Event
	{
		static Event now = new Event();

		public static Event current
		{
			get { return now; }
		}

		public EventType type = EventType.Repaint;

		public KeyCode keyCode;

		// GUI space: y counts down from the top of the screen.
		public Vector2 mousePosition;

		public bool isMouse
		{
			get { return type == EventType.MouseDown || type == EventType.MouseUp; }
		}

		// Called by GUI.BeginFrame.
		internal static void BeginFrame()
		{
			Event e = new Event();
			Vector3 mouse = Input.mousePosition;
			e.mousePosition = new Vector2(mouse.x, Screen.height - mouse.y);
			e.keyCode = Input.FirstKeyDown();
			if (e.keyCode != KeyCode.None)
			{
				e.type = EventType.KeyDown;
			}
			else if (Input.AnyMouseUp())
			{
				e.type = EventType.MouseUp;
			}
			now = e;
		}
	}
}
