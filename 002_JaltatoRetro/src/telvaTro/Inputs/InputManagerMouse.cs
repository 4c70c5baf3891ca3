/*
 * Tracks pointer state for the game, and Update must run once per frame for any of it to change.
 * Each Update raycasts from the main camera through the mouse position and records the collider
 * that was hit and that collider's parent. It sets one-frame down and up flags from any of the
 * three mouse buttons or from the first touch, and keeps a pressing flag latched between a down
 * and an up. It also stores how far the pointer moved since the last call. The query methods only
 * read what the last Update stored.
 */
using UnityEngine;
using telvaTro.Inputs;
using telvaTro.Services;

namespace telvaTro.Inputs
{
	/// <summary>
	/// Mouse manager.
	/// Is used to detect user mouse and touch interactions
	/// </summary>
	public class InputManagerMouse : IService,IInputManager
	{
		// attributes
		protected bool _isMouseDown=false;
		protected bool _isMouseUp=false;
		protected bool _isMousePressing=false;
		
		protected Transform _ref2HitTransform;
		protected GameObject _ref2HitGameObject;
		protected GameObject _ref2HitTransformParentGameObject;		
		protected RaycastHit _hit=new RaycastHit();
		
		protected Vector2 _lastPosition=Vector2.zero;
		protected Vector2 _speed=Vector2.zero;
		
		public InputManagerMouse ()
		{		
		}
		
		// events
		public bool IsMouseDown()
		{
			return _isMouseDown;
		}
		
		public bool IsMouseUp()
		{
			return _isMouseUp;
		}
		
		public bool IsMousePressing()
		{
			return _isMousePressing;
		}
		
		/// <summary>
		/// Determines whether this instance is over the specified gameObject.
		/// </summary>
		/// <param name='gameObject'>
		/// true / false is the mouse is over the object
		/// </param>
		public bool IsOver(GameObject gameObject)
		{
			// Counts either the hit object or its direct parent as a match, so a child collider
			// also reports hovering over its parent. After a missed raycast this returns false
			// because the transform is null, even though the GameObject fields still hold old
			// values.
			if (_ref2HitTransform!=null&&_ref2HitGameObject!=null)
		    {
				if (_ref2HitGameObject==gameObject) return true;
				if (_ref2HitTransformParentGameObject!=null&&_ref2HitTransformParentGameObject==gameObject) return true;
				
				return false;
		    }
			return false;
		}
		
		public GameObject GetOver()
		{
			// Reads the raw hit rather than the cached fields, so it returns null whenever the
			// last raycast missed.
			if (_hit.transform!=null && _hit.transform.gameObject!=null)
			{
				return _hit.transform.gameObject;
			}
			
			return null;
		}
		
		/// <summary>
		/// Position in screen.
		/// </summary>
		/// <value>
		/// x,y position of the mouse in the screen
		/// </value>
		public Vector2 Position 
		{
			get 
			{
				return Input.mousePosition;
			}
		}
		
		/// <summary>
		/// Speed in screen.
		/// </summary>
		/// <value>
		/// x,y speed in screen
		/// </value>
		public Vector2 Speed
		{
			get
			{
				return _speed;
			}	
		}
		
		public void Update()
		{
			// if there is no camera?
			if (Camera.main==null) return;
			
			// raycasthit
		    Ray ray = Camera.main.ScreenPointToRay (Position);
			
			// detect wich object is over
			Physics.Raycast(ray,out(_hit));					
			_ref2HitTransform=_hit.transform;
			if (_ref2HitTransform!=null)
			{
				_ref2HitGameObject=_ref2HitTransform.gameObject;
				if (_ref2HitTransform.parent!=null) _ref2HitTransformParentGameObject=_ref2HitTransform.parent.gameObject;
				else _ref2HitTransformParentGameObject=null;
			}
			// detect mouse down, mouse up and mouse pressing
			_isMouseUp=false;
		    if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2)) 
			{ 
                _isMouseUp=true;
		    }
		    _isMouseDown=false;
		    if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2)) 
			{ 
                _isMouseDown=true;
		    }
			if (Input.touchCount>0)
			{
				// Only the first touch is checked; a touch that begins or ends sets the same flags
				// a click would.
				if (Input.touches[0].phase==TouchPhase.Began) _isMouseDown=true;
				if (Input.touches[0].phase==TouchPhase.Ended) _isMouseUp=true;
			}
			// Down is applied before up, so when both happen in one frame the pressing flag ends
			// false.
			if (_isMouseDown) { _isMousePressing=true; } 
			if (_isMouseUp) { _isMousePressing=false; }
			
			// detect speed
			_speed=Position-_lastPosition;
			_lastPosition=Position;
		}
	}
}
