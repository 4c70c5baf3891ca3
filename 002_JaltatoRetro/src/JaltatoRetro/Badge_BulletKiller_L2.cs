namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player fragged X bullets in the level. It is in the medium to get category.
	/// </summary>
	public class Badge_BulletKiller_L2 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_BulletKiller_L2()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of bullets that were fragged by the player in the level
			// The lower limit 400 must equal the first tier's upper limit and the upper limit 600
			// the third tier's lower limit, so each count matches exactly one tier.
			float fBulletsFragged = JaltatoRetroStats.Self.GetLevelStat("PlayerBulletsFragged").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBulletsFragged >= 400f && fBulletsFragged < 600f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// This is double the first tier's bonus. A count of 450 earns 500 from this tier only.
			return 500f;
		}
	}
}
