// A working replacement of the ES2 save library that the game calls: Save, Load, LoadArray and Exists on
// "file?tag=Name" paths. A relative file lies under Application.persistentDataPath. One file holds many tags,
// one line a tag: the tag, the type and the value(s), split by tabs (arrays give one field an element).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class ES2
{
	// A saved Transform: world position, world rotation and local scale.
	class TransformData
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 scale;
	}

	public static void Save<T>(T data, string identifier)
	{
		string file;
		string tag;
		Split(identifier, out file, out tag);
		Dictionary<string, string> tags = ReadFile(file);
		tags[tag] = Encode(data);
		WriteFile(file, tags);
	}

	public static T Load<T>(string identifier)
	{
		object value = Read(identifier);
		if (typeof(T) == typeof(Transform) && value is TransformData)
		{
			GameObject go = new GameObject();
			Apply((TransformData)value, go.transform);
			return (T)(object)go.transform;
		}
		return Convert<T>(value, identifier);
	}

	// Loads a saved Transform into the given Transform, or into the given GameObject's transform.
	public static T Load<T>(string identifier, T obj) where T : class
	{
		object value = Read(identifier);
		Transform target = obj as Transform;
		if (target == null && obj is GameObject)
		{
			target = ((GameObject)(object)obj).transform;
		}
		if (!(value is TransformData) || target == null)
		{
			throw new InvalidCastException("ES2: " + identifier + " holds no Transform to load into a " + typeof(T).Name + ".");
		}
		Apply((TransformData)value, target);
		return obj;
	}

	public static T[] LoadArray<T>(string identifier)
	{
		System.Array array = Read(identifier) as System.Array;
		if (array == null)
		{
			throw new InvalidCastException("ES2: " + identifier + " holds no array.");
		}
		T[] result = new T[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			result[i] = Convert<T>(array.GetValue(i), identifier);
		}
		return result;
	}

	// True when the file exists, or, for "file?tag=Name", when the file holds that tag.
	public static bool Exists(string identifier)
	{
		string file;
		string tag;
		Split(identifier, out file, out tag);
		if (tag == null)
		{
			return File.Exists(file);
		}
		return ReadFile(file).ContainsKey(tag);
	}

	static object Read(string identifier)
	{
		string file;
		string tag;
		Split(identifier, out file, out tag);
		if (!File.Exists(file))
		{
			throw new FileNotFoundException("ES2: no file " + file + ".", file);
		}
		string line;
		if (tag == null || !ReadFile(file).TryGetValue(tag, out line))
		{
			throw new KeyNotFoundException("ES2: no tag " + tag + " in " + file + ".");
		}
		return Decode(line);
	}

	static void Split(string identifier, out string file, out string tag)
	{
		int at = identifier.IndexOf("?tag=", StringComparison.Ordinal);
		file = at < 0 ? identifier : identifier.Substring(0, at);
		tag = at < 0 ? null : identifier.Substring(at + 5);
		if (!Path.IsPathRooted(file))
		{
			file = Path.Combine(Application.persistentDataPath, file);
		}
	}

	// Tag -> the rest of its line (type and values).
	static Dictionary<string, string> ReadFile(string file)
	{
		Dictionary<string, string> tags = new Dictionary<string, string>();
		if (File.Exists(file))
		{
			foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0)
				{
					tags[Unescape(line.Substring(0, tab))] = line.Substring(tab + 1);
				}
			}
		}
		return tags;
	}

	static void WriteFile(string file, Dictionary<string, string> tags)
	{
		string folder = Path.GetDirectoryName(file);
		if (!string.IsNullOrEmpty(folder))
		{
			Directory.CreateDirectory(folder);
		}
		StringBuilder text = new StringBuilder();
		foreach (KeyValuePair<string, string> pair in tags)
		{
			text.Append(Escape(pair.Key)).Append('\t').Append(pair.Value).Append('\n');
		}
		File.WriteAllText(file, text.ToString(), Encoding.UTF8);
	}

	static string Encode(object data)
	{
		if (data is Transform)
		{
			Transform t = (Transform)data;
			return "Transform\t" + Join(t.position) + "\t" + Join(t.rotation) + "\t" + Join(t.localScale);
		}
		System.Array array = data as System.Array;
		if (array != null)
		{
			string elementType = TypeName(array.GetType().GetElementType());
			StringBuilder text = new StringBuilder(elementType + "[]");
			foreach (object element in array)
			{
				text.Append('\t').Append(Value(element, elementType));
			}
			return text.ToString();
		}
		string type = data == null ? "string" : TypeName(data.GetType());
		return type + "\t" + Value(data, type);
	}

	static string TypeName(Type type)
	{
		// Only int, float, bool, string, Vector2, Vector3 and Quaternion values (and arrays of
		// them) can be saved in this stub, and any other type, such as Color, throws
		// NotSupportedException, whereas ES2 itself saves many more .NET and Unity types.
		if (type == typeof(int) || type == typeof(float) || type == typeof(bool) || type == typeof(string)
			|| type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Quaternion))
		{
			return type.Name;
		}
		throw new NotSupportedException("ES2: cannot save a " + type.Name + ".");
	}

	static string Value(object value, string type)
	{
		switch (type)
		{
			case "Int32":
				return ((int)value).ToString(CultureInfo.InvariantCulture);
			case "Single":
				return ((float)value).ToString("R", CultureInfo.InvariantCulture);
			case "Boolean":
				return (bool)value ? "True" : "False";
			case "Vector2":
				Vector2 v = (Vector2)value;
				return Number(v.x) + " " + Number(v.y);
			case "Vector3":
				return Join((Vector3)value);
			case "Quaternion":
				return Join((Quaternion)value);
			default:
				return value == null ? "\\0" : Escape((string)value);
		}
	}

	static object Decode(string line)
	{
		string[] fields = line.Split('\t');
		string type = fields[0];
		if (type == "Transform")
		{
			TransformData data = new TransformData();
			data.position = (Vector3)Parse(fields[1], "Vector3");
			data.rotation = (Quaternion)Parse(fields[2], "Quaternion");
			data.scale = (Vector3)Parse(fields[3], "Vector3");
			return data;
		}
		if (type.EndsWith("[]"))
		{
			string elementType = type.Substring(0, type.Length - 2);
			System.Array array = System.Array.CreateInstance(ClrType(elementType), fields.Length - 1);
			for (int i = 1; i < fields.Length; i++)
			{
				array.SetValue(Parse(fields[i], elementType), i - 1);
			}
			return array;
		}
		return Parse(fields[1], type);
	}

	static Type ClrType(string type)
	{
		switch (type)
		{
			case "Int32": return typeof(int);
			case "Single": return typeof(float);
			case "Boolean": return typeof(bool);
			case "Vector2": return typeof(Vector2);
			case "Vector3": return typeof(Vector3);
			case "Quaternion": return typeof(Quaternion);
			default: return typeof(string);
		}
	}

	static object Parse(string text, string type)
	{
		string[] n = text.Split(' ');
		switch (type)
		{
			case "Int32":
				return int.Parse(text, CultureInfo.InvariantCulture);
			case "Single":
				return float.Parse(text, CultureInfo.InvariantCulture);
			case "Boolean":
				return text == "True";
			case "Vector2":
				return new Vector2(Float(n[0]), Float(n[1]));
			case "Vector3":
				return new Vector3(Float(n[0]), Float(n[1]), Float(n[2]));
			case "Quaternion":
				return new Quaternion(Float(n[0]), Float(n[1]), Float(n[2]), Float(n[3]));
			default:
				return text == "\\0" ? null : Unescape(text);
		}
	}

	// A stored value read back as T: the same type, or a plain number, bool or string changed to another.
	static T Convert<T>(object value, string identifier)
	{
		if (value == null || value is T)
		{
			return (T)value;
		}
		if (value is IConvertible && (typeof(T).IsPrimitive || typeof(T) == typeof(string)))
		{
			return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
		throw new InvalidCastException("ES2: " + identifier + " holds a " + value.GetType().Name + ", not a " + typeof(T).Name + ".");
	}

	static void Apply(TransformData data, Transform target)
	{
		target.position = data.position;
		target.rotation = data.rotation;
		target.localScale = data.scale;
	}

	static string Join(Vector3 v)
	{
		return Number(v.x) + " " + Number(v.y) + " " + Number(v.z);
	}

	static string Join(Quaternion q)
	{
		return Number(q.x) + " " + Number(q.y) + " " + Number(q.z) + " " + Number(q.w);
	}

	static string Number(float f)
	{
		return f.ToString("R", CultureInfo.InvariantCulture);
	}

	static float Float(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static string Escape(string text)
	{
		return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
	}

	static string Unescape(string text)
	{
		StringBuilder result = new StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '\\' && i + 1 < text.Length)
			{
				i++;
				c = text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i];
			}
			result.Append(c);
		}
		return result.ToString();
	}
}
