/*
 * Touch button that tints its material and drives the shared GUI3D hint while it is hovered or
 * focused, and raises separate events for left and right mouse presses.
 */
using UnityEngine;
using telvaTro.GUI3D;


public class GUI3DButtonScript : TouchButton{
	
	public object Info;

	public string Hint = string.Empty;

	public event MouseEvent MouseDownSx;
	public event MouseEvent MouseDownDx;
	
	protected Color StandardColor=Color.white;
	protected bool _rolled=false;
	
	protected Transform Scale9Child;
	
	public GUI3DButtonScript(){
	}
	
	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		if (!_enabledUpdate){
			return;
		}
		base.Update();
				
		if (_over || IsCurrent){
			
			// _rolled makes the tint and hint placement happen only on the first hovered frame;
			// FadeIn still runs every frame.
			if (!_rolled){
				if (renderer!=null){
					renderer.material.SetColor("_Color",new Color(0.9f,0.9f,1.0f,1.0f));	
				}
				
				GUI3DHint.current.PlaceOnMouse();
				GUI3DHint.current.SetSelected(this,Hint);
			}
			GUI3DHint.current.FadeIn();
			
			_rolled=true;
		}else{
			if (_rolled && renderer!=null){
				renderer.material.SetColor("_Color",new Color(1,1,1,1));	
			}
			// Only the button the hint currently shows fades it out, so leaving one button does
			// not hide another's hint.
			if (this == GUI3DHint.current.selected){
				GUI3DHint.current.FadeOut();
			}
			
			_rolled=false;
		}
	}
	public override void hMouseDown(){
		base.hMouseDown();

		// Button 0 is left and 1 is right, read in the same frame as the base press.
		if (Input.GetMouseButtonDown(0) && MouseDownSx!=null){
			MouseDownSx(this,null);
		}
		if (Input.GetMouseButtonDown(1) && MouseDownDx!=null){
			MouseDownDx(this,null);
		}
	}
	
	protected void UpdateAccessibility(){
	}
	
}
