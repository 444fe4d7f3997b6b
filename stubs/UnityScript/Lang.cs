// Stand-in for the UnityScript runtime library (UnityScript.Lang) that code compiled from UnityScript calls:
// the growable Array, the length extension, parseInt and parseFloat.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang {
	/// <summary>UnityScript's growable list; setting the index just past the end appends.</summary>
	public class Array : CollectionBase, IEnumerable {
		public Array() { }
		public Array(IEnumerable items) { if (items != null) foreach (object o in items) InnerList.Add(o); }
		public Array(params object[] items) : this((IEnumerable)items) { }

		public object this[int index] {
			get { return InnerList[index]; }
			set { if (index == InnerList.Count) InnerList.Add(value); else InnerList[index] = value; }
		}
		public int length { get { return InnerList.Count; } set { while (InnerList.Count > value) InnerList.RemoveAt(InnerList.Count - 1); while (InnerList.Count < value) InnerList.Add(null); } }
		public int Length { get { return length; } }
		public int push(object value) { InnerList.Add(value); return InnerList.Count; }
		public int Push(object value) { return push(value); }
		public int Add(object value) { return push(value); }
		public object pop() { object o = InnerList[InnerList.Count - 1]; InnerList.RemoveAt(InnerList.Count - 1); return o; }
		public object Pop() { return pop(); }
		public object shift() { object o = InnerList[0]; InnerList.RemoveAt(0); return o; }
		public object Shift() { return shift(); }
		public void clear() { InnerList.Clear(); }
		public new void RemoveAt(int index) { InnerList.RemoveAt(index); }
		public System.Array ToBuiltin(Type type) {
			System.Array a = System.Array.CreateInstance(type, InnerList.Count);
			for (int i = 0; i < a.Length; i++) a.SetValue(InnerList[i], i);
			return a;
		}
	}

	public static class Extensions {
		public static int get_length(System.Array a) { return a.Length; }
		public static int get_length(string s) { return s.Length; }
	}

	public static class UnityBuiltins {
		/// <summary>The leading integer of the text, 0 when there is none.</summary>
		public static int parseInt(string s) {
			int i;
			s = (s ?? "").Trim();
			int end = 0;
			if (end < s.Length && (s[end] == '-' || s[end] == '+')) end++;
			while (end < s.Length && char.IsDigit(s[end])) end++;
			return int.TryParse(s.Substring(0, end), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
		}
		public static int parseInt(float f) { return (int)f; }
		/// <summary>Throws on text that is not a number.</summary>
		public static float parseFloat(string s) { return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture); }
	}

	public static class UnityRuntimeServices {
		public static IEnumerator GetEnumerator(object o) {
			if (o == null) return new object[0].GetEnumerator();
			return ((IEnumerable)o).GetEnumerator();
		}
	}
}
