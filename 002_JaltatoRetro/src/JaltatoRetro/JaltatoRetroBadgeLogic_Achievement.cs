/*
 * Base for Steam achievements. Each helper first asks SteamAchievementsManager whether the id is
 * already earned and returns false if it is. Otherwise it reports to Steam and returns true only
 * when the goal is reached.
 */
namespace JaltatoRetro
{
	public class JaltatoRetroBadgeLogic_Achievement : JaltatoRetroBadgeLogic
	{
		public string aid;
		public JaltatoRetroBadgeLogic_Achievement()
		{
			// Builds the id from the full type name. For example,
			// "JaltatoRetro.Achievement_Killer_L1" splits at its first underscore only, which
			// leaves "Killer_L1".
			aid = this.GetType().ToString().Split(new char[]{'_'},2)[1];
			achievement = true;
		}

		public bool checkAndReportProgressive(string id, float actual, float limit)
		{ 
			if(SteamAchievementsManager.achievementEarned(id)) return false; 
			// Reports progress as a percentage. For example, 250 of a goal of 500 reports 50.
			// Values past the goal report more than 100.
			float currentValue = (actual / limit)*100;
			SteamAchievementsManager.ReportAchievement(id, currentValue); 
			if (actual >= limit) return true; 
			else return false; 
		} 

		public bool checkAndReport(string id, float actual, float limit)
		{ 
			if(SteamAchievementsManager.achievementEarned(id)) return false; 
			if (actual >= limit) {
				SteamAchievementsManager.ReportAchievement(id);
				return true; 
			}
			else return false; 
		} 

		public bool earn(string id)
		{ 
			if(SteamAchievementsManager.achievementEarned(id)) return false; 
			SteamAchievementsManager.ReportAchievement(id);
			return true;
		} 
	}
}
