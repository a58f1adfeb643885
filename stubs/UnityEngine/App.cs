// Stand-in for Unity's engine (Application, Screen, Time, PlayerPrefs, Debug, WWW and the yield
// instructions): it draws nothing; files, settings and requests are real, in the player's data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Application
	{
		/// <summary>
		/// dataPath and persistentDataPath are subfolders of this one local folder, each created
		/// when first read; in Unity both are set by the platform, and dataPath is the game's own
		/// data folder.
		/// </summary>
		static string data = Path.GetFullPath("playerdata");
		public static string DataFolder { get { return data; } }
		public static RuntimePlatform platform { get; set; }
		public static string dataPath { get { return Folder("Data"); } }
		public static string persistentDataPath { get { return Folder("persistent"); } }

		internal static void Reset(string folder)
		{
			data = Path.GetFullPath(folder);
			platform = RuntimePlatform.Android;
			Directory.CreateDirectory(data);
		}

		static string Folder(string n)
		{
			string p = Path.Combine(data, n);
			Directory.CreateDirectory(p);
			return p;
		}

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void Quit() { Engine.QuitRequested = true; }
		/// <summary>
		/// Only logs the url, where Unity opens it in the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
	}

	public static class Screen
	{
		static int w, h;
		static ScreenOrientation o;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		/// <summary>
		/// Only stored: no device sleep setting changes, unlike Unity.
		/// </summary>
		public static int sleepTimeout { get; set; }
		// Turning the phone between portrait and landscape swaps the screen's sides.
		public static ScreenOrientation orientation
		{
			get { return o; }
			set
			{
				bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
				if (portrait == w > h) { int t = w; w = h; h = t; }
				o = value;
			}
		}
		internal static void Reset() { w = 1024; h = 768; o = ScreenOrientation.LandscapeLeft; sleepTimeout = SleepTimeout.SystemSetting; }
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly Step seconds of game time, so time is frames times 0.05 and
		/// both delta times are 0.05, where Unity's follow the real clock; ten frames give time
		/// 0.5.
		/// </summary>
		public const float Step = 0.05f;
		static int frames;
		public static float time { get { return frames * Step; } }
		public static float deltaTime { get { return Step; } }
		public static float smoothDeltaTime { get { return Step; } }
		internal static void Reset() { frames = 0; }
		internal static void BeginFrame() { frames++; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	// Kept in prefs.txt in the player's data folder, one "kind key value" line each, written at
	// every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string File { get { return Path.Combine(Application.DataFolder, "prefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			if (!System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), v = Unescape(p[2]);
				if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}

		static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			System.IO.File.WriteAllText(File, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : def; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float def) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : def; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string def) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : def; }
		/// <summary>
		/// Each setter rewrites the whole file at once, where Unity writes its prefs on quit or on
		/// PlayerPrefs.Save.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { values[key] = value; Save(); }
		public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class WWWForm
	{
		internal List<Tuple<string, byte[], string, string>> parts = new List<Tuple<string, byte[], string, string>>();
		public void AddField(string fieldName, string value) { parts.Add(Tuple.Create(fieldName, Encoding.UTF8.GetBytes(value ?? ""), (string)null, (string)null)); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { parts.Add(Tuple.Create(fieldName, contents, fileName, mimeType)); }

		internal HttpContent Content()
		{
			MultipartFormDataContent c = new MultipartFormDataContent();
			foreach (var p in parts)
			{
				ByteArrayContent b = new ByteArrayContent(p.Item2);
				if (p.Item3 == null) c.Add(b, p.Item1);
				else
				{
					b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(p.Item4 ?? "application/octet-stream");
					c.Add(b, p.Item1, p.Item3);
				}
			}
			return c;
		}
	}

	// file:// reads the file at once; http:// makes the real request, answered before the constructor
	// returns, so a coroutine that yields it goes on in the next frame.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		byte[] data;
		string err;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = Uri.UnescapeDataString(url.Substring(7));
					if (File.Exists(path)) data = File.ReadAllBytes(path);
					else err = "Couldn't open file " + path;
				}
				else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					HttpResponseMessage r = form == null ? client.GetAsync(url).Result : client.PostAsync(url, form.Content()).Result;
					data = r.Content.ReadAsByteArrayAsync().Result;
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				else err = "<url> malformed";
			}
			catch (Exception e)
			{
				err = (e is AggregateException && e.InnerException != null ? e.InnerException : e).Message;
			}
			if (data == null) data = new byte[0];
		}

		/// <summary>
		/// True from construction, where Unity's stays false until the download ends.
		/// </summary>
		public bool isDone { get { return true; } }
		public string error { get { return err; } }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		// A new texture from the downloaded image, or null when the data holds no image.
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				return t.LoadImage(data) ? t : null;
			}
		}
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(data); }
		public void Dispose() { }
	}

	public class TextAsset : Object
	{
		public string text = "";
		public TextAsset(string text) { this.text = text; }
	}
}
