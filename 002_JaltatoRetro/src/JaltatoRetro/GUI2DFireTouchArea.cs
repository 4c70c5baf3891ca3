/*
 * Touch area that draws a fire button and swaps it for a second image while a touch is held. Down
 * sets the pressed flag, hides the base sprite and shows the rollover, and Up reverses all three.
 * Callers poll IsPressed instead of getting an event.
 */
using UnityEngine;

namespace JaltatoRetro
{
	public class GUI2DFireTouchArea : GUI2DTouchArea
	{
		
		protected bool _pressed;
		protected Sprite _base;
		protected Sprite _rollover;
		
		/// <summary>
		/// Both sprites are centred on their own texture midpoint and placed on the same point (x
		/// 100, y 100 less than Screen.height). Toggling visibility therefore replaces one image
		/// with the other in place, and the rollover starts hidden.
		/// </summary>
		public GUI2DFireTouchArea(Rect rect) : base (rect)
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
			_rollover.Y = _base.Y = (Screen.height - 100);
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
	    
	    public override void Down (Vector2 position)
	    {
	        base.Down (position);
	        
			_pressed = true;
			
			// A Down with no matching Up leaves the rollover showing and IsPressed true.
			_base.Visible = false;
			_rollover.Visible = true;
		    
	    }
	    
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
	    /// After the base teardown, both sprites built in the constructor are released here.
	    /// </summary>
	    public override void Destroy ()
	    {
			base.Destroy ();
			_base.Destroy();
			_rollover.Destroy();
	    }

	}
	
}
