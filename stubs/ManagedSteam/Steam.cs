// Stand-in for the ManagedSteam library's entry point and interfaces: a signed-in local Steam client.
// Achievements and leaderboards live in memory for the process; results reach their callbacks in RunCallbacks.
using System;
using System.Collections.Generic;
using System.Globalization;
using ManagedSteam.CallbackStructures;
using ManagedSteam.SteamTypes;

namespace ManagedSteam
{
	public delegate void CallbackEvent<T>(T value);

	public enum OverlayDialog
	{
		Achievements
	}

	public interface ISteam
	{
		IStats Stats { get; }
		IApps Apps { get; }
		IFriends Friends { get; }
		IUser User { get; }
		IUtils Utils { get; }
		void RunCallbacks();
		void Shutdown();
	}

	public interface IStats
	{
		event CallbackEvent<UserStatsReceived> UserStatsReceived;
		bool RequestUserStats(SteamID user);
		bool SetAchievement(string name);
		/// <summary>True once the achievement has been set and stored.</summary>
		bool GetAchievement(string name);
		bool StoreStats();
		void FindOrCreateLeaderboard(string name, CallbackEvent<LeaderboardFindResult> result);
		void UploadLeaderboardScore(LeaderboardHandle board, int score, int[] details, CallbackEvent<LeaderboardScoreUploaded> result);
		void DownloadLeaderboardEntries(LeaderboardHandle board, LeaderboardDataRequest request, int start, int end, CallbackEvent<LeaderboardScoresDownloaded> result);
		int GetLeaderboardEntryCount(LeaderboardHandle board);
	}

	public interface IApps
	{
		bool IsSubscribedApp(AppID app);
	}

	public interface IFriends
	{
		event CallbackEvent<GameOverlayActivated> GameOverlayActivated;
		void ActivateGameOverlay(OverlayDialog dialog);
		string GetFriendPersonaName(SteamID user);
	}

	public interface IUser
	{
		SteamID GetSteamID();
	}

	public interface IUtils
	{
		string GetIPCountry();
	}

	public static class Steam
	{
		/// <summary>Starts the client; null when it is already running.</summary>
		public static ISteam Initialize()
		{
			if (LocalSteam.running) return null;
			LocalSteam.running = true;
			return new LocalSteam();
		}
	}

	internal class LocalSteam : ISteam, IStats, IApps, IFriends, IUser, IUtils
	{
		internal static bool running;

		class Board
		{
			public LeaderboardHandle handle;
			public List<LeaderboardEntry> entries = new List<LeaderboardEntry>();
		}

		// Kept for the process, across Initialize and Shutdown.
		static readonly HashSet<string> storedAchievements = new HashSet<string>();
		static readonly Dictionary<string, Board> boardsByName = new Dictionary<string, Board>();
		static readonly List<Board> boards = new List<Board>();

		static readonly SteamID localUser = new SteamID(76561197960265729UL);
		readonly HashSet<string> setAchievements = new HashSet<string>();
		List<Action> pending = new List<Action>();

		public IStats Stats { get { return this; } }
		public IApps Apps { get { return this; } }
		public IFriends Friends { get { return this; } }
		public IUser User { get { return this; } }
		public IUtils Utils { get { return this; } }

		public event CallbackEvent<UserStatsReceived> UserStatsReceived;
		public event CallbackEvent<GameOverlayActivated> GameOverlayActivated;

		void Post(Action callback)
		{
			if (running) pending.Add(callback);
		}

		/// <summary>Runs the callbacks posted before this call; those posted while running wait for the next call.</summary>
		public void RunCallbacks()
		{
			List<Action> now = pending;
			pending = new List<Action>();
			foreach (Action callback in now) callback();
		}

		public void Shutdown()
		{
			pending.Clear();
			running = false;
		}

		public bool RequestUserStats(SteamID user)
		{
			Post(delegate
			{
				if (UserStatsReceived != null) UserStatsReceived(new UserStatsReceived { SteamIDUser = user, Success = user.Value == localUser.Value });
			});
			return true;
		}

		public bool SetAchievement(string name)
		{
			setAchievements.Add(name);
			return true;
		}

		public bool GetAchievement(string name)
		{
			return storedAchievements.Contains(name);
		}

		public bool StoreStats()
		{
			storedAchievements.UnionWith(setAchievements);
			setAchievements.Clear();
			return true;
		}

		public void FindOrCreateLeaderboard(string name, CallbackEvent<LeaderboardFindResult> result)
		{
			Post(delegate
			{
				Board board;
				if (!boardsByName.TryGetValue(name, out board))
				{
					board = new Board { handle = new LeaderboardHandle((ulong)boards.Count + 1) };
					boards.Add(board);
					boardsByName.Add(name, board);
				}
				result(new LeaderboardFindResult { Leaderboard = board.handle, LeaderboardFound = true });
			});
		}

		Board Find(LeaderboardHandle handle)
		{
			ulong index = handle.Value - 1;
			return index < (ulong)boards.Count ? boards[(int)index] : null;
		}

		static int RankOf(Board board, SteamID user)
		{
			for (int i = 0; i < board.entries.Count; i++)
				if (board.entries[i].SteamIDUser.Value == user.Value) return i + 1;
			return 0;
		}

		/// <summary>Keeps each user's best score; the board is sorted from the highest score, earlier uploads first on a tie.</summary>
		public void UploadLeaderboardScore(LeaderboardHandle handle, int score, int[] details, CallbackEvent<LeaderboardScoreUploaded> result)
		{
			Post(delegate
			{
				Board board = Find(handle);
				LeaderboardScoreUploaded uploaded = new LeaderboardScoreUploaded { Leaderboard = handle, Score = score };
				if (board != null)
				{
					uploaded.Success = true;
					uploaded.RankPrevious = RankOf(board, localUser);
					LeaderboardEntry entry = uploaded.RankPrevious > 0 ? board.entries[uploaded.RankPrevious - 1] : null;
					if (entry == null || score > entry.Score)
					{
						if (entry != null) board.entries.Remove(entry);
						int at = 0;
						while (at < board.entries.Count && board.entries[at].Score >= score) at++;
						board.entries.Insert(at, new LeaderboardEntry { SteamIDUser = localUser, Score = score, Details = (int[])(details ?? new int[0]).Clone() });
						uploaded.ScoreChanged = true;
					}
					uploaded.RankNew = RankOf(board, localUser);
				}
				result(uploaded);
			});
		}

		public void DownloadLeaderboardEntries(LeaderboardHandle handle, LeaderboardDataRequest request, int start, int end, CallbackEvent<LeaderboardScoresDownloaded> result)
		{
			Post(delegate
			{
				List<LeaderboardEntry> rows = new List<LeaderboardEntry>();
				Board board = Find(handle);
				if (board != null)
				{
					int own = RankOf(board, localUser);
					int first = 1, last = 0;
					switch (request)
					{
						case LeaderboardDataRequest.Global:
						case LeaderboardDataRequest.GlobalUsers:
							first = start; last = end;
							break;
						case LeaderboardDataRequest.GlobalAroundUser:
							if (own > 0) { first = own + start; last = own + end; }
							break;
						default:
							// The local client has no friends, so Friends and User both give the user's own entry.
							first = last = own;
							break;
					}
					for (int rank = Math.Max(first, 1); rank <= last && rank <= board.entries.Count; rank++)
					{
						LeaderboardEntry e = board.entries[rank - 1];
						rows.Add(new LeaderboardEntry { SteamIDUser = e.SteamIDUser, GlobalRank = rank, Score = e.Score, Details = (int[])e.Details.Clone() });
					}
				}
				result(new LeaderboardScoresDownloaded { Leaderboard = handle, Entries = rows.ToArray() });
			});
		}

		public int GetLeaderboardEntryCount(LeaderboardHandle handle)
		{
			Board board = Find(handle);
			return board == null ? 0 : board.entries.Count;
		}

		/// <summary>The app is never owned.</summary>
		public bool IsSubscribedApp(AppID app)
		{
			return false;
		}

		/// <summary>No overlay is drawn: the game is told it opened, and on the next run of callbacks that it closed.</summary>
		public void ActivateGameOverlay(OverlayDialog dialog)
		{
			Post(delegate
			{
				if (GameOverlayActivated != null) GameOverlayActivated(new GameOverlayActivated { Active = true });
				Post(delegate
				{
					if (GameOverlayActivated != null) GameOverlayActivated(new GameOverlayActivated { Active = false });
				});
			});
		}

		public string GetFriendPersonaName(SteamID user)
		{
			return user.Value == localUser.Value ? Environment.UserName : "[unknown]";
		}

		public SteamID GetSteamID()
		{
			return localUser;
		}

		public string GetIPCountry()
		{
			return RegionInfo.CurrentRegion.TwoLetterISORegionName;
		}
	}
}
