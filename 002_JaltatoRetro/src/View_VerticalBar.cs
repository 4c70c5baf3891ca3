/*
 * Vertical slider: a ball sprite moves between Y 0 and the bar height, and GetValue returns its
 * position as a fraction, with 0 at the top. The ball follows the pointer while dragged, and the
 * two buttons move it one pixel per press event. While the bar is in use, focus goes to this bar's
 * target, and it returns to Scene3D on release.
 */
using System;
using EventSystem;
using UnityEngine;

public class View_VerticalBar : Sprite
{
	protected Sprite _BackGround;
	protected ButtonSimple _SubBt;      
	protected ButtonSimple _AddBt;      
	protected Sprite _ScBall;
	protected bool _Pressed = false;
	protected bool _BallPressing = false;
	
	public FocusManager.FocusTarget FocusTarget;
	
	protected bool _Initialized = false;
	protected int _BarHeight = 100;
	
	public View_VerticalBar (int height){
		
		_BarHeight = height;
		
		MainTexture = GUILibrary.Self.LoadTexture ("scbgv");
		
		_SubBt = new ButtonSimple();
		_SubBt.MainTexture = GUILibrary.Self.LoadTexture ("btdown"); 
		_SubBt.CenterY = _SubBt.MainTexture.width/2+10;
		_SubBt.CenterX = _SubBt.MainTexture.height/2;
		_SubBt.Y = 20;
		_SubBt.X = 20;
		_SubBt.AddEventListener("MOUSE_PRESS", hSubDown);
		_SubBt.AddEventListener("MOUSE_UP" , hGenericUp );
		AddChild (_SubBt);
		
		_AddBt = new ButtonSimple();
		_AddBt.MainTexture = GUILibrary.Self.LoadTexture ("btup"); 
		_AddBt.CenterY = _AddBt.MainTexture.width/2-10;
		_AddBt.CenterX = _AddBt.MainTexture.height/2;
		_AddBt.X = 20;
		_AddBt.AddEventListener("MOUSE_PRESS", hAddDown);
		_AddBt.AddEventListener("MOUSE_UP" , hGenericUp );
		AddChild (_AddBt);
		
		// The add button sits at the bar's far end, at a Y equal to the bar height.
		_AddBt.Y = _BarHeight;
		
		_ScBall = new Sprite();
		_ScBall.MainTexture = GUILibrary.Self.LoadTexture ("scball"); 
		_ScBall.CenterX = _ScBall.MainTexture.width/2;
		_ScBall.CenterY = 0;
		_ScBall.X = 20;
		_ScBall.AddEventListener("MOUSE_DOWN" , ScBallDown );
		_ScBall.AddEventListener("MOUSE_UP" , ScBallUp );
		AddChild (_ScBall);
		
		Image ball = new Image("scbgvo");
		AddChild (ball);
		
	}
	

	
	//LOOP
	public override void Update()
	{	
		if(!_Initialized){ _Pressed = true; _Initialized = true;  }
		if(!_Visible) return;
		
		// While dragged, the ball's Y is the pointer's top-down screen Y, since Unity reports
		// mouse Y from the bottom.
		if ( _BallPressing ) 
		{
			FocusManager.Self.SetFocus(FocusTarget);
			// Uses the world Y translation m13 as the vertical offset.
			_ScBall.Y = Screen.height - Input.mousePosition.y - _WorldMatrix.m13;
			BallClamp();
			// Dragging ends on the first frame button 0 is up, even without a MOUSE_UP on the
			// ball.
			if(!Input.GetMouseButton(0)) { 
				FocusManager.Self.SetFocus(FocusManager.FocusTarget.Scene3D); 
				_BallPressing = false; 
			}			
		}
		
		base.Update();
		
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
		// Decrementing moves the ball one pixel toward Y 0, and the clamp keeps it within 0 to the
		// bar height.
		_ScBall.Y--;
		BallClamp();
	}
	public void hAddDown(object sender , EventArgs args){
		if(!_Visible) return;
		_ScBall.Y++;
		BallClamp();
	}
	
	public void hGenericUp(object sender , EventArgs args){
		if(!_Visible) return;
		FocusManager.Self.SetFocus(FocusManager.FocusTarget.Scene3D);
	}
	
	protected void BallClamp(){
		if(_ScBall.Y<0)_ScBall.Y = 0;
		if(_ScBall.Y>_BarHeight)_ScBall.Y = _BarHeight;
	}
	
	public float GetValue()
	{
		// A height of 100 with the ball at Y 25 gives 0.25.
		return (float)_ScBall.Y/_BarHeight;
		
	}
	
	
}
