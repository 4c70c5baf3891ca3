namespace JaltatoRetro
{
	/// <summary>
	/// Marks the view side of the game's logic/view pairs.
	/// </summary>
	public interface IJaltatoRetroView
	{
	}
}
