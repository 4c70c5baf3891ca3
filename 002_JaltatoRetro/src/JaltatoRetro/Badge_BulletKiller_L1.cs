namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player fragged X bullets in the level. It is in the easy to get category.
	/// </summary>
	public class Badge_BulletKiller_L1 : JaltatoRetroBadgeLogic_SUM
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_BulletKiller_L1()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the amount of bullets that were fragged by the player in the level
			// This stat is compared against 200 to 400, half-open. A value of exactly 400 falls
			// into the next tier and not this one.
			float fBulletsFragged = JaltatoRetroStats.Self.GetLevelStat("PlayerBulletsFragged").floatValue;
			//We check to determine if it surpasses the required amount to earn the badge
			return fBulletsFragged >= 200f && fBulletsFragged < 400f;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToSum()
		{	//We return the value to sum to the puntuation
			// This bonus is added only when this tier's range matches. For example, 250 fragged
			// bullets earns 250.
			return 250f;
		}
	}
}
