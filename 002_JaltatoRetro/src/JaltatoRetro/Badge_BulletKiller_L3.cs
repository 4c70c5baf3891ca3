namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player fragged X bullets in the level. It is in the hard to get category.
	/// </summary>
	public class Badge_BulletKiller_L3 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_BulletKiller_L3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of bullets that were fragged by the player in the level
			// The top tier is unbounded, so every count of 600 or more passes. A count below 200
			// earns no BulletKiller bonus at all.
			float fBulletsFragged = JaltatoRetroStats.Self.GetLevelStat("PlayerBulletsFragged").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBulletsFragged >= 600f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// A count of 600 or higher earns 1000 once, however far the count goes past the limit.
			return 1000f;
		}
	}
}
