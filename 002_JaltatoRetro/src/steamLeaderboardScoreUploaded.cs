/// <summary>
/// Callback that receives the ManagedSteam LeaderboardScoreUploaded structure.
/// </summary>
public delegate void steamLeaderboardScoreUploaded (ManagedSteam.CallbackStructures.LeaderboardScoreUploaded score);
