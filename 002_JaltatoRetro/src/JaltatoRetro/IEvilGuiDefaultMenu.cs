namespace JaltatoRetro
{
	/// <summary>
	/// A menu built by EvilGuiDefaultMenu.Create; the view states only tear it down.
	/// </summary>
	public interface IEvilGuiDefaultMenu
	{
		void Destroy();
	}
}
