/// <summary>
/// Button that scales to 1.1 while hovered and back to 1 on exit.
/// </summary>
public class ButtonSimple : ButtonBase
{
	public ButtonSimple ()
	{

	}

	protected override void OnMouseEnter ()
	{
		this.ScaleX = this.ScaleY = 1.1f;
		base.OnMouseEnter ();
	}

	protected override void OnMouseExit ()
	{
		this.ScaleX = this.ScaleY = 1f;
		base.OnMouseExit ();
	}

}
