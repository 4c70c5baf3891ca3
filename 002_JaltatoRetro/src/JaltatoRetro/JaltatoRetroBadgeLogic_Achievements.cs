/*
 * One class per Steam achievement. The id string each Check passes matches the aid that the base
 * constructor derives from the class name. Each Check reads counters from JaltatoRetroStats. Most
 * families add the running level value to the stored global total, so the level in play counts
 * toward progress. Check then hands that sum and a fixed goal to checkAndReportProgressive, which
 * reports percentage progress and returns true once the goal is met. The L1, L2 and L3 tiers of a
 * family read the same counter and differ only in their goal.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class Achievement_Killer_L1 : JaltatoRetroBadgeLogic_Achievement
	{

		/// <summary>
		/// The base constructor sets aid to "Killer_L1" from this type's name and flags the
		/// instance as an achievement.
		/// </summary>
		public Achievement_Killer_L1() : base(){}

		public override bool Check()
		{
			// Adds this level's kills to the saved total. For example, 120 + 230 = 350 against the
			// goal of 500 reports 70 percent and returns false.
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerKills").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerKills").floatValue;
			return checkAndReportProgressive("Killer_L1",points,500);
		}
	}

	public class Achievement_Killer_L2 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Killer_L2() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerKills").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerKills").floatValue;
			// Reads the same sum as the first tier, so one kill count advances every tier, each
			// toward its own goal.
			return checkAndReportProgressive("Killer_L2",points,1000);
		}
	}

	public class Achievement_Killer_L3 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Killer_L3() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerKills").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerKills").floatValue;
			return checkAndReportProgressive("Killer_L3",points,10000);
		}
	}

	public class Achievement_Absorber_L1 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Absorber_L1() : base(){}

		public override bool Check()
		{
			// Tiers need 50, 100 and 200 absorbed bullets. A sum of 200 satisfies all three.
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerAbsorbedBullets").floatValue;
			return checkAndReportProgressive("Absorber_L1",points,50);
		}
	}

	public class Achievement_Absorber_L2 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Absorber_L2() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerAbsorbedBullets").floatValue;
			return checkAndReportProgressive("Absorber_L2",points,100);
		}
	}

	public class Achievement_Absorber_L3 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Absorber_L3() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerAbsorbedBullets").floatValue;
			return checkAndReportProgressive("Absorber_L3",points,200);
		}
	}

	public class Achievement_LuchaLibre_L1 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_LuchaLibre_L1() : base(){}

		public override bool Check()
		{
			// Counts body kills toward goals of 100, 250 and 500 across the three tiers.
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerBodyKills").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerBodyKills").floatValue;
			return checkAndReportProgressive("LuchaLibre_L1",points,100);
		}
	}

	public class Achievement_LuchaLibre_L2 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_LuchaLibre_L2() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerBodyKills").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerBodyKills").floatValue;
			return checkAndReportProgressive("LuchaLibre_L2",points,250);
		}
	}

	public class Achievement_LuchaLibre_L3 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_LuchaLibre_L3() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerBodyKills").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerBodyKills").floatValue;
			return checkAndReportProgressive("LuchaLibre_L3",points,500);
		}
	}

	public class Achievement_Gunner_L1 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Gunner_L1() : base(){}

		public override bool Check()
		{
			// Bullets fired, with goals of 5000, 20000 and 100000, so the top tier reports only 5
			// percent at the first tier's goal.
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerBulletsFired").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerBulletsFired").floatValue;
			return checkAndReportProgressive("Gunner_L1",points,5000);
		}
	}

	public class Achievement_Gunner_L2 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Gunner_L2() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerBulletsFired").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerBulletsFired").floatValue;
			return checkAndReportProgressive("Gunner_L2",points,20000);
		}
	}

	public class Achievement_Gunner_L3 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Gunner_L3() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerBulletsFired").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerBulletsFired").floatValue;
			return checkAndReportProgressive("Gunner_L3",points,100000);
		}
	}

	public class Achievement_PowerHouse_L1 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_PowerHouse_L1() : base(){}

		public override bool Check()
		{
			// Power-ups picked, with goals of 50, 100 and 500.
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerPowerUPsPicked").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerPowerUPsPicked").floatValue;
			return checkAndReportProgressive("PowerHouse_L1",points,50);
		}
	}

	public class Achievement_PowerHouse_L2 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_PowerHouse_L2() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerPowerUPsPicked").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerPowerUPsPicked").floatValue;
			return checkAndReportProgressive("PowerHouse_L2",points,100);
		}
	}

	public class Achievement_PowerHouse_L3 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_PowerHouse_L3() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerPowerUPsPicked").floatValue;
			points += JaltatoRetroStats.Self.GetGlobalStat("PlayerPowerUPsPicked").floatValue;
			return checkAndReportProgressive("PowerHouse_L3",points,500);
		}
	}


	public class Achievement_Resilient_L1 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Resilient_L1() : base(){}

		public override bool Check()
		{
			// Unlike the other families, Resilient reads only the level counter, with no global
			// total added. The goals of 10, 15 and 20 are measured against that counter alone.
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue;
			return checkAndReportProgressive("Resilient_L1",points,10);
		}
	}

	public class Achievement_Resilient_L2 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Resilient_L2() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue;
			return checkAndReportProgressive("Resilient_L2",points,15);
		}
	}

	public class Achievement_Resilient_L3 : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Resilient_L3() : base(){}

		public override bool Check()
		{
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue;
			return checkAndReportProgressive("Resilient_L3",points,20);
		}
	}

	public class Achievement_Ballistic : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Ballistic() : base(){}

		public override bool Check()
		{
			// Same level-plus-global sum as the other families, written in the other order, with a
			// single goal of 1000.
			float points = JaltatoRetroStats.Self.GetGlobalStat("PlayerBombsHits").floatValue 
				+ JaltatoRetroStats.Self.GetLevelStat("PlayerBombsHits").floatValue;
			return checkAndReportProgressive("Ballistic",points,1000);
		}
	}

	public class Achievement_Dodging : JaltatoRetroBadgeLogic_Achievement
	{

		public Achievement_Dodging() : base(){}

		public override bool Check()
		{
			// Single tier that compares the level's PlayerFirstHitTime against 300. For example, a
			// reading of 150 reports 50 percent.
			float points = JaltatoRetroStats.Self.GetLevelStat("PlayerFirstHitTime").floatValue;
			return checkAndReportProgressive("Dodging",points,300);
		}
	}
}
