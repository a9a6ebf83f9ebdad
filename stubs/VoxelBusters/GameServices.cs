// Stand-in for VoxelBusters Native Plugins' game services: a local user who signs in when asked, and
// scores and achievement progress kept in memory (the best of each); the leaderboard and achievements
// screens print what is kept and call back as if closed at once.
using System;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
	public enum eLeaderboardTimeScope { WEEK }

	public class LocalUser
	{
		public bool IsAuthenticated { get; private set; }

		public void Authenticate(Action<bool> onCompletion)
		{
			IsAuthenticated = true;
			onCompletion(true);
		}

		public override string ToString() { return "[LocalUser: Player, IsAuthenticated=" + IsAuthenticated + "]"; }
	}

	public class Leaderboard
	{
		public int MaxResults;
	}

	public class Achievement
	{
	}

	public class GameServices
	{
		public LocalUser LocalUser = new LocalUser();
		public Dictionary<string, long> Scores = new Dictionary<string, long>();
		public Dictionary<string, int> Progress = new Dictionary<string, int>();

		public bool IsAvailable() { return true; }

		public Leaderboard CreateLeaderboard(string leaderboardID) { return new Leaderboard(); }

		public Achievement CreateAchievement(string achievementID) { return new Achievement(); }

		public void ReportScore(string leaderboardID, long score, Action<bool> onCompletion)
		{
			long best;
			if (!Scores.TryGetValue(leaderboardID, out best) || score > best) Scores[leaderboardID] = score;
			onCompletion(true);
		}

		public void ReportProgress(string achievementID, int points, Action<bool> onCompletion)
		{
			int best;
			if (!Progress.TryGetValue(achievementID, out best) || points > best) Progress[achievementID] = points;
			onCompletion(true);
		}

		public void ShowLeaderboardUI(string leaderboardID, eLeaderboardTimeScope timeScope, Action onClose)
		{
			long score;
			Console.WriteLine("Leaderboard " + leaderboardID + " (" + timeScope + "): " + (Scores.TryGetValue(leaderboardID, out score) ? score.ToString() : "no score"));
			onClose();
		}

		public void ShowAchievementsUI(Action onClose)
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> p in Progress) lines.Add(p.Key + "=" + p.Value);
			Console.WriteLine("Achievements: " + (lines.Count > 0 ? string.Join(", ", lines.ToArray()) : "none"));
			onClose();
		}
	}
}
