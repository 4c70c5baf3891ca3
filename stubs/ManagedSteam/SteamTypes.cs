// Stand-in for ManagedSteam.SteamTypes (ManagedSteam library): ids, handles and leaderboard request kinds.
namespace ManagedSteam.SteamTypes
{
	public struct AppID
	{
		public readonly uint Value;
		public AppID(uint value) { Value = value; }
	}

	public struct SteamID
	{
		public readonly ulong Value;
		public SteamID(ulong value) { Value = value; }
	}

	public struct LeaderboardHandle
	{
		public readonly ulong Value;
		public LeaderboardHandle(ulong value) { Value = value; }
	}

	/// <summary>Global and GlobalUsers: ranks start..end; GlobalAroundUser: the user's rank plus start..end; Friends: the user and friends; User: the user only.</summary>
	public enum LeaderboardDataRequest
	{
		Global,
		GlobalUsers,
		GlobalAroundUser,
		Friends,
		User
	}

	public class LeaderboardEntry
	{
		public SteamID SteamIDUser;
		public int GlobalRank;
		public int Score;
		public int[] Details;
	}
}
