// Stand-in for the Boo runtime helpers (Boo.Lang.Runtime.RuntimeServices) that code compiled from UnityScript calls.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		/// <summary>String concatenation when either side is a string, else numeric addition.</summary>
		public static string op_Addition(string a, string b) { return a + b; }
		public static string op_Addition(string a, object b) { return a + Text(b); }
		public static string op_Addition(object a, string b) { return Text(a) + b; }
		public static object op_Addition(object a, object b) {
			if (a is string || b is string) return Text(a) + Text(b);
			if (a is int && b is int) return (int)a + (int)b;
			return Convert.ToDouble(a, CultureInfo.InvariantCulture) + Convert.ToDouble(b, CultureInfo.InvariantCulture);
		}
		static string Text(object o) {
			return o is IFormattable ? ((IFormattable)o).ToString(null, CultureInfo.InvariantCulture) : "" + o;
		}
		public static bool EqualityOperator(object a, object b) { return Equals(a, b); }
		public static object Coerce(object value, Type type) {
			if (value == null || type.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
