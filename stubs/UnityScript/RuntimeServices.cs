// Stand-in for the Boo runtime (Boo.Lang.Runtime.RuntimeServices): not the vendor's code; written from the game's calls.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }

		public static int UnboxInt32(object value) { return Convert.ToInt32(value); }

		// Value equality; boxed numbers of different types compare by value.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null) return lhs == rhs;
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
			return value;
		}

		static bool IsNumber(object o)
		{
			return o is int || o is long || o is short || o is byte || o is sbyte || o is uint || o is ulong || o is ushort
				|| o is float || o is double || o is decimal;
		}
	}
}

