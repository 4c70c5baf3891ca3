/*
 * Plain data holder for one leaderboard row, with no behaviour.
 */
using UnityEngine;

public class SteamLeaderboardEntry{
	public int position;
	public int entryCount;
	public string playerName;
	public int playerScore;
	public string shipUsed;
	public bool retro;
	public string country;
}
