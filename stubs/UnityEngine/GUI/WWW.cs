// Stand-in for the Unity engine: WWW (file:// read from disk at once, http(s) through HttpClient; `yield return www` waits until done).
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable, IYieldWait
	{
		static readonly HttpClient http = new HttpClient();
		readonly Task<(byte[] data, string error)> job;
		public string url { get; }

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) job = Task.FromResult(ReadFile(url));
			else if (url.StartsWith("http:", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https:", StringComparison.OrdinalIgnoreCase)) job = Fetch(url);
			else job = Task.FromResult<(byte[], string)>((new byte[0], "<url> malformed"));
		}
		static (byte[], string) ReadFile(string url)
		{
			string path;
			try { path = new Uri(url).LocalPath; } catch (UriFormatException) { path = url.Substring(url.StartsWith("file://") ? 7 : 5); }
			try { return (File.ReadAllBytes(path), null); }
			catch (Exception) { return (new byte[0], "Couldn't open file " + path); }
		}
		static async Task<(byte[], string)> Fetch(string url)
		{
			try
			{
				using var r = await http.GetAsync(url).ConfigureAwait(false);
				var b = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				return (b, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
			}
			catch (Exception e) { return (new byte[0], e.InnerException?.Message ?? e.Message); }
		}

		public bool isDone => job.IsCompleted;
		bool IYieldWait.KeepWaiting => !job.IsCompleted;
		/// <summary>
		/// Goes straight from 0 to 1 when the job finishes, whereas Unity reports fractional
		/// progress during a download.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
		public string error => job.Result.error;
		public byte[] bytes => job.Result.data;
		public string text { get { using var r = new StreamReader(new MemoryStream(bytes)); return r.ReadToEnd(); } }
		// A new texture each time; data that is no image gives Unity's small 8 x 8 stand-in picture.
		public Texture2D texture { get { var t = new Texture2D(2, 2); if (!t.LoadImage(bytes)) t.Resize(8, 8); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(bytes);
		/// <summary>
		/// Does nothing here, whereas Unity's Dispose aborts a download that is still running.
		/// </summary>
		public void Dispose() { }
	}
}
