// A stand-in for the Unity engine: Material.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();
		private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public int renderQueue = 2000;

		internal Material()
		{
			name = "Default-Material";
		}

		/// <summary>
		/// The shader argument is ignored in this stub, so the material gets no shader or shader
		/// properties, unlike Unity, where the new material uses that shader.
		/// </summary>
		public Material(Shader shader)
		{
			name = "";
		}

		public Material(Material source)
		{
			renderQueue = source.renderQueue;
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		// Without real shaders, a material has the usual colour and texture, and whatever was set on it.
		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color" || propertyName == "_MainTex" || colors.ContainsKey(propertyName)
				|| textures.ContainsKey(propertyName);
		}

		public void SetColor(string propertyName, Color value)
		{
			colors[propertyName] = value;
		}

		public Color GetColor(string propertyName)
		{
			Color value;
			return colors.TryGetValue(propertyName, out value) ? value : Color.white;
		}

		private void SetTexture(string propertyName, Texture value)
		{
			textures[propertyName] = value;
		}

		private Texture GetTexture(string propertyName)
		{
			Texture value;
			return textures.TryGetValue(propertyName, out value) ? value : null;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		private Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 value;
			return offsets.TryGetValue(propertyName, out value) ? value : Vector2.zero;
		}
	}
}
