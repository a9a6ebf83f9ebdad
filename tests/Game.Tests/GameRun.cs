using System;
using System.IO;
using Host;
using Xunit;

// The game runs on one engine per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>One start of the program, as `dotnet run --project host` makes it, with its own records file and its printed lines kept.</summary>
	public sealed class GameRun : IDisposable
	{
		public readonly Session session;
		public readonly string prefsFile;
		readonly StringWriter output = new StringWriter();
		readonly TextWriter console = Console.Out;

		public GameRun(string prefsFile = null)
		{
			this.prefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".txt");
			Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", this.prefsFile);
			Console.SetOut(output);
			session = new Session();
		}

		/// <summary>Types the commands in turn and gives the last status line.</summary>
		public string Do(params string[] commands)
		{
			string status = session.Status();
			foreach (string c in commands) status = session.Command(c);
			return status;
		}

		/// <summary>From the title: play, leave the lanes to the left, and wait for the game-over menu.</summary>
		public string Die()
		{
			return Do("tap", "wait 1", "swipe left", "swipe left", "swipe left", "swipe left", "wait 5");
		}

		/// <summary>What the program has printed so far.</summary>
		public string Output { get { return output.ToString(); } }

		public void Dispose()
		{
			Console.SetOut(console);
		}
	}
}
