// The start: plays Unity's part. It loads level 0 and feeds the player's commands, one a line from stdin, to the game.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".escapecruise");
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--server" && i + 1 < args.Length) Levels.Server = args[++i].TrimEnd('/');
			else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--old-menu") Levels.OldMenu = true;
			else
			{
				Console.WriteLine("usage: Example [--server http://127.0.0.1:8000] [--data DIR] [--old-menu]");
				return 2;
			}
		}
		Start(data);
		Engine.Run(3);
		Console.WriteLine(Player.Help);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			if (line == "quit") break;
			Console.WriteLine("> " + line);
			string answer = Player.Do(line);
			if (answer != "") Console.WriteLine(answer);
		}
		return 0;
	}

	// A fresh start of the game with its saved progress in the folder data.
	public static void Start(string data)
	{
		Engine.Reset(data);
		Levels.Register();
		Engine.LoadLevelNow(0);
	}
}
