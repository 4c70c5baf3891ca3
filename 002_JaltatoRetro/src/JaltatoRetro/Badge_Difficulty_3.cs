namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the difficulty of the game is Nightdive
	/// </summary>
	public class Badge_Difficulty_3 : JaltatoRetroBadgeLogic_MUL
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Difficulty_3()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We check the difficulty by using the difficulty setter
			// This passes only when the setting is exactly 3. Any value outside 0 to 4 leaves
			// every difficulty badge unmatched.
			return OptionsManager.difficulty == 3;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToMul()
		{	//We return the multiplier of the badge
			// The value comes from the current difficulty data. Changing the factor means editing
			// that definition, not this class.
			return JaltatoRetroOptions.currentDifficulty.BadgeMultiplier;
		}
	}
}
