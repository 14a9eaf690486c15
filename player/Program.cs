/*
 * Reads the command-line options, starts one Game, then feeds it one command per line from the
 * script file or standard input until the input ends, a quit line comes or the game asks to quit.
 * Each command is echoed as "> line" before it runs, so its output follows it.
 */
using System;
using System.IO;
using UnityEngine;

namespace Player
{
	// dotnet run --project player -- [--debug] [--data DIR] [--server URL | --date YYYY-MM-DD] [SCRIPT]
	// Commands (from SCRIPT or standard input, one a line): frames N, tap PATH, press PATH, move X Y, release PATH,
	// type PATH TEXT, away SECONDS, screen, quit.
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = "player-data", server = null, script = null;
			bool debug = false;
			DateTime? date = null;
			// An option that takes a value consumes the next argument; an unknown option, a second
			// script name or a value option with nothing after it prints the usage and exits with
			// 2.
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--debug") debug = true;
				else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
				else if (args[i] == "--server" && i + 1 < args.Length) server = args[++i];
				else if (args[i] == "--date" && i + 1 < args.Length && DateTime.TryParseExact(args[++i], "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out DateTime day)) date = day;
				else if (!args[i].StartsWith("--") && script == null) script = args[i];
				else
				{
					Console.Error.WriteLine("usage: Player [--debug] [--data DIR] [--server URL | --date YYYY-MM-DD] [SCRIPT]");
					return 2;
				}
			}
			using TextReader input = script != null ? new StreamReader(script) : Console.In;
			using var game = new Game();
			game.Start(data, server, debug, date);
			string line;
			while (!Engine.quitRequested && (line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line == "" || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				// Only the command word is split off, so "type Root/Input hi there" gives
				// Game.Type the path Root/Input and the text "hi there".
				string[] parts = line.Split(' ', 2);
				string arg = parts.Length > 1 ? parts[1].Trim() : "";
				if (parts[0] == "frames" && int.TryParse(arg, out int n)) game.Frames(n);
				else if (parts[0] == "tap" && arg != "") game.Tap(arg);
				else if ((parts[0] == "press" || parts[0] == "release") && arg != "") game.Press(arg, parts[0] == "press");
				else if (parts[0] == "move" && arg.Split(' ') is [var x, var y] && float.TryParse(x, out float mx) && float.TryParse(y, out float my)) Engine.mousePosition = new Vector3(mx, my, 0);
				else if (parts[0] == "type" && arg != "") game.Type(arg.Split(' ', 2)[0], arg.Contains(' ') ? arg.Split(' ', 2)[1] : "");
				else if (parts[0] == "away" && int.TryParse(arg, out int seconds)) game.Away(seconds);
				else if (parts[0] == "screen") Console.Write(game.Screen());
				else if (parts[0] == "quit") break;
				else Console.WriteLine("Error: unknown command: " + line);
			}
			return 0;
		}
	}
}
