using System;
using System.IO;
using UnityEngine;

namespace Player
{
	// dotnet run --project player -- [--debug] [--data DIR] [--server URL] [SCRIPT]
	// Commands (from SCRIPT or standard input, one a line): frames N, tap PATH, screen, quit.
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = "player-data", server = null, script = null;
			bool debug = false;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--debug") debug = true;
				else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
				else if (args[i] == "--server" && i + 1 < args.Length) server = args[++i];
				else if (!args[i].StartsWith("--") && script == null) script = args[i];
				else
				{
					Console.Error.WriteLine("usage: Player [--debug] [--data DIR] [--server URL] [SCRIPT]");
					return 2;
				}
			}
			using TextReader input = script != null ? new StreamReader(script) : Console.In;
			using var game = new Game();
			game.Start(data, server, debug);
			string line;
			while (!Engine.quitRequested && (line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line == "" || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				string[] parts = line.Split(' ', 2);
				string arg = parts.Length > 1 ? parts[1].Trim() : "";
				if (parts[0] == "frames" && int.TryParse(arg, out int n)) game.Frames(n);
				else if (parts[0] == "tap" && arg != "") game.Tap(arg);
				else if (parts[0] == "screen") Console.Write(game.Screen());
				else if (parts[0] == "quit") break;
				else Console.WriteLine("Error: unknown command: " + line);
			}
			return 0;
		}
	}
}
