namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the difficulty of the game is Hey, I'm even older than my PC
	/// </summary>
	public class Badge_Difficulty_2 : JaltatoRetroBadgeLogic_MUL
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_Difficulty_2()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We check the difficulty by using the difficulty setter
			// This passes only when the setting is exactly 2. The factor applied comes from the
			// current difficulty definition and not from this check.
			return OptionsManager.difficulty == 2;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToMul()
		{	//We return the multiplier of the badge
			// Nothing here ties this value to difficulty 2. It returns whatever the current
			// difficulty definition holds.
			return JaltatoRetroOptions.currentDifficulty.BadgeMultiplier;
		}
	}
}
