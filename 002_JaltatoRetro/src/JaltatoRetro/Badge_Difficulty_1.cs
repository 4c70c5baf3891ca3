namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the difficulty of the game is Ultra Violence
	/// </summary>
	public class Badge_Difficulty_1 : JaltatoRetroBadgeLogic_MUL
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Difficulty_1()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We check the difficulty by using the difficulty setter
			// This passes only when the setting is exactly 1. The five difficulty checks never
			// pass together.
			return OptionsManager.difficulty == 1;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToMul()
		{	//We return the multiplier of the badge
			// The factor is shared with the other difficulty badges and read from the current
			// difficulty's definition.
			return JaltatoRetroOptions.currentDifficulty.BadgeMultiplier;
		}
	}
}
