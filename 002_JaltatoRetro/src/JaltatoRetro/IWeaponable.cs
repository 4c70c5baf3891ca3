namespace JaltatoRetro
{
	/// <summary>
	/// Owner of weapons and shields; its collision tag is handed to the bullets it fires.
	/// </summary>
	public interface IWeaponable
	{
		string collisionTag { get; }
	}
}
