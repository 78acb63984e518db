/*
 * Draws the dragged item's name under the cursor while a tool is selected and the left button is
 * held. Releasing the button clears the shared selection flag.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class DragDrop : MonoBehaviour
{
	[System.NonSerialized]
	public static GameObject item;

	[System.NonSerialized]
	public static bool toolSelected;

	private bool mouseDown;

	private float rightdown;

	static DragDrop()
	{
	}

	public virtual void CaptureMouse()
	{
		if (Input.GetMouseButtonDown(0))
		{
			this.mouseDown = true;
		}
		bool mouseReleased = Input.GetMouseButtonUp(0);
		if (mouseReleased && this.mouseDown)
		{
			this.mouseDown = false;
			DragDrop.toolSelected = false;
		}
	}

	public virtual void Update()
	{
		this.CaptureMouse();
	}

	public virtual void OnGUI()
	{
		if (DragDrop.toolSelected && this.mouseDown)
		{
			GUI.depth = 10;
			Vector3 mousePos = Input.mousePosition;
			// Converts the bottom-up mouse y to GUI's top-down y. For example, a mouse at (100,
			// 50) on a 600-pixel-high screen gives a 60x60 box at (75, 525).
			Rect itemRect = new Rect(mousePos.x - 25f, Screen.height - mousePos.y - 25f, 60f, 60f);
			GUI.Label(itemRect, DragDrop.item.name);
		}
	}

	public virtual void Main()
	{
	}
}
