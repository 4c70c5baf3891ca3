namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player fired X bullets in the level. It is in the medium to get category.
	/// </summary>
	public class Badge_Gunner_L2 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Gunner_L2()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of bullets that were fired by the player in the level
			// The lower limit 4000 matches the first tier's upper limit, and the upper limit 8000
			// matches the third tier's start, so each count has one tier.
			float fBulletsFired = JaltatoRetroStats.Self.GetLevelStat("PlayerBulletsFired").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBulletsFired >= 4000f && fBulletsFired < 8000f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// Firing 6000 bullets earns 500 from this tier only.
			return 500f;
		}
	}
}
