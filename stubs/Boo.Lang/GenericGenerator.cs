// Stand-in for Boo.Lang.GenericGenerator<T>, the base of the generators that UnityScript compiles
// coroutines into: an enumerable whose enumerator the subclass writes.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
