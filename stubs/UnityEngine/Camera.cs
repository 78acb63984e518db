// A stand-in for the Unity engine: Camera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;
		public RenderingPath renderingPath = RenderingPath.Forward;

		// The first enabled camera on an object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				GameObject[] tagged = GameObject.FindGameObjectsWithTag("MainCamera");
				for (int i = 0; i < tagged.Length; i++)
				{
					Camera camera = tagged[i].GetComponent<Camera>();
					if (camera != null && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		/// <summary>
		/// Always measured against the Screen size, even when targetTexture is set, whereas Unity
		/// measures against the target texture's size in that case.
		/// </summary>
		public float pixelWidth
		{
			get { return rect.width * Screen.width; }
		}

		public float pixelHeight
		{
			get { return rect.height * Screen.height; }
		}

		// Nothing is drawn.
		public void Render()
		{
		}

		// Viewport point (0..1 across the camera's rect, z the distance in front) of a world point.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Quaternion r = transform.rotation;
			Vector3 local = new Quaternion(-r.x, -r.y, -r.z, r.w) * (position - transform.position);
			float halfHeight = HalfHeight(local.z);
			float halfWidth = halfHeight * Aspect();
			return new Vector3(0.5f + 0.5f * local.x / halfWidth, 0.5f + 0.5f * local.y / halfHeight, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 viewport = WorldToViewportPoint(position);
			return new Vector3(rect.x * Screen.width + viewport.x * pixelWidth, rect.y * Screen.height + viewport.y * pixelHeight, viewport.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorld(position, nearClipPlane);
			Vector3 far = ScreenToWorld(position, nearClipPlane + 1f);
			return new Ray(near, (far - near).normalized);
		}

		private Vector3 ScreenToWorld(Vector3 position, float distance)
		{
			float vx = (position.x - rect.x * Screen.width) / pixelWidth;
			float vy = (position.y - rect.y * Screen.height) / pixelHeight;
			float halfHeight = HalfHeight(distance);
			float halfWidth = halfHeight * Aspect();
			Vector3 local = new Vector3((vx * 2f - 1f) * halfWidth, (vy * 2f - 1f) * halfHeight, distance);
			return transform.position + transform.rotation * local;
		}

		// Half the height of the view at a distance in front of the camera.
		private float HalfHeight(float distance)
		{
			if (orthographic)
			{
				return orthographicSize;
			}
			return distance * (float)System.Math.Tan(fieldOfView * 0.5 * System.Math.PI / 180.0);
		}

		private float Aspect()
		{
			return pixelWidth / pixelHeight;
		}
	}
}
