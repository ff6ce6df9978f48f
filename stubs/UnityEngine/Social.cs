// Stand-in for the Unity engine's Social API with a local game service: reported progress and
// scores are kept in memory and come back from the Load calls once the local user has signed in;
// the Show calls print what is kept.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
	}

	public interface IScore
	{
		string userID { get; }
		string formattedValue { get; }
		DateTime date { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100; } }
			public DateTime lastReportedDate { get; set; }
		}

		class Score : IScore
		{
			public string userID { get; set; }
			public string formattedValue { get; set; }
			public DateTime date { get; set; }
		}

		static readonly List<Achievement> achievements = new List<Achievement>();
		static readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>>();

		public static LocalUser localUser { get; private set; } = new LocalUser();

		/// <summary>
		/// Progress only grows: 0 reveals an achievement, 100 completes it.
		/// </summary>
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Achievement a = achievements.Find(x => x.id == achievementID);
			if (a == null)
			{
				a = new Achievement { id = achievementID };
				achievements.Add(a);
			}
			a.percentCompleted = Math.Max(a.percentCompleted, progress);
			a.lastReportedDate = DateTime.Now;
			callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!boards.ContainsKey(board))
			{
				boards[board] = new List<Score>();
			}
			boards[board].Add(new Score { userID = "local", formattedValue = score.ToString(), date = DateTime.Now });
			callback(true);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(localUser.authenticated ? achievements.ToArray() : new IAchievement[0]);
		}

		public static void LoadScores(string board, Action<IScore[]> callback)
		{
			callback(localUser.authenticated && boards.ContainsKey(board) ? boards[board].ToArray() : new IScore[0]);
		}

		public static void ShowAchievementsUI()
		{
			Console.WriteLine("[game service] achievements:");
			foreach (Achievement a in achievements)
			{
				Console.WriteLine("  " + a.id + " " + a.percentCompleted + "%" + (a.completed ? " completed" : ""));
			}
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("[game service] leaderboards:");
			foreach (KeyValuePair<string, List<Score>> board in boards)
			{
				Console.WriteLine("  " + board.Key + ": " + string.Join(", ", board.Value.ConvertAll(s => s.formattedValue)));
			}
		}

		internal static void Clear()
		{
			achievements.Clear();
			boards.Clear();
			localUser = new LocalUser();
		}
	}

	public class LocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}
}
