/*
 * Horizontal slider: a ball sprite moves between 0 and the bar width, and GetValue returns its
 * position as a fraction. The ball follows the pointer while dragged, and the side buttons nudge
 * it one pixel per press event. While the bar is in use, focus goes to this bar's target, and it
 * returns to Scene3D on release.
 */
using System;
using EventSystem;
using UnityEngine;

public class View_HorizontalBar : Sprite
{
	protected Sprite _BackGround;
	protected ButtonSimple _SubBt;      
	protected ButtonSimple _AddBt;      
	protected Sprite _ScBall;
	protected bool _Pressed = false;
	protected bool _BallPressing = false;
	
	public FocusManager.FocusTarget FocusTarget;
	
	protected bool _Initialized = false;
	protected int _BarWidth = 400;
	
	public View_HorizontalBar (int width){
		
		_BarWidth = width;
		
		MainTexture = GUILibrary.Self.LoadTexture ("scbg");
		
		_ScBall = new Sprite();
		_ScBall.MainTexture = GUILibrary.Self.LoadTexture ("scball"); 
		_ScBall.CenterX = _ScBall.MainTexture.width/2;
		_ScBall.CenterY = 0;
		_ScBall.Y = -2;
		_ScBall.AddEventListener("MOUSE_DOWN" , ScBallDown );
		_ScBall.AddEventListener("MOUSE_UP" , ScBallUp );
		AddChild (_ScBall);

		_SubBt = new ButtonSimple();
		_SubBt.MainTexture = GUILibrary.Self.LoadTexture ("btsub"); 
		_SubBt.CenterX = _SubBt.MainTexture.width/2+10;
		_SubBt.CenterY = _SubBt.MainTexture.height/2;
		_SubBt.Y = 15;
		_SubBt.X = -10;
		_SubBt.AddEventListener("MOUSE_PRESS", hSubDown);
		_SubBt.AddEventListener("MOUSE_UP" , hGenericUp );
		AddChild (_SubBt);
		
		_AddBt = new ButtonSimple();
		_AddBt.MainTexture = GUILibrary.Self.LoadTexture ("btadd"); 
		_AddBt.CenterX = _AddBt.MainTexture.width/2-10;
		_AddBt.CenterY = _AddBt.MainTexture.height/2;
		_AddBt.Y = 15;
		_AddBt.X = 22;
		_AddBt.AddEventListener("MOUSE_PRESS", hAddDown);
		_AddBt.AddEventListener("MOUSE_UP" , hGenericUp );
		AddChild (_AddBt);
		
		// Moves the add button to just past the bar's right end, overriding the earlier X of 22.
		_AddBt.X = _BarWidth + 8;
		
		
	}
	

	
	//LOOP
	public override void Update()
	{	
		if(!_Initialized){ _Pressed = true; _Initialized = true; }
		if(!_Visible) return;
		
		if ( _BallPressing ) 
		{
			FocusManager.Self.SetFocus(FocusTarget);
			// The ball is a child, so its X is the pointer's screen X minus the bar's world X
			// translation.
			_ScBall.X = Input.mousePosition.x - _WorldMatrix.m03;
			BallClamp();
			// Dragging ends on the first frame mouse button 0 is up, even without a MOUSE_UP on
			// the ball.
			if(!Input.GetMouseButton(0)) { FocusManager.Self.SetFocus(FocusManager.FocusTarget.Scene3D); _BallPressing = false; }			
		}
		
		base.Update();
		
	}
	
	public void Flip(){
		_SubBt.MainTexture = GUILibrary.Self.LoadTexture ("btadd"); 
		// Negating the width mirrors each button, and subtracting the now negative width moves X
		// right by the original width.
		_SubBt.Width*=-1;
		_SubBt.X -= _SubBt.Width;
		
		_AddBt.MainTexture = GUILibrary.Self.LoadTexture ("btsub"); 
		_AddBt.Width*=-1;
		_AddBt.X -= _AddBt.Width + 12;
	}
	
	protected override void OnMouseDown()
	{	if(!_Visible) return;
		FocusManager.Self.SetFocus(FocusTarget);
		_Pressed = true;
	}
	
	public void ScBallDown(object sender , EventArgs args){
		if(!_Visible) return;
		
		
		_BallPressing = true;
	}
	public void ScBallUp(object sender , EventArgs args){
		if(!_Visible) return;
		_BallPressing = false;
	}
	public void hSubDown(object sender , EventArgs args){
		if(!_Visible) return;
		_ScBall.X--;
		BallClamp();
	}
	public void hAddDown(object sender , EventArgs args){
		if(!_Visible) return;
		_ScBall.X++;
		BallClamp();
	}
	
	public void hGenericUp(object sender , EventArgs args){
		if(!_Visible) return;
		FocusManager.Self.SetFocus(FocusManager.FocusTarget.Scene3D);
	}
	
	protected void BallClamp(){
		if(_ScBall.X<0)_ScBall.X = 0;
		if(_ScBall.X>_BarWidth)_ScBall.X = _BarWidth;
	}
	
	public float GetValue()
	{
		// A width of 400 with the ball at X 100 gives 0.25.
		return (float)_ScBall.X/_BarWidth;
		
	}
	public void SetValue(float val)
	{
		// Not clamped, so a value outside 0 to 1 leaves the ball off the bar until the next clamp.
		_ScBall.X = val*_BarWidth;

	}
	
	
}
