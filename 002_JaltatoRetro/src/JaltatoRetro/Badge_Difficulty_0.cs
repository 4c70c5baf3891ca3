namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the difficulty of the game is Kill Me Bro!
	/// </summary>
	public class Badge_Difficulty_0 : JaltatoRetroBadgeLogic_MUL
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Difficulty_0()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We check the difficulty by using the difficulty setter
			// Exactly one difficulty badge passes for a given setting from 0 to 4. Any other
			// setting matches none of them, and no difficulty multiplier applies.
			return OptionsManager.difficulty == 0;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToMul()
		{	//We return the multiplier of the badge
			// The multiplier comes from the current difficulty's data, not from this class. So
			// every difficulty badge returns whatever factor that definition holds.
			return JaltatoRetroOptions.currentDifficulty.BadgeMultiplier;
		}
	}
}
