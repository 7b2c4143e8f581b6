// The game as the example starts it, for the tests: a new player in a folder of its own, restarts, and a local file server.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static string data;

	// A new player: empty prefs, level 0 loaded and run for a few seconds.
	public static void New(bool oldMenu = false, string server = null)
	{
		// A fresh folder for each New, so no prefs leak in from an earlier test. Restart keeps
		// using this folder.
		data = Path.Combine(Path.GetTempPath(), "escapecruise-tests", Guid.NewGuid().ToString("N"));
		Levels.OldMenu = oldMenu;
		Levels.Server = server;
		Restart();
	}

	// The app is closed and started again; progress stays.
	public static void Restart()
	{
		Engine.Quiet = true;
		// Without this, a language set by one test would carry over into the next.
		I2.Loc.LocalizationManager.CurrentLanguage = "English"; // a new process starts in the default language
		Program.Start(data);
		Engine.Run(3);
	}

	// The level loaded at once, as if the player had come there.
	public static void Load(int level)
	{
		Application.LoadLevel(level);
		Engine.Run(2);
	}

	public static void Do(params string[] commands)
	{
		// Player.Do returns "" on success. Any other text is the failure, and the assert shows it.
		foreach (string c in commands) Assert.Equal("", Player.Do(c));
	}

	public static GameObject Find(string name) { return Engine.FindAny(name); }
	public static T Get<T>(string name) where T : class { return Engine.FindAny(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<UILabel>(name).text; }
	public static bool Logged(string part) { return Engine.Output.Any(l => l.Contains(part)); }
	public static bool Shown(string name) { GameObject g = GameObject.Find(name); return g != null; }

	// No script failed: no exception and no message without its receiver.
	public static void NoErrors() { Assert.DoesNotContain(Engine.Output, l => l.StartsWith("Error")); }

	// Serves folder on 127.0.0.1 until disposed; Url is its address.
	public sealed class Server : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		public readonly string Url;

		public Server(string folder)
		{
			// The port is random in 20000..59999. A port already in use makes Start throw.
			int port = new System.Random().Next(20000, 60000);
			Url = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			// IsBackground lets the test process exit while the thread still waits in GetContext.
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext c;
					// Stop makes GetContext throw, and that is what ends the thread.
					try { c = listener.GetContext(); } catch (Exception) { return; }
					// Request "/a/b.txt" maps to folder/a/b.txt.
					string file = Path.Combine(folder, c.Request.Url.AbsolutePath.TrimStart('/'));
					if (File.Exists(file)) { byte[] b = File.ReadAllBytes(file); c.Response.OutputStream.Write(b, 0, b.Length); }
					else c.Response.StatusCode = 404;
					c.Response.Close();
				}
			}) { IsBackground = true }.Start();
		}

		public void Dispose() { listener.Stop(); }
	}

	// The repository's stubs/server folder.
	public static string ServerFolder
	{
		get
		{
			string d = AppContext.BaseDirectory;
			while (!Directory.Exists(Path.Combine(d, "stubs", "server"))) d = Path.GetDirectoryName(d);
			return Path.Combine(d, "stubs", "server");
		}
	}
}
