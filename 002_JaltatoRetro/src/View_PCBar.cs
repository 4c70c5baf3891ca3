/*
 * Slider that links a chair icon to the main camera's field of view. While the chair is dragged,
 * its X follows the pointer and writes the FOV; otherwise each frame reads the FOV back into the
 * chair's position. Both paths go through BallClamp, which limits X to 30..70, sets Y on a slope
 * and writes FOV = 90 - X.
 */
using System;
using EventSystem;
using UnityEngine;

public class View_PCBar : Sprite
{
	protected Sprite _BackGround;
	protected ButtonSimple _Chair;      
	protected Image _PC;
	
	protected bool _Pressed = false;
	protected bool _BallPressing = false;
	
	public FocusManager.FocusTarget FocusTarget;
	
	protected bool _Initialized = false;
	
	public View_PCBar (){
		
		MainTexture = GUILibrary.Self.LoadTexture ("empty");
		
		_PC = new Image("icoPc");
		_PC.CenterY = _PC.MainTexture.width/2-10;
		_PC.CenterX = _PC.MainTexture.height/2;
		_PC.Y = 20;
		_PC.X = 70;
		AddChild (_PC);
		
		_Chair = new ButtonSimple();
		_Chair.MainTexture = GUILibrary.Self.LoadTexture ("icoSedia"); 
		_Chair.CenterY = _Chair.MainTexture.width/2+10;
		_Chair.CenterX = _Chair.MainTexture.height/2;
		_Chair.Y = 50;
		_Chair.X = 40;
		_Chair.AddEventListener("MOUSE_PRESS", hChairDown);
		_Chair.AddEventListener("MOUSE_UP" , hGenericUp );
		AddChild (_Chair);
		
		
		
	}
	
	//LOOP
	public override void Update()
	{	
		if(!_Initialized){ _Pressed = true; _Initialized = true; }
		if(!_Visible) return;
		
		if ( _BallPressing ) 
		{
			FocusManager.Self.SetFocus(FocusTarget);
			_Chair.X = 25 + Input.mousePosition.x - _WorldMatrix.m03;
			BallClamp();
			if(!Input.GetMouseButton(0)) { 
				FocusManager.Self.SetFocus(FocusManager.FocusTarget.Scene3D); 
				_BallPressing = false; 
			}			
		}else ReadFOV();
		
		base.Update();
		
	}
	
	
	
	protected override void OnMouseDown()
	{	if(!_Visible) return;
		FocusManager.Self.SetFocus(FocusTarget);
		_Pressed = true;
	}
	
	public void hChairDown(object sender , EventArgs args){
		
		if(!_Visible) return;
		_BallPressing = true;
	}

	
	public void hGenericUp(object sender , EventArgs args){
		// Cleared before the visibility check, so a release always ends dragging.
		_BallPressing = false;
		if(!_Visible) return;
		FocusManager.Self.SetFocus(FocusManager.FocusTarget.Scene3D);
	}
	
	protected void BallClamp(){
		if(_Chair.X < 30 )_Chair.X = 30;
		if(_Chair.X > 70 )_Chair.X = 70;
		
		_Chair.Y = -(_Chair.X/2.75f) + 65;
		
		WriteFOV();
		
	}
	
	protected void WriteFOV(){
		Camera.main.fov = 70 - _Chair.X + 20;
	}
	protected void ReadFOV(){
		
		_Chair.X = 70 - Camera.main.fov + 20;
		BallClamp();
	}
	
	
}
