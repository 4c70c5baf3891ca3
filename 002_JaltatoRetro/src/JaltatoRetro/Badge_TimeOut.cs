namespace JaltatoRetro
{
	/// <summary>
	/// Badge used to determine if the player exceded the time allowed to complete a level. It is used as a multiplier.
	/// </summary>
	public class Badge_TimeOut : JaltatoRetroBadgeLogic_MUL
	{
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public Badge_TimeOut()
		{
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override bool Check()
		{	//We find the time that the player took along with the time limit
			// The elapsed time comes from the current level's timeline and the limit from the
			// level definition, so both must describe the same level.
			float fTime = LevelLogic.current.timeLine.time;
			// The comparison is strict, so finishing exactly at the limit does not trigger this
			// badge.
			float fTimeLimit = LevelLogic.current.levelDef.TimeLimit;
			//We check to determine if it surpasses the required amount to earn the badge
			return fTime > fTimeLimit;
		}
		
		/// <summary>
		/// See JaltatoRetroBadgeLogic
		/// </summary>
		public override float GetValueToMul()
		{	//We return the value to multiply the puntuation achieved
			// A factor of zero wipes out the whole score whenever the time limit is exceeded,
			// whatever the other badges add or multiply.
			return 0f;
		}
	}
}
