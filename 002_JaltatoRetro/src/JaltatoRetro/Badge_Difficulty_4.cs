namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the difficulty of the game is Gopnik!
	/// </summary>
	public class Badge_Difficulty_4 : JaltatoRetroBadgeLogic_MUL
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Difficulty_4()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We check the difficulty by using the difficulty setter
			// This passes only when the setting is exactly 4, the highest setting any difficulty
			// badge checks.
			return OptionsManager.difficulty == 4;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToMul()
		{	//We return the multiplier of the badge
			// The factor is read from the current difficulty definition and shared with the other
			// difficulty badges.
			return JaltatoRetroOptions.currentDifficulty.BadgeMultiplier;
		}
	}
}
