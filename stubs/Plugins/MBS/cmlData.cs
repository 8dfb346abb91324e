// Stand-in for the MBS login/data kit: cmlData (one entry of named string fields) and CML (the list of entries a request returns).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MBS
{
	public class cmlData
	{
		readonly Dictionary<string, string> fields = new Dictionary<string, string> { { "id", "-1" } };

		public string[] Keys => fields.Keys.ToArray();
		public string String(string key) => fields.TryGetValue(key, out var v) ? v : "";
		public int Int(string key)
		{
			string s = String(key);
			return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : (int)Float(key);
		}
		public float Float(string key) => float.TryParse(String(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;
		public void Set(string key, string value) => fields[key] = value ?? "";
		public void Seti(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public void Setf(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
	}

	// Entry 0 is the response header; a fetched category's entry is entry 1. Out-of-range entries read null.
	public class CML
	{
		readonly List<cmlData> nodes = new List<cmlData>();
		internal CML(params cmlData[] entries) { nodes.Add(new cmlData()); nodes.AddRange(entries); }
		public int Count => nodes.Count;
		public cmlData this[int index] => index >= 0 && index < nodes.Count ? nodes[index] : null;
	}
}
