using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// One run of the game through the player's own loading code, over a fresh data folder, with the server stand-in.
	public sealed class Run : IDisposable
	{
		public readonly Player.Game game = new Player.Game();
		public readonly string dataDir;

		public Run(string dataDir = null, string serverUrl = null)
		{
			this.dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			game.Start(this.dataDir, serverUrl, false);
		}

		// Runs frames until the condition holds; false when it still doesn't after max frames.
		public bool Until(Func<bool> condition, int max = 1800)
		{
			for (int i = 0; i < max; i++)
			{
				if (condition()) return true;
				game.Frames(1);
			}
			return condition();
		}

		public bool Tap(string path) { return game.Tap(path); }

		public static GameObject Find(string path) { return GameObject.Find(path); }

		public void Dispose() { game.Dispose(); }
	}
}
