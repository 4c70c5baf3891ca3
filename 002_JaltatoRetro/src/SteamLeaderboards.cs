using System.Collections.Generic;
using ManagedSteam;
using ManagedSteam.CallbackStructures;
using ManagedSteam.SteamTypes;

/// <summary>
/// Steam leaderboards of the game. Each score goes up with the details Steam keeps beside it:
/// the retro flag, the player's country and the ship used. They come back as
/// SteamLeaderboardEntry rows, with rank and entry count. Boards are made on first use.
/// </summary>
public class SteamLeaderboards
{
	/// <summary>
	/// Uploads the score; Steam keeps the player's best. The callback gets the upload result, with
	/// the new rank, once it succeeds.
	/// </summary>
	public static void pushLeaderboardScore(string board, int score, string ship, bool retro, steamLeaderboardScoreUploaded callback)
	{
		if(Steamworks.SteamInterface == null) return;
		IStats stats = Steamworks.SteamInterface.Stats;
		int[] details = packDetails(ship, retro, Steamworks.SteamInterface.Utils.GetIPCountry());
		stats.FindOrCreateLeaderboard(board, delegate(LeaderboardFindResult found) {
			if(!found.LeaderboardFound) return;
			stats.UploadLeaderboardScore(found.Leaderboard, score, details, delegate(LeaderboardScoreUploaded uploaded) {
				if(uploaded.Success && callback != null) callback(uploaded);
			});
		});
	}

	/// <summary>
	/// Reads the rows from..to of the board as the request type selects them. Without Steam the
	/// callback gets no rows.
	/// </summary>
	public static void getGlobalLeaderboard(string board, LeaderboardDataRequest request, int from, int to, steamLeaderBoardResults callback)
	{
		List<SteamLeaderboardEntry> results = new List<SteamLeaderboardEntry>();
		if(Steamworks.SteamInterface == null)
		{
			callback(results);
			return;
		}
		ISteam steam = Steamworks.SteamInterface;
		steam.Stats.FindOrCreateLeaderboard(board, delegate(LeaderboardFindResult found) {
			if(!found.LeaderboardFound)
			{
				callback(results);
				return;
			}
			steam.Stats.DownloadLeaderboardEntries(found.Leaderboard, request, from, to, delegate(LeaderboardScoresDownloaded downloaded) {
				int count = steam.Stats.GetLeaderboardEntryCount(found.Leaderboard);
				foreach(LeaderboardEntry entry in downloaded.Entries)
				{
					SteamLeaderboardEntry row = new SteamLeaderboardEntry();
					row.position = entry.GlobalRank;
					row.entryCount = count;
					row.playerName = steam.Friends.GetFriendPersonaName(entry.SteamIDUser);
					row.playerScore = entry.Score;
					unpackDetails(entry.Details, row);
					results.Add(row);
				}
				callback(results);
			});
		});
	}

	/// <summary>
	/// Details: retro flag (0 or 1), country length, the country's characters, then the ship
	/// name's characters.
	/// </summary>
	private static int[] packDetails(string ship, bool retro, string country)
	{
		List<int> details = new List<int>();
		details.Add(retro ? 1 : 0);
		details.Add(country.Length);
		foreach(char c in country) details.Add(c);
		foreach(char c in ship) details.Add(c);
		return details.ToArray();
	}

	private static void unpackDetails(int[] details, SteamLeaderboardEntry row)
	{
		row.retro = details.Length > 0 && details[0] == 1;
		int countryLength = details.Length > 1 ? details[1] : 0;
		char[] chars = new char[System.Math.Max(details.Length - 2, 0)];
		for(int i = 0; i < chars.Length; i++) chars[i] = (char)details[i + 2];
		string text = new string(chars);
		row.country = text.Substring(0, System.Math.Min(countryLength, text.Length));
		row.shipUsed = text.Substring(row.country.Length);
	}
}
