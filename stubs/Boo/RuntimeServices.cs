// Stand-in for Boo.Lang.Runtime.RuntimeServices, the helpers Boo-compiled code calls (Boo 0.9 runtime library).
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		static bool is_number(object o) {
			TypeCode c = Convert.GetTypeCode(o);
			return c >= TypeCode.SByte && c <= TypeCode.Decimal;
		}

		static bool is_float(object o) {
			TypeCode c = Convert.GetTypeCode(o);
			return c == TypeCode.Single || c == TypeCode.Double;
		}

		public static object Coerce(object value, Type toType) {
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType, inv);
			return value;
		}

		public static bool ToBool(object value) {
			if (value == null) return false;
			if (value is bool) return (bool)value;
			if (value is string) return ((string)value).Length != 0;
			if (is_number(value)) return Convert.ToDouble(value, inv) != 0;
			return true;
		}

		// A null value throws, as in Boo: callers rely on a missing key failing.
		public static int UnboxInt32(object value) { return ((IConvertible)value).ToInt32(inv); }
		public static float UnboxSingle(object value) { return ((IConvertible)value).ToSingle(inv); }
		public static bool UnboxBoolean(object value) { return ((IConvertible)value).ToBoolean(inv); }
		public static ulong UnboxUInt64(object value) { return ((IConvertible)value).ToUInt64(inv); }

		public static bool EqualityOperator(object lhs, object rhs) {
			if (lhs == rhs) return true;
			if (lhs == null || rhs == null) return false;
			if (is_number(lhs) && is_number(rhs)) {
				if (is_float(lhs) || is_float(rhs)) return Convert.ToDouble(lhs, inv) == Convert.ToDouble(rhs, inv);
				return Convert.ToDecimal(lhs, inv) == Convert.ToDecimal(rhs, inv);
			}
			return lhs.Equals(rhs);
		}

		public static int NormalizeArrayIndex(Array array, int index) {
			return index < 0 ? index + array.Length : index;
		}

		public static IEnumerable GetEnumerable(object enumerable) {
			if (enumerable == null) throw new ArgumentNullException(nameof(enumerable));
			return (IEnumerable)enumerable;
		}

		// The arguments may be a value-type array (int[]), so they are boxed one by one.
		public static string op_Modulus(string format, IEnumerable args) {
			var items = new System.Collections.Generic.List<object>();
			foreach (object o in args) items.Add(o);
			return string.Format(format, items.ToArray());
		}
	}
}
