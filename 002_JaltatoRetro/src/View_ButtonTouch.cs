/*
 * Touch button drawn as two sprites: its own rollover texture and a separate icon sprite over it,
 * hidden while pressed so the rollover shows. On the first Update the icon is sized and centred on
 * the button. After that, OnPress fires every frame the pointer is over it with mouse button 0
 * held or any touch active.
 */
using UnityEngine;
using JaltatoRetro;

public class View_ButtonTouch : Sprite
{
	public FocusManager.FocusTarget FocusTarget;

	protected Sprite _BackGround;	
	protected bool _Pressed;	
	protected bool _Initialized = false;

	public delegate void BtEvent();

	public event BtEvent OnPress;
	public bool Pressed{ get {return _Pressed;}}

	public View_ButtonTouch (string iconName , string rolloverName)
	{
		MainTexture = JaltatoRetro.ResourcesManager.Self.LoadGUITexture (rolloverName);
		
		_BackGround = new Sprite();
		_BackGround.MainTexture = GUILibrary.Self.LoadTexture (iconName);
		_BackGround.CenterX = _BackGround.MainTexture.width/2;
		_BackGround.CenterY = _BackGround.MainTexture.height/2;
		_BackGround.X = CenterX;
		_BackGround.Y = CenterY;
		
	}

	public  void SyncAcquiredChild()
	{
		// Resizes only when the widths differ, but positions are recomputed on every call,
		// centring the icon at X + Width/2.
		if( _BackGround.Width != Width) 
		{
			_BackGround.Width = Width;	_BackGround.Height = Height;
			_BackGround.CenterX = Width/2;_BackGround.CenterY = Height/2;
		}
		
		_BackGround.X = X + Width/2;
		_BackGround.Y = Y + Height/2;
		
		
	}




	
	//LOOP
	public override void Update()
	{	
		if(!_Initialized){ SyncAcquiredChild(); _Initialized = true; }
		base.Update();
	
		if(_Over)
		{	
			if(UnityEngine.Input.GetMouseButton(0) ||  UnityEngine.Input.touchCount > 0 )
			{ if(OnPress!=null) OnPress.Invoke();	 }
		}
		


		_BackGround.Visible = _Pressed?false:_Visible;
		
	}

	protected override void OnMouseDown()
	{	
		Trace.Log("D");
		_Pressed = true;
	
	}

	protected override void OnMouseUp()
	{	
		Trace.Log("U");
		_Pressed = false;
	}
	
	public override  void UpdateVisibility()
	{	
		_BackGround.Visible = _Visible;	
		base.UpdateVisibility ();
	}
	


	
}
