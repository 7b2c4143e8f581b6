// Stand-in for UnityEngine's runtime services: Time, Application, PlayerPrefs (kept in a file), Debug, Screen, WWW (a real HTTP GET),
// WaitForSeconds and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float time { get { return (float)Engine.time; } }
		/// <summary>
		/// The same frame clock as time here; Unity's realtimeSinceStartup is wall-clock time that
		/// runs on regardless of frames and timeScale.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)Engine.time; } }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static string persistentDataPath { get; internal set; }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static bool isLoadingLevel { get { return Engine.isLoadingLevel; } }

		public static void LoadLevel(int index) { Engine.LoadLevel(index, null); }
		public static void LoadLevel(string name) { Engine.LoadLevel(-1, name); }
		/// <summary>
		/// OpenURL and Quit only log here; Unity opens the URL and ends the player.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes; Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void Break() { Write("Debug.Break"); }

		static void Write(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Engine.Output.Add(line);
			if (!Engine.Quiet) Console.WriteLine(line);
		}
	}

	// Kept in a file under persistentDataPath, written on every change.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			prefs.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), v = Unescape(p[2]);
				if (p[0] == "i") prefs[key] = int.Parse(v);
				else if (p[0] == "f") prefs[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
				else prefs[key] = v;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t"
				+ Escape(p.Value is float ? ((float)p.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString())));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value); }

		static void Set(string key, object value) { prefs[key] = value; Save(); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key ?? ""); } // Unity passes a null key on as ""
		public static void DeleteKey(string key) { prefs.Remove(key); Save(); }
		public static void DeleteAll() { prefs.Clear(); Save(); }
	}

	// A real HTTP GET, done when it is made.
	public class WWW
	{
		static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(1, 1);
				t.LoadImage(bytes ?? new byte[0]);
				return t;
			}
		}

		public WWW(string url)
		{
			try
			{
				System.Net.Http.HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
				if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				else error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
			isDone = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
