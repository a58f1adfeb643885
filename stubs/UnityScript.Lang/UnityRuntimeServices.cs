// Stand-in for UnityScript.Lang.UnityRuntimeServices: the enumeration of a UnityScript for-in loop,
// and Update, which writes the loop variable's new value back into a list.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		class ListEnumerator : IEnumerator
		{
			public IList list;
			public int index = -1;
			public object Current { get { return list[index]; } }
			public bool MoveNext() { return ++index < list.Count; }
			public void Reset() { index = -1; }
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj is IList) return new ListEnumerator { list = (IList)obj };
			return ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator e, object newValue)
		{
			ListEnumerator le = e as ListEnumerator;
			if (le != null && le.index >= 0 && le.index < le.list.Count && !Equals(le.list[le.index], newValue)) le.list[le.index] = newValue;
		}
	}
}
