// Replaces UnityScript.Lang.Array of UnityScript's runtime: the dynamic, untyped list of JavaScript-style scripts.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		// As in JavaScript, new Array(n) makes an array of n empty (null) elements.
		public Array(int length)
		{
			for (int i = 0; i < length; i++)
			{
				InnerList.Add(null);
			}
		}

		public Array(params object[] items)
		{
			if (items != null)
			{
				InnerList.AddRange(items);
			}
		}

		public Array(IEnumerable items)
		{
			if (items != null)
			{
				foreach (object item in items)
				{
					InnerList.Add(item);
				}
			}
		}

		public static implicit operator Array(System.Array items)
		{
			return items == null ? null : new Array((IEnumerable)items);
		}

		// Null is a valid element.
		protected override void OnValidate(object value)
		{
		}

		// Setting past the end grows the array (padded with null), as in JavaScript.
		public object this[int index]
		{
			get { return InnerList[index]; }
			set
			{
				while (InnerList.Count <= index)
				{
					InnerList.Add(null);
				}
				InnerList[index] = value;
			}
		}

		// Setting a larger length pads with null; a smaller one cuts the tail off.
		public int length
		{
			get { return InnerList.Count; }
			set
			{
				if (value < InnerList.Count)
				{
					InnerList.RemoveRange(value, InnerList.Count - value);
				}
				while (InnerList.Count < value)
				{
					InnerList.Add(null);
				}
			}
		}

		public void Add(object value)
		{
			InnerList.Add(value);
		}

		public int Push(object value)
		{
			InnerList.Add(value);
			return InnerList.Count;
		}

		public int push(object value)
		{
			return Push(value);
		}

		public object Pop()
		{
			if (InnerList.Count == 0)
			{
				return null;
			}
			object last = InnerList[InnerList.Count - 1];
			InnerList.RemoveAt(InnerList.Count - 1);
			return last;
		}

		public object pop()
		{
			return Pop();
		}

		public object Shift()
		{
			if (InnerList.Count == 0)
			{
				return null;
			}
			object first = InnerList[0];
			InnerList.RemoveAt(0);
			return first;
		}

		public int Unshift(object value)
		{
			InnerList.Insert(0, value);
			return InnerList.Count;
		}

		public int unshift(object value)
		{
			return Unshift(value);
		}

		public void Remove(object value)
		{
			InnerList.Remove(value);
		}

		public void remove(object value)
		{
			Remove(value);
		}

		public void clear()
		{
			Clear();
		}

		// A new array of this array's elements followed by those of every collection given.
		public Array Concat(ICollection value, params ICollection[] items)
		{
			Array result = new Array((IEnumerable)InnerList);
			result.InnerList.AddRange(value);
			foreach (ICollection item in items)
			{
				result.InnerList.AddRange(item);
			}
			return result;
		}

		public Array concat(ICollection value, params ICollection[] items)
		{
			return Concat(value, items);
		}

		// Reverses the elements in place and returns this array.
		public Array Reverse()
		{
			InnerList.Reverse();
			return this;
		}

		// A typed System.Array of the elements, each converted to the element type.
		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, InnerList.Count);
			for (int i = 0; i < InnerList.Count; i++)
			{
				result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(InnerList[i], type), i);
			}
			return result;
		}

		public string Join(string separator)
		{
			string[] parts = new string[InnerList.Count];
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i] = InnerList[i] == null ? "" : InnerList[i].ToString();
			}
			return string.Join(separator, parts);
		}

		public override string ToString()
		{
			return Join(",");
		}
	}
}
