/// <summary>
/// Stick using the "turn" icon, with no behaviour of its own.
/// </summary>
public class View_StickTurn : View_Stick
{
	public View_StickTurn () : base("turn")
	{
	}
}
