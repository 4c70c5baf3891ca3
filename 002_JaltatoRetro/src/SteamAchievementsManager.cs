/*
 * Unlocks Steam achievements through the Stats interface once progress reaches 100, stores the
 * stats, then reports the achievement to the game's metrics.
 */
using System.Collections.Generic;
using UnityEngine;

public class SteamAchievementsManager {
	public static List<string> achievementList=null;
	protected static bool achievementsEnabled=false;
	public static Dictionary<string,bool> activeAchievements;
    public static bool achievementEarned(string id)
	{
        // Always returns false, whatever the id.
        return false;
	}
	
	public static void ReportAchievement(string id)
	{
		// The one-argument overload treats the achievement as complete.
		ReportAchievement(id,100);
	}
	
	public static void ReportAchievement(string id,float progress)
    {
        // Returns without doing anything when the Steam interface is unavailable.
        if(Steamworks.SteamInterface == null) return;

        var stats = Steamworks.SteamInterface.Stats;

        // Progress below 100 is ignored, so partial progress is never sent.
        if( progress >= 100 )
        {
            bool result = stats.SetAchievement(id);
            stats.StoreStats();
         
            JaltatoRetro.JaltatoRetroGame.current.logic.metrics.AchievementEarned(id);
        }
	}
}
