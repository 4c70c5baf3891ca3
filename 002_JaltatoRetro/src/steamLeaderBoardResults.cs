/*
 * Callback that receives a list of Steam leaderboard entries.
 */
using System.Collections.Generic;

public delegate void steamLeaderBoardResults (List<SteamLeaderboardEntry> results);
