// A stand-in for the Unity engine: LineRenderer.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		internal float startWidth = 1f;
		internal float endWidth = 1f;
		internal Color startColor = Color.white;
		internal Color endColor = Color.white;

		public bool useWorldSpace = true;

		public void SetVertexCount(int count)
		{
			System.Array.Resize(ref positions, count < 0 ? 0 : count);
		}

		// The engine only logs an index out of range; so does nothing here.
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= 0 && index < positions.Length)
			{
				positions[index] = position;
			}
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}
	}
}
