// Replaces UnityScript.Lang.UnityRuntimeServices of UnityScript's runtime: the late-bound calls and the
// for-in loops of UnityScript scripts.
using System;
using System.Collections;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public static partial class UnityRuntimeServices
	{
		// A for-in loop: a list is walked so that the loop variable can be written back (see Update),
		// any other enumerable through its own enumerator; null walks nothing.
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null)
			{
				return new object[0].GetEnumerator();
			}
			IList list = obj as IList;
			if (list != null)
			{
				return new ListUpdateableEnumerator(list);
			}
			IEnumerable enumerable = obj as IEnumerable;
			if (enumerable != null)
			{
				return enumerable.GetEnumerator();
			}
			IEnumerator enumerator = obj as IEnumerator;
			if (enumerator != null)
			{
				return enumerator;
			}
			throw new ArgumentException(obj.GetType().FullName + " is not enumerable.");
		}

		// The loop variable of a for-in loop over a list was assigned: store it back in the list.
		public static void Update(IEnumerator enumerator, object newValue)
		{
			ListUpdateableEnumerator updateable = enumerator as ListUpdateableEnumerator;
			if (updateable != null)
			{
				updateable.Update(newValue);
			}
		}

		// A late-bound call; a coroutine method called on a script is started as a coroutine, as Unity does.
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			object result = RuntimeServices.Invoke(target, name, args);
			if (result is IEnumerator && !(target is Type) && scriptBaseType.IsInstanceOfType(target))
			{
				return RuntimeServices.Invoke(target, "StartCoroutine", new object[] { result });
			}
			return result;
		}

		// A late-bound read; builtin arrays and strings also answer UnityScript's "length".
		public static object GetProperty(object target, string name)
		{
			if (name == "length")
			{
				System.Array array = target as System.Array;
				if (array != null)
				{
					return array.Length;
				}
				string text = target as string;
				if (text != null)
				{
					return text.Length;
				}
			}
			return RuntimeServices.GetProperty(target, name);
		}

		// After a member of a struct reached through a late-bound access was changed, store the struct back
		// on its owner; stops at the first change that is not a struct (a reference needs nothing stored back).
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes)
			{
				if (change.Value == null || !change.Value.GetType().IsValueType)
				{
					break;
				}
				change.Propagate();
			}
		}
	}
}
