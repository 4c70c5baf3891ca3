/*
 * Textured 2D element that attaches itself to Root2D when constructed and draws its texture with
 * Unity's immediate-mode GUI. Position and angle build a local matrix multiplied with the parent's
 * world matrix, and every change cascades to the children. Size and center build a draw rectangle
 * shifted so the center sits at the origin. Scale is kept out of the matrix and applied at draw
 * time, and alpha is folded into the tint color.
 */
using UnityEngine;

public class Sprite : Element2D 
{
	protected Texture _MainTexture; 
	public Texture MainTexture
	{
		get
		{
			return _MainTexture;
		}
		set
		{
			_MainTexture = value;
			
			// Size is taken from the texture only when one is assigned.
			if( _MainTexture != null )
				_Size = new Vector2( (float)_MainTexture.width, (float) _MainTexture.height );
			// Also called with a null texture, which falls back to a 1 by 1 rectangle.
			UpdateRectangle();
		}
	}
	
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
			_angleChanged = true;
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
	
	protected Vector2    _Scale =    new Vector2( 1.0f, 1.0f );
	/// <summary>
	/// Once any scale setter runs, the flag stays true, so every later Draw applies the scale even
	/// if it is set back to 1.
	/// </summary>
	protected bool _scaleChanged;
	protected bool _angleChanged;
	public float        ScaleX
	{
		get
		{
			return _Scale.x;
		}
		set
		{
			_Scale.x = value;
			_scaleChanged = true;
			UpdateMatrix();
		}
	}
	
	public float        ScaleY
	{
		get
		{
			return _Scale.y;
		}
		set
		{
			_Scale.y = value;
			_scaleChanged = true;
			UpdateMatrix();
		}
	}
	
	protected Vector2    _Size =      new Vector2( 1.0f, 1.0f );
	public float        Width
	{
		get
		{
			return _Size.x;
		}
		set
		{
			_Size.x = value;
			UpdateRectangle();
		}
	}
	
	public float        Height
	{
		get
		{
			return _Size.y;
		}
		set
		{
			_Size.y = value;
			UpdateRectangle();
		}
	}
	
	protected Vector2    _Center =    new Vector2( 0.0f, 0.0f );
	public float        CenterX
	{
		get
		{
			return _Center.x;
		}
		set
		{
			_Center.x = value;
			UpdateRectangle();
		}
	}
	
	public float        CenterY
	{
		get
		{
			return _Center.y;
		}
		set
		{
			_Center.y = value;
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
			UpdateVisibility();
		}
	}
	
	protected float          _Alpha = 		1f;
	public float            Alpha
	{
		get
		{
			return _Alpha;
		}
		set
		{
			_Alpha = value;
			UpdateAlpha();
		}
	}
	
	public Color     color = Color.white;
	
	protected Matrix4x4 _LocalMatrix = new Matrix4x4();
	private Rect _Rectangle = new Rect( 0, 0, 1, 1 );
	
	
	
	protected bool _Over;
	protected bool _Clicked;
	
	private int touchCount;
	
	
	public Sprite()
	{
		// AddChild already recomputes the matrix; the second call repeats it against Root2D.
		Root2D.Self.AddChild( this );
		UpdateMatrix();
	}
	
	/// <summary>
	/// Scale is fixed at one here; ScaleX and ScaleY are applied only in Draw. With no rotation, a
	/// parent at x 10 and a child at x 5 give a world x of 15.
	/// </summary>
	public override void UpdateMatrix()
	{
		// Set matrix
		_LocalMatrix = Matrix4x4.TRS(
		new Vector3( X, Y, 0 ),
    	Quaternion.Euler( new Vector3(0, 0, _Angle)),
    	Vector3.one / 1.0f
    	);
    	
    	if( Parent == null )
    		_WorldMatrix = _LocalMatrix;
    	else
    		_WorldMatrix = _LocalMatrix * Parent.WorldMatrix;
		
		
		// Update Children Matrix
		foreach( IElement2D iguanaElement in _Elements )
			iguanaElement.UpdateMatrix();
	}
	
	public void UpdateRectangle()
	{
		// The rectangle is offset by the negated center: width 32 with CenterX 16 spans x from -16
		// to 16, so rotation turns around the center.
		if(MainTexture == null)
		{
			_Rectangle = new Rect( -CenterX, -CenterY, 1, 1 );
			return;
		}
		_Rectangle = new Rect( -CenterX, -CenterY, _Size.x, _Size.y );
	}
	
	public override void Update()
	{
		if(MainTexture == null)
			return;
		
		Rect collisionRectangle = new Rect( -CenterX, -CenterY, _Size.x, _Size.y );
		collisionRectangle.x += GetGlobalX();
		collisionRectangle.y += GetGlobalY();
		
		base.Update();
	}
	
	public virtual void UpdateVisibility()
	{
		
	}
	
	protected void UpdateAlpha()
	{	
		color = new Color(color.r,color.g,color.b,_Alpha);
	}
	/// <summary>
	/// GUI.matrix and GUI.color are global to the GUI pass, so both are saved and restored around
	/// this sprite's drawing.
	/// </summary>
	public override void Draw()
	{
		if(!_Visible)
			return;
		if( MainTexture != null )
		{
			Matrix4x4 prevGUIMatrix = GUI.matrix;
			GUI.matrix = _WorldMatrix;
			
		  Color col = GUI.color;
		  GUI.color = color;
			
			// ScaleAroundPivot changes GUI.matrix, which is restored after the texture is drawn.
			if( _scaleChanged )
				GUIUtility.ScaleAroundPivot(_Scale, Vector2.zero);
			
				
			GUI.DrawTexture( _Rectangle, MainTexture );
			GUI.color = col;
			GUI.matrix = prevGUIMatrix;
		}
		
		base.Draw();
	}
	
	/// <summary>
	/// Unlike the base, only detaches from the parent; children and the singleton registry are left
	/// untouched.
	/// </summary>
	public override void Destroy()
	{
		if( Parent != null )
			Parent.RemoveChild( this );
	}
	
	protected virtual void OnMouseEnter()
	{
		
	}
	
	protected virtual void OnMouseExit()
	{
		
	}
	
	protected virtual void OnMouseDown()
	{
		DispatchEvent( "MOUSE_DOWN" );
	}
	
	protected virtual void OnMouseUp()
	{
		DispatchEvent( "MOUSE_UP" );
	}
	
	protected virtual void OnMousePressing()
	{
		DispatchEvent( "MOUSE_PRESS" );
	}
	
	/// <summary>
	/// Reads the translation column of the world matrix, the sprite's origin in screen space.
	/// </summary>
	public float GetGlobalX()
	{
		return _WorldMatrix.m03;
	}
	
	public float GetGlobalY()
	{
		return _WorldMatrix.m13;
	}
}
