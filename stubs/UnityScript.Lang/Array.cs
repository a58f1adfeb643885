// Stand-in for UnityScript.Lang.Array, the UnityScript runtime's growable list of objects.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : List<object>
	{
	}
}
