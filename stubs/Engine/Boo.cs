// Stand-in for Boo's runtime (Boo.Lang.Runtime), which is not served on NuGet: the helpers that
// the scripts converted from UnityScript call, doing the same work.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static Array AddArrays(Type elementType, Array first, Array second)
		{
			Array result = Array.CreateInstance(elementType, first.Length + second.Length);
			Array.Copy(first, result, first.Length);
			Array.Copy(second, 0, result, first.Length, second.Length);
			return result;
		}

		public static bool EqualityOperator(object a, object b)
		{
			return Equals(a, b);
		}

		public static bool UnboxBoolean(object value)
		{
			return Convert.ToBoolean(value);
		}

		public static object Coerce(object value, Type type)
		{
			return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
		}
	}
}
