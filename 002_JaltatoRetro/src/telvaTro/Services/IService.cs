namespace telvaTro.Services
{
	/// <summary>
	/// Marks a class that can be registered in the service locator.
	/// </summary>
	public interface IService
	{
	}
}
