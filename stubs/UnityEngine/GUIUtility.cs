// A stand-in for the Unity engine: GUIUtility.
namespace UnityEngine
{
	public static class GUIUtility
	{
		/// <summary>
		/// The pivot is used as given, unlike Unity, which first unclips it out of the current GUI
		/// group.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 pivot = pivotPoint;
			Matrix4x4 m = Matrix4x4.TRS(pivot, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(pivot * -1f, Quaternion.identity, Vector3.one);
			GUI.matrix = m * GUI.matrix;
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector3 pivot = pivotPoint;
			Matrix4x4 m = Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(scale.x, scale.y, 1f)) * Matrix4x4.TRS(pivot * -1f, Quaternion.identity, Vector3.one);
			GUI.matrix = m * GUI.matrix;
		}
	}
}
