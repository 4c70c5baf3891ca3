/*
 * A floating virtual joystick. The base appears wherever the touch begins. While the finger is
 * held, the head follows it up to maxDist pixels away, and a stick sprite stretches from the base
 * toward the head. The result is published as MoveVector: x and y are a unit direction and z is
 * the clamped distance. Releasing the touch recentres the head and zeroes MoveVector. The four
 * sprites fade in together after each new touch.
 */
using System;
using UnityEngine;

namespace JaltatoRetro {
	public class GUI2DMoveTouchArea : GUI2DTouchArea {
		
		protected bool _pressed;
			
		protected Sprite _base;
		protected Sprite _head;
        protected Sprite _stickBase;
        protected Sprite _stick;

        /// <summary>
        /// x, y: unit direction from base to finger in top-down sprite coordinates; z: distance in
        /// pixels, 0 to maxDist. Zero while not touched.
        /// </summary>
        public Vector3 MoveVector;

        /// <summary>
        /// Radius in pixels beyond which the head stops following the finger.
        /// </summary>
        protected float maxDist = 70f;
		
		public GUI2DMoveTouchArea(Rect rect) : base (rect) {
			_base = new Sprite();
			_base.MainTexture = ResourcesManager.Self.LoadGUITexture("joybase");
			_base.CenterX = _base.MainTexture.width/2;
			_base.CenterY = _base.MainTexture.height/2;

            _stickBase = new Sprite();
            _stickBase.MainTexture = ResourcesManager.Self.LoadGUITexture("stickbase");
            _stickBase.CenterX = _stickBase.MainTexture.width / 2;
            _stickBase.CenterY = _stickBase.MainTexture.height / 2;

            _stick = new Sprite();
            _stick.MainTexture = ResourcesManager.Self.LoadGUITexture("stick");
            // The stick's pivot is its left edge, so setting Width to a distance and Angle to the
            // direction stretches it from the base toward the head.
            _stick.CenterX = 0;
            _stick.CenterY = _stick.MainTexture.height / 2;

            _head = new Sprite();
            _head.MainTexture = ResourcesManager.Self.LoadGUITexture("head");
            _head.CenterX = _head.MainTexture.width / 2;
            _head.CenterY = _head.MainTexture.height / 2;

			// initial invisibility
			_base.Alpha = _stickBase.Alpha = _head.Alpha=	_stick.Alpha = 0f;
            _base.Visible = _stickBase.Visible = _head.Visible = _stick.Visible = false;
		}

        public override void Update() {
            base.Update();

            // initial animation
			if (_base.Alpha < 1f) {
				_base.Alpha += Time.deltaTime;
                _stickBase.Alpha = _head.Alpha = _stick.Alpha = _base.Alpha;
			}
			

        }

        public override void Down(Vector2 position) {
            base.Down(position);

            _pressed = true;
            _base.X = position.x;
            // Touch y is measured from the bottom of the screen while sprite Y is from the top, so
            // it is flipped.
            _base.Y = Screen.height - position.y;
            // Resetting alpha restarts the fade-in from Update on every new touch.
            _base.Alpha = 0;

            _stick.X = _stickBase.X = _base.X;
            _stick.Y = _stickBase.Y = _base.Y;

            _stickBase.Visible = _head.Visible = _stick.Visible = _base.Visible = true;
        }

        public override void Up(Vector2 position) {
            base.Up(position);

            _pressed = false;
            // The head returns to the base centre and the stick collapses to width 1; the sprites
            // stay visible.
            _head.X = _base.X;
            _head.Y = _base.Y;
            _stick.Width = 1f;

            MoveVector = Vector3.zero;
        }

        public override void Pressed(Vector2 position) {
            base.Pressed(position);

            // Up v Down studies
            float dy = Screen.height - position.y - _base.Y;
			float dx = position.x - _base.X;
			var radians = Mathf.Atan2(dy, dx);
			// Despite its name, `angle` holds the finger's distance from the base.
			var angle = Math.Sqrt(dx*dx + dy*dy);
            float angleAsDegrees = radians * Mathf.Rad2Deg;

            // resych head position
			if (angle > maxDist) {
				dx = Mathf.Cos(radians) * maxDist;
				dy = Mathf.Sin(radians) * maxDist;
                angle = maxDist;
			}

            float distance = (float)angle;
            _head.X = _base.X + Mathf.Cos(radians) * distance;
            _head.Y = _base.Y + Mathf.Sin(radians) * distance;

            _stick.Width = _stick.MainTexture.width;
            _stickBase.Angle = _stick.Angle = angleAsDegrees;
            // The final stick length is the clamped distance.
            _stick.Width = distance;
			_stick.Angle = angleAsDegrees;
			_head.Angle = angleAsDegrees;
			
			// Dividing by the distance normalizes direction; a finger exactly on the base gives
			// zero instead of dividing by zero.
			MoveVector = (angle == 0f) ? Vector3.zero : new Vector3 (dx / distance, dy / distance, distance);
        }
		public override void Destroy ()
		{
			base.Destroy ();
			_stick.Destroy(); _stickBase.Destroy(); _base.Destroy(); _head.Destroy();
		}
	}
}
