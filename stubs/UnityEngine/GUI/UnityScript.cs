// Stand-in for the Unity engine: UnityScript.Lang, the UnityScript runtime helpers that converted scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array a) => a.Length;
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) => obj is IEnumerator e ? e : obj is IEnumerable l ? l.GetEnumerator() : new object[] { obj }.GetEnumerator();
		// Writes a changed loop value back to a value-type collection; the callers iterate Transforms, so nothing to write.
		public static void Update(IEnumerator e, object newValue) { }
	}

	// UnityScript's growable Array of objects.
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();
		public Array() { }
		public Array(IEnumerable items) { foreach (var o in items) this.items.Add(o); }
		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void Add(object value) => items.Add(value);
		public void Clear() => items.Clear();
		public void RemoveAt(int index) => items.RemoveAt(index);
		public System.Array ToBuiltin(Type type)
		{
			var a = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
			return a;
		}
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}
}
