// A stand-in for the Unity engine: Renderer.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] shared = new Material[0];
		private bool instanced;

		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;

		// Nothing is drawn: a renderer counts as visible while it is enabled.
		public bool isVisible
		{
			get { return enabled; }
		}

		// Centred on the transform, as large as its scale.
		public Bounds bounds
		{
			get { return new Bounds(transform.position, transform.localScale); }
		}

		internal Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set
			{
				shared = new Material[] { value };
				instanced = false;
			}
		}

		internal Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
			set
			{
				shared = value == null ? new Material[0] : (Material[])value.Clone();
				instanced = false;
			}
		}

		// The first access makes the renderer's own copies, as the engine does.
		public Material material
		{
			get
			{
				Instance();
				if (shared.Length == 0)
				{
					shared = new Material[] { new Material() };
				}
				return shared[0];
			}
			set
			{
				sharedMaterial = value;
				instanced = true;
			}
		}

		public Material[] materials
		{
			get
			{
				Instance();
				return (Material[])shared.Clone();
			}
			set
			{
				sharedMaterials = value;
				instanced = true;
			}
		}

		private void Instance()
		{
			if (instanced)
			{
				return;
			}
			for (int i = 0; i < shared.Length; i++)
			{
				if (shared[i] != null)
				{
					shared[i] = new Material(shared[i]);
					shared[i].name = shared[i].name + " (Instance)";
				}
			}
			instanced = true;
		}
	}
}
