/*
 * On-screen joystick built from a base texture and three overlay sprites: a rotating background,
 * an icon and a light that tracks the pointer. After a press on the stick, MoveLight runs each
 * frame the button or a touch is held. It moves the light to the pointer, limits it to a circle,
 * scales it by distance and passes the offset to Exec, which stores MoveVector.
 */
using System;
using UnityEngine;

public class View_Stick : Sprite
{
	protected Sprite _BackGround;
	protected Sprite _Icon;
	protected Sprite _Light;

	public FocusManager.FocusTarget FocusTarget;

	protected bool _Initialized = false;
	public Vector3 MoveVector = Vector3.zero;

	protected bool _Pressed = false;

	public View_Stick (string iconName)
	{
		MainTexture = GUILibrary.Self.LoadTexture ("ballbg");
		
		_BackGround = new Sprite();
		_BackGround.MainTexture = GUILibrary.Self.LoadTexture ("ball"); 
		_BackGround.CenterX = _BackGround.MainTexture.width/2;
		_BackGround.CenterY = _BackGround.MainTexture.height/2;
		_BackGround.X = CenterX;
		_BackGround.Y = CenterY;
		
		_Icon = new Sprite();
		_Icon.MainTexture = GUILibrary.Self.LoadTexture ("ball"+iconName);
		_Icon.CenterX = _BackGround.MainTexture.width/2;
		_Icon.CenterY = _BackGround.MainTexture.height/2;
		 
		_Light = new Sprite();
		_Light.MainTexture = GUILibrary.Self.LoadTexture ("balllight");
		_Light.CenterX = _Light.MainTexture.width/2;
		_Light.CenterY = _Light.MainTexture.height/2;
		
	}

	public void DisableLight()
	{
		_Light.Visible = false;
	}


	
	public  void SyncAcquiredChild()
	{
		if( _BackGround.Width != Width) 
		{
			_BackGround.Width = Width;	_BackGround.Height = Height;
			_Icon.Width = Width;		_Icon.Height = Height;
			_Light.Width = Width;		_Light.Height = Height;

			_BackGround.CenterX = Width/2;_BackGround.CenterY = Height/2;
			_Icon.CenterX = Width/2;	  _Icon.CenterY = Height/2;
			
			_Light.CenterX = _Light.MainTexture.width/2;
			_Light.CenterY = _Light.MainTexture.height/2;
		}
		
		_BackGround.X = _Icon.X = X + Width/2;
		_BackGround.Y = _Icon.Y = Y + Height/2;

		_Light.X = _BackGround.X;
		_Light.Y = _BackGround.Y;
		
	}




	
	//LOOP
	public override void Update()
	{		
		if(!_Initialized){ SyncAcquiredChild(); _Initialized = true; }
		// The else belongs to the inner if, so releasing both the mouse and touch while pressed
		// clears _Pressed.
		if( _Pressed ) 
			if(Input.GetMouseButton(0) || Input.touchCount > 0)MoveLight();
			else _Pressed = false;
		
		base.Update();
		
	}

	protected void MoveLight()
	{	if(!_Pressed)return;
		float ActualX = X + Width/2;
		float ActualY = Y + Height/2;
		_Light.X = Input.mousePosition.x;
		// Screen Y is flipped because Unity's mouse origin is at the bottom left.
		_Light.Y = Screen.height - Input.mousePosition.y;
			
		float cy = _Light.Y - ActualY;
		float cx = _Light.X - ActualX;
		
		float dx = (float)(Mathf.Atan2(cy ,cx));
		double Dist = Math.Sqrt(cx*cx + cy*cy);
		// Atan2 gives radians, and 57.29578 converts them to degrees.
		_Light.Angle = dx*57.29578f;
		
		_BackGround.Angle = _Light.Angle + 90;
		
		
		// With a 200-pixel base texture the light stays within 80 pixels of the centre. A pointer
		// 100 away is placed 80 away along the same direction, and dist becomes 80.
		float clampD = MainTexture.width/2f - 20;
		if(Dist > clampD)
		{
			_Light.X = ActualX + Mathf.Cos (dx)*clampD;
			_Light.Y = ActualY + Mathf.Sin (dx)*clampD;
			
			cx = Mathf.Cos (dx)*clampD;
			cy = Mathf.Sin (dx)*clampD;
			Dist = clampD;
		}
		// The light shrinks with distance: dist 0 gives 1 and dist 32 gives 0.5, and ScaleX loses
		// a further 0.001 per pixel.
		float sx = 4f/(4f + (float)Dist/8f);
		_Light.ScaleY = _Light.ScaleX = sx;
		
		_Light.ScaleX -= (float)(0.001f*Dist);
	
		// A pointer 30 right and 40 below the centre passes (30, 40, 50), giving a MoveVector of
		// (0.6, 0.8, 50).
		Exec (cx , cy , (float)Dist);	
	}
	
	protected virtual void Exec(float dx , float dy , float dist){
		// X and Y hold the unit direction and Z holds the distance in pixels. At dist 0 (pointer
		// exactly on the centre) the vector is zero.
		MoveVector = dist > 0 ? new Vector3(dx/dist , dy/dist , dist) : Vector3.zero;
	}
	
	protected override void OnMouseDown()
	{
		FocusManager.Self.SetFocus(FocusTarget);
		_Pressed = true;
	}
	protected override void OnMouseUp(){ _Pressed = false;}

	public override  void UpdateVisibility()
	{
		_Light.Visible = _Visible;
		_Icon.Visible = _Visible;
		_BackGround.Visible = _Visible;
		base.UpdateVisibility ();
	}
	
}
