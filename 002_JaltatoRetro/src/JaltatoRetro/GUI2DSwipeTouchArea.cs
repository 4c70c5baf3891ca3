/*
 * A touch area that classifies each release as a horizontal swipe or a tap. Down records when and
 * where the touch began. Up compares against that and raises OnSwipe with the direction sign, or
 * OnTap with 0.
 */
using UnityEngine;

namespace JaltatoRetro {
	public class GUI2DSwipeTouchArea : GUI2DTouchArea {
		public delegate void SwipeEvent (float sign);
		
		protected bool _pressed;
		
		protected float _lastTime;
        protected Vector2 _lastPosition = Vector2.zero;
		
		public GUI2DSwipeTouchArea(Rect rect) : base (rect) {
		}
		
		public event SwipeEvent OnSwipe;
		public event SwipeEvent OnTap;
		
		public override void Update ()
		{
			base.Update ();
			
		}
		
		public override void Down (Vector2 position)
		{
			base.Down (position);
			_pressed = true;
			_lastPosition = position;
			_lastTime = Time.time;
		}
		
		public override void Up (Vector2 position)
		{
			base.Up (position);
			_pressed = false;
			
			var dx = position - _lastPosition;
			// Only releases within 0.8 s of the press count; longer holds raise nothing.
			if (Time.time - _lastTime < .8f) {
				// More than 100 px of horizontal travel is a swipe (vertical travel is ignored);
				// e.g. dx.x = -150 gives Swipe(-1). Anything less is a tap.
				if (Mathf.Abs (dx.x) > 100f) {
					Swipe (Mathf.Sign (dx.x));
				} else {
					Tap();
				}
			}
			
			_lastPosition = position;
		}
		
		public override void Pressed (Vector2 position)
		{
			base.Pressed(position);
		}
		
		public override void Destroy ()
		{
			base.Destroy();
		}
		
		protected void Swipe (float sign) {
			if (OnSwipe != null) OnSwipe (sign);
		}
		
		protected void Tap () {
			if (OnTap != null) OnTap (0f);
		}
	
	}

}
