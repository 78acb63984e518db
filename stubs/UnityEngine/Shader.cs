// A stand-in for the Unity engine: Shader.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		internal static Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		internal static HashSet<string> keywords = new HashSet<string>();

		// Every name gives a shader of that name, the same one each time.
		public static Shader Find(string name)
		{
			Shader shader;
			if (!found.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				found[name] = shader;
			}
			return shader;
		}

		public static void EnableKeyword(string keyword)
		{
			keywords.Add(keyword);
		}

		public static void DisableKeyword(string keyword)
		{
			keywords.Remove(keyword);
		}
	}
}
