using System;
using System.IO;
using Example;
using UnityEngine;

namespace Tests
{
	/// <summary>Starts each test on a fresh player with its own persistent data path.</summary>
	static class TestHost
	{
		public static string NewDataPath() { return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")); }

		public static void ResetEngine()
		{
			Player.EchoConsole = false;
			Player.Reset(NewDataPath());
		}

		/// <summary>The game as the example starts it, run until the title menu is up.</summary>
		public static Host StartGame()
		{
			Player.EchoConsole = false;
			Host host = Host.Start(NewDataPath());
			Player.Step(120);
			return host;
		}
	}
}
