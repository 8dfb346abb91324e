// Stand-in for the MBS login/data kit's online service: accounts and each account's data categories are kept in a local
// file (wu_accounts.json in Application.persistentDataPath); every request is answered through its callbacks on a later
// frame, in request order, by a hidden queue object. StatusMessage shows a message on screen for a few seconds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace MBS
{
	public static class WUData
	{
		public static void FetchField(string field, string category, Action<CML> ok, int gameId, Action<cmlData> fail)
		{
			WUStore.Request(ok, fail, (a, changed) =>
			{
				if (!a.data.TryGetValue(gameId + "/" + category, out var c)) return new CML();
				cmlData e = WUStore.Entry(c, category, null);
				if (c.TryGetValue(field, out var v)) e.Set(field, v);
				return new CML(e);
			});
		}

		public static void FetchCategory(string category, Action<CML> ok, int gameId, Action<cmlData> fail)
		{
			WUStore.Request(ok, fail, (a, changed) => a.data.TryGetValue(gameId + "/" + category, out var c) ? new CML(WUStore.Entry(c, category, c)) : new CML());
		}

		public static void RemoveCategory(string category, Action<CML> ok, int gameId, Action<cmlData> fail)
		{
			WUStore.Request(ok, fail, (a, changed) => { changed[0] = a.data.Remove(gameId + "/" + category); return new CML(); });
		}

		// Merges the fields of data into the stored category (created when missing); "id" and "category" are the store's own.
		public static void UpdateCategory(string category, cmlData data, int gameId, Action<CML> ok, Action<cmlData> fail)
		{
			WUStore.Request(ok, fail, (a, changed) =>
			{
				string key = gameId + "/" + category;
				if (!a.data.TryGetValue(key, out var c)) a.data[key] = c = new Dictionary<string, string> { { "id", (++a.nextId).ToString() } };
				foreach (string k in data.Keys) if (k != "id" && k != "category") c[k] = data.String(k);
				changed[0] = true;
				return new CML();
			});
		}
	}

	public static class StatusMessage
	{
		internal static string shown = "";
		internal static float until;
		public static string Message
		{
			set { shown = value ?? ""; until = Time.time + 3f; WUStore.Runner(); Debug.Log("StatusMessage: " + shown); }
		}
	}

	internal class WUAccount
	{
		public string name { get; set; } = "";
		public string email { get; set; } = "";
		public string hash { get; set; } = "";
		public int nextId { get; set; }
		public Dictionary<string, Dictionary<string, string>> data { get; set; } = new Dictionary<string, Dictionary<string, string>>();
	}

	// The account file, the signed-in account and the queue that answers requests on a later frame.
	internal class WUStore : MonoBehaviour
	{
		static WUStore runner;
		static readonly List<(int frame, Action act)> queue = new List<(int, Action)>();
		internal static string user = "";

		static string FilePath => Path.Combine(Application.persistentDataPath, "wu_accounts.json");

		internal static Dictionary<string, WUAccount> Load()
		{
			var d = new Dictionary<string, WUAccount>(StringComparer.OrdinalIgnoreCase);
			if (File.Exists(FilePath))
				foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, WUAccount>>(File.ReadAllText(FilePath))) d[kv.Key] = kv.Value;
			return d;
		}

		internal static void Save(Dictionary<string, WUAccount> accounts)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(accounts));
		}

		internal static string Hash(string name, string password) =>
			Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(name.ToLowerInvariant() + "\n" + password)));

		internal static cmlData Error(string message) { var e = new cmlData(); e.Set("message", message); return e; }

		internal static cmlData Entry(Dictionary<string, string> c, string category, Dictionary<string, string> fields)
		{
			var e = new cmlData();
			e.Set("id", c["id"]);
			e.Set("category", category);
			if (fields != null) foreach (var kv in fields) if (kv.Key != "id") e.Set(kv.Key, kv.Value);
			return e;
		}

		internal static void Runner()
		{
			if (runner != null) return;
			queue.Clear();
			var g = new GameObject("WU Queue");
			DontDestroyOnLoad(g);
			runner = g.AddComponent<WUStore>();
		}

		internal static void Later(Action act) { Runner(); queue.Add((Time.frameCount, act)); }

		// A data request on the signed-in account's entry; the work sets changed[0] when the file must be written.
		internal static void Request(Action<CML> ok, Action<cmlData> fail, Func<WUAccount, bool[], CML> work)
		{
			Later(() =>
			{
				var accounts = Load();
				if (!WULogin.logged_in || !accounts.TryGetValue(user, out var a)) { fail?.Invoke(Error("Not logged in")); return; }
				var changed = new bool[1];
				CML r = work(a, changed);
				if (changed[0]) Save(accounts);
				ok?.Invoke(r);
			});
		}

		void Update()
		{
			while (queue.Count > 0 && queue[0].frame < Time.frameCount)
			{
				Action act = queue[0].act;
				queue.RemoveAt(0);
				act();
			}
		}

		void OnGUI()
		{
			if (StatusMessage.shown != "" && Time.time < StatusMessage.until)
				GUI.Label(new Rect(10f, Screen.height - 40f, Screen.width - 20f, 30f), StatusMessage.shown);
		}
	}
}
