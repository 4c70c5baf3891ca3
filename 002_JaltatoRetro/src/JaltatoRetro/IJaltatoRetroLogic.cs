namespace JaltatoRetro
{
	/// <summary>
	/// Marks the logic side of the game's logic/view pairs.
	/// </summary>
	public interface IJaltatoRetroLogic
	{
	}
}
