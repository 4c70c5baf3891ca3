/*
 * Text element that attaches itself to Root2D and draws a label under its world matrix. Position
 * and angle build a local matrix combined with the parent's, as in Sprite, and width and height
 * set a rectangle anchored at the origin. Text is stored in a GUIContent created in the
 * constructor and again in Draw if missing; subclasses replace DrawTextField to change how the
 * text is shown.
 */
using UnityEngine;

public class TextField : Element2D 
{
	
	
	protected float      _Angle =        0.0f;
	public float        Angle
	{
		get
		{
			return _Angle;
		}
		set
		{
			_Angle = value;
			UpdateMatrix();
		}
	}
	
	protected Vector2    _Position =    new Vector2();
	public float        X
	{
		get
		{
			return _Position.x;
		}
		set
		{
			_Position.x = value;
			UpdateMatrix();
		}
	}
	
	public float        Y
	{
		get
		{
			return _Position.y;
		}
		set
		{
			_Position.y = value;
			UpdateMatrix();
		}
	}
	
	/// <summary>
	/// Width and height default to 100 until set.
	/// </summary>
	protected int      _Width =      100;
	public int        Width
	{
		get
		{
			return _Width;
		}
		set
		{
			_Width = value;
			UpdateRectangle();
		}
	}
	
	protected int      _Height =      100;
	public int        Height
	{
		get
		{
			return _Height;
		}
		set
		{
			_Height = value;
			UpdateRectangle();
		}
	}
	

	protected bool          _Visible = 		true;
	public bool            Visible
	{
		get
		{
			return _Visible;
		}
		set
		{
			_Visible = value;
		}
	}
	
	public string DefaultText = "";
	protected GUIContent _TextContent;
	/// <summary>
	/// Reads and writes go straight to _TextContent, which is null until the constructor reaches
	/// its last step.
	/// </summary>
	public string Text
	{
		get
		{
			return _TextContent.text;
		}
		set
		{
			_TextContent.text = value;
		}
	}
	
	public string CoordinateBasis = "Standard";
	
	public bool MultiLine = true;
	public int MaxLen = 200;
	public string Style = "TextArea"; // can be "TextField"
	
	
	protected Rect _Rectangle = new Rect( 0, 0, 1, 1 );
	
	
	protected Matrix4x4 _LocalMatrix = new Matrix4x4();
	
	
	
	protected bool _Over;
	protected bool _Clicked;
	
	
	public TextField()
	{
		Root2D.Self.AddChild( this );
		UpdateMatrix();
		// DefaultText still holds its initializer here, so the initial text is empty unless a
		// subclass sets it first.
		if(_TextContent == null)
		{
			_TextContent = new GUIContent(DefaultText);
		}
	}
	/// <summary>
	/// Unlike Sprite, scale is always one and the rectangle is refreshed on every matrix change.
	/// </summary>
	public override void UpdateMatrix()
	{
		// Set matrix
		_LocalMatrix = Matrix4x4.TRS(
		new Vector3( X, Y, 0 ),
    	Quaternion.Euler( new Vector3(0, 0, _Angle)),
    	Vector3.one
    	);
    	
    	if( Parent == null )
    		_WorldMatrix = _LocalMatrix;
    	else
    		_WorldMatrix = _LocalMatrix * Parent.WorldMatrix;
		
		
		// Update Children Matrix
		foreach( IElement2D iguanaElement in _Elements )
			iguanaElement.UpdateMatrix();
		
		UpdateRectangle();
	}
	
	protected void UpdateRectangle()
	{
		_Rectangle = new Rect( 0, 0, Width, Height ); 
	}
	
	
	
	public override void Update()
	{
		
		base.Update();
		
	}
	
	public override void Draw()
	{
		if(!_Visible)
		{
			return;
		}
			
		
		
		if(_TextContent == null)
		{
			_TextContent = new GUIContent(DefaultText);
		}
		
		
		DrawTextField();
		
		base.Draw();
	}
	
	/// <summary>
	/// GUI.matrix is global, so it is saved and restored around the label.
	/// </summary>
	protected virtual void DrawTextField()
	{
		Matrix4x4 prevGUIMatrix = GUI.matrix;
		GUI.matrix = _WorldMatrix;
		GUI.Label( _Rectangle, _TextContent);
		GUI.matrix = prevGUIMatrix;
	}
	
	/// <summary>
	/// The mouse hooks only log through Trace.Log.
	/// </summary>
	protected virtual void OnMouseEnter()
	{
		Trace.Log( "Enter" );
	}
	
	protected virtual void OnMouseExit()
	{
		Trace.Log( "Exit" );
	}
	
	protected virtual void OnMouseDown()
	{
		Trace.Log( "Down" );
	}
	
	protected virtual void OnMouseUp()
	{
		Trace.Log( "Up" );
	}
}
