/// <summary>
/// Stick with the "move" icon that zeroes the shared VerticalAxis each frame before updating.
/// </summary>
public class View_StickMove : View_Stick
{
	
	
	public View_StickMove () : base ("move")
	{
	}
	
	public static float VerticalAxis = 0f;
	
	public override void Update(){
		
		VerticalAxis = 0f;
		base.Update();		
		
	}
	
	public override void Draw(){
		base.Draw();
		
	}
	
	
}
