// A stand-in for the Unity engine: Resources. It answers with the assets the host registered (Engine.RegisterResource).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		// As in the engine, a resource's path is found whatever its letters' case.
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset) && asset && systemTypeInstance.IsInstanceOfType(asset))
			{
				return asset;
			}
			return null;
		}

		public static Object[] LoadAll(string path)
		{
			return LoadAll(path, typeof(Object));
		}

		// Everything registered at the path or in the folder below it.
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string folder = path.TrimEnd('/') + "/";
			List<Object> found = new List<Object>();
			foreach (KeyValuePair<string, Object> pair in assets)
			{
				bool inside = pair.Key == path || path == "" || pair.Key.StartsWith(folder, StringComparison.Ordinal);
				if (inside && pair.Value && systemTypeInstance.IsInstanceOfType(pair.Value))
				{
					found.Add(pair.Value);
				}
			}
			Array result = Array.CreateInstance(systemTypeInstance, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}
	}
}
