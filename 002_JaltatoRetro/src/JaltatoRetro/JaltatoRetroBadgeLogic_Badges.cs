/*
 * Scoring badges. The two multiplier badges scale the shared LASTMUL by their factor. The two
 * additive badges add a bonus to the value passed through Compute. The Resilient ranges do not
 * overlap, so at most one of them applies.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class Badge_DodgyDancer : JaltatoRetroBadgeLogic_MUL
	{

		public Badge_DodgyDancer() : base(){}

		public override bool Check()
		{
			// The level outro states set WIN before processing badges. This returns true only for
			// a won level with no hits and no body hits.
			return (JaltatoRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue == 0) 
				&& (JaltatoRetroStats.Self.GetLevelStat("PlayerBodyHits").floatValue == 0) 
				 && WIN;
		}

		public override float GetValueToMul()
		{
			return 1.25f;
		}
	}

	public class Badge_ArcadeMaster : JaltatoRetroBadgeLogic_MUL
	{

		public Badge_ArcadeMaster() : base(){}

		public override bool Check()
		{
			return JaltatoRetroStats.Self.GetLevelStat("RetroStyle").floatValue > 0;
		}

		public override float GetValueToMul()
		{
			return 1.1f;
		}
	}

	public class Badge_Resilient_L1 : JaltatoRetroBadgeLogic_SUM
	{

		public Badge_Resilient_L1() : base(){}
		
		public override bool Check()
		{
			float absorbedBullets = JaltatoRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
			// Counts hits that were not absorbed. For example, 30 hits with 8 absorbed gives 22,
			// which falls inside [10, 25) and earns 250.
			float bulletHits = JaltatoRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue - absorbedBullets;
			return (bulletHits >= 10) && (bulletHits < 25);
		}
		
		public override float GetValueToSum()
		{
			return 250;
		}
	}

	public class Badge_Resilient_L2 : JaltatoRetroBadgeLogic_SUM
	{
		
		public Badge_Resilient_L2() : base(){}
		
		public override bool Check()
		{
			float absorbedBullets = JaltatoRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
			float bulletHits = JaltatoRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue - absorbedBullets;
			// Takes over where the first tier stops. A count of 25 falls here and earns 500. A
			// count of 40 or more earns neither.
			return (bulletHits >= 25) && (bulletHits < 40);
		}
		
		public override float GetValueToSum()
		{
			return 500;
		}
	}
}
