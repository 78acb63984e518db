// Replaces UnityScript.Lang.ListUpdateableEnumerator of UnityScript's runtime: walks a list and can write
// the current element back.
using System.Collections;

namespace UnityScript.Lang
{
	public class ListUpdateableEnumerator : IEnumerator
	{
		readonly IList _list;

		int _index = -1;

		public ListUpdateableEnumerator(IList list)
		{
			_list = list;
		}

		public object Current
		{
			get { return _list[_index]; }
		}

		public bool MoveNext()
		{
			_index++;
			return _index < _list.Count;
		}

		public void Reset()
		{
			_index = -1;
		}

		public void Update(object newValue)
		{
			_list[_index] = newValue;
		}
	}
}
