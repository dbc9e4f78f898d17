// Stand-in for UnityScript's runtime (UnityScript.Lang), which is not served on NuGet: enumerates
// what an object holds, as the scripts converted from UnityScript expect.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// A LitJson object node gives its entries as KeyValuePair<string, JsonData>; anything else
		// (a Transform gives its children) is enumerated as it is.
		public static IEnumerator GetEnumerator(object value)
		{
			JsonData node = value as JsonData;
			if (node != null && node.IsObject)
				return node.Keys.Select(key => new KeyValuePair<string, JsonData>(key, node[key])).ToList().GetEnumerator();
			return ((IEnumerable) value).GetEnumerator();
		}

		// Writes an element back to the collection; the collections enumerated here need nothing
		// written back.
		public static void Update(IEnumerator enumerator, object value)
		{
		}
	}
}
