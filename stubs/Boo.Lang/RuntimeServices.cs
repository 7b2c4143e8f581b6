// Stand-in for Boo.Lang.Runtime (the compiled-UnityScript runtime): the dynamic helpers the converted scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// UnityScript's == on untyped values: null-safe Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null) return rhs == null;
			if (rhs == null) return false;
			return lhs.Equals(rhs);
		}

		// A dynamic cast: null stays null, a value of the type is returned as is, anything else is converted.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value);
		}
	}
}
