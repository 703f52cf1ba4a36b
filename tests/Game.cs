using System;
using System.IO;
using Example;
using TapsellSDK;
using UnityEngine;
using Xunit;

// The engine's state is global, as Unity's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// Each test starts from a reset engine: no objects, a fresh PlayerPrefs folder, the example's scenes.
	public abstract class Game : IDisposable
	{
		protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

		/// One game-server stand-in for the run, seeded anew for each test.
		static GameServer.Server shared;
		protected static GameServer.Server server
		{
			get { return shared ?? (shared = GameServer.Server.Start(Scenes.ServerSeed)); }
		}

		protected Game()
		{
			UnityHost.Reset(dataPath);
			Tapsell.Reset();
			Scenes.Register();
			server.Seed(Scenes.ServerSeed);
			Scenes.Connect("127.0.0.1", server.Port);
		}

		public virtual void Dispose()
		{
			try { Directory.Delete(dataPath, true); } catch (IOException) { }
		}

		/// Starts the game the way the player does and lets the hub come up.
		protected void Boot(int frames = 3)
		{
			UnityHost.LoadFirstScene(Scenes.First);
			UnityHost.Frames(frames);
		}

		protected void NoErrors() { Assert.Empty(UnityHost.Errors); }
	}
}
