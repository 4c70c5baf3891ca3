// Stand-in for ManagedSteam.CallbackStructures (ManagedSteam library): results handed to callbacks by RunCallbacks.
using ManagedSteam.SteamTypes;

namespace ManagedSteam.CallbackStructures
{
	public struct UserStatsReceived
	{
		public SteamID SteamIDUser;
		public bool Success;
	}

	public struct GameOverlayActivated
	{
		public bool Active;
	}

	public struct LeaderboardFindResult
	{
		public LeaderboardHandle Leaderboard;
		public bool LeaderboardFound;
	}

	public struct LeaderboardScoreUploaded
	{
		public bool Success;
		public LeaderboardHandle Leaderboard;
		public int Score;
		public bool ScoreChanged;
		public int RankNew;
		public int RankPrevious;
	}

	public struct LeaderboardScoresDownloaded
	{
		public LeaderboardHandle Leaderboard;
		public LeaderboardEntry[] Entries;
	}
}
