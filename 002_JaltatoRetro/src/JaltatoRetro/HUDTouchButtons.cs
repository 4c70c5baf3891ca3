/*
 * Two more HUD touch areas, both polled through IsPressed. The back area draws one sprite at (18,
 * 18) and only mirrors the touch into a flag, with no visual change. The bomb area repeats the
 * fire-button pattern with the same two textures, swapped on Down and Up. It sits at the same X of
 * 100 but at Screen.height minus 230 rather than minus 100, so it is 130 pixels away from the fire
 * button on that column.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class GUI2DBackTouchArea : GUI2DTouchArea
	{
		protected bool _pressed;
		protected Sprite _base;
		
		public GUI2DBackTouchArea(Rect rect) : base (rect)
	    {
			// The sprite is centred on its texture midpoint, so (18, 18) is where the image centre
			// lands.
			_base = new Sprite();
	        _base.MainTexture = ResourcesManager.Self.LoadGUITexture("iback");
			_base.CenterX = _base.MainTexture.width / 2;
			_base.CenterY = _base.MainTexture.height / 2;
			_base.X = 18;
			_base.Y = 18;
		}
		
		public bool IsPressed
		{
			get { return _pressed; }
		}
		
		public override void Update ()
		{
			base.Update ();
		}
	    
	    /// <summary>
	    /// The flag stays true from Down until Up, so polling code sees a held touch as pressed on
	    /// every frame in between.
	    /// </summary>
	    public override void Down (Vector2 position)
	    {
	        base.Down (position);
	        
			_pressed = true;
	    }
	    
	    public override void Up (Vector2 position)
	    {
	        base.Up (position);
			
			_pressed = false;
		
	    }
	    
	    public override void Pressed (Vector2 position)
	    {
	        base.Pressed (position);
	    }
	
	
	    /// <summary>
	    /// After the base teardown, the one sprite created in the constructor is released here.
	    /// </summary>
	    public override void Destroy ()
	    {
			base.Destroy ();
			_base.Destroy();
	    }


	   
	}
	
	
	
	public class GUI2DBombTouchArea : GUI2DTouchArea
	{
		protected bool _pressed;
		protected Sprite _base;
		protected Sprite _rollover;
		
		/// <summary>
		/// Textures and X match the fire button, and only the Y offset differs. Both sprites share
		/// a centre point so visibility swaps happen in place, and the rollover starts hidden.
		/// </summary>
		public GUI2DBombTouchArea(Rect rect) : base (rect)
	    {
			_base = new Sprite();
	        _base.MainTexture = ResourcesManager.Self.LoadGUITexture("firebutton");
			_base.CenterX = _base.MainTexture.width / 2;
			_base.CenterY = _base.MainTexture.height / 2;
			
			_rollover = new Sprite();
	        _rollover.MainTexture = ResourcesManager.Self.LoadGUITexture("firebuttonbg");
			_rollover.CenterX = _rollover.MainTexture.width / 2;
			_rollover.CenterY = _rollover.MainTexture.height / 2;
			_rollover.X = _base.X = 100;
			_rollover.Y = _base.Y = (Screen.height - 230);
			_rollover.Visible = false;
		}
		
		public bool IsPressed
		{
			get { return _pressed; }
		}
		
		public override void Update ()
		{
			base.Update ();
		}
	    
	    /// <summary>
	    /// Down marks the area as pressed and shows the rollover in place of the base image.
	    /// </summary>
	    public override void Down (Vector2 position)
	    {
	        base.Down (position);
	        
			_pressed = true;
			
			_base.Visible = false;
			_rollover.Visible = true;
		    
	    }
	    
	    /// <summary>
	    /// Up restores the base image. The rollover stays visible if an Up never arrives.
	    /// </summary>
	    public override void Up (Vector2 position)
	    {
	        base.Up (position);
			
			_pressed = false;
			_base.Visible = true;
			_rollover.Visible = false;
		
	    }
	    
	    public override void Pressed (Vector2 position)
	    {
	        base.Pressed (position);
	    }
	
	
	    /// <summary>
	    /// Both sprites are released after the base teardown.
	    /// </summary>
	    public override void Destroy ()
	    {
			base.Destroy ();
			_base.Destroy();
			_rollover.Destroy();
	    }


	   
	}
	
}
