using System;

using UnityEngine;
using EventSystem;
using telvaTro.Events;

namespace telvaTro.Accessibiliy
{
	/// <summary>
	/// A class to manage the 2D (GUI) accessibility events, keyboard and mouse.<br />
	/// Also uses a handy class for focusable elements, the AccessibilityFocus class
	/// </summary>
	public class AccessibilityManager : MonoBehaviour, IAccessibilityManager
	{
		public static bool Active = true;

		//Sets the event
		private static event EventManager.StandardEvent MOUSE_PRESSING;
		private static event EventManager.StandardEvent MOUSE_DOWN;
		private static event EventManager.StandardEvent MOUSE_UP;
		private static event EventManager.StandardEvent KEY_OK;
		
		//The static var for getting easily the instance
		protected static AccessibilityManager _self = null;
		public static AccessibilityManager Self
		{
			get
			{
				if ( _self == null )
				{
					_self = ( FindObjectOfType( typeof( AccessibilityManager ) ) as AccessibilityManager );
					// Initialization is shared and static. A scene lookup runs it only if no
					// instance has initialized it yet.
					if ( !initialized && _self != null )
						_self.Initialize();
				}
				return _self;
			}
		}

		/// <summary>
		/// A bool used for knowing if the AM has been initialized yet
		/// </summary>
		public static bool initialized = false;

		/// <summary>
		/// The constructor calls the Initialize method if it has not been initialized yet. <br />
		/// <see cref="Initialize" />
		/// </summary>
		public AccessibilityManager()
		{
			// Running Initialize from the constructor creates the static mouse, keyboard and focus
			// objects as soon as any instance exists.
			if( !initialized )
				Initialize();
		}

		/// <summary>
		/// Clears the singleton
		/// </summary>
		public static void ClearSingleton()
		{
			// This throws if Initialize has never run, because _focus is still null.
			_focus.Clear();
			// _self is not reset here, so Self keeps returning the cached object.
			_Instance = null;
		}

		/// <summary>
		/// An inner singleton instance used by the classes
		/// that need an instance of this manager without the need of
		/// instantiating MonoBehaviour subclasses
		/// </summary>
		protected static AccessibilityManager _Instance;

		/// <summary>
		/// These are static, so every manager instance shares one mouse, one keyboard and one focus
		/// list.
		/// </summary>
		protected static AccessibilityMouse _mouse;
		protected static AccessibilityKeyboard _keyb;
		protected static AccessibilityFocus _focus;

		/// <summary>
		/// The read-only property to access the Keyboard of the Accessibility
		/// Singleton
		/// </summary>
		public static AccessibilityKeyboard currentKeyb
		{
			get
			{
				return _keyb;
			}
		}

		/// <summary>
		/// Initializes the Mouse, Keyboard and the FocusManager
		/// </summary>
		public void Initialize()
		{
			_mouse = new AccessibilityMouse();
			_keyb = new AccessibilityKeyboard();
			_focus = new AccessibilityFocus();
			initialized = true;
		}

		/// <summary>
		/// Updates every frame to dispatch the Mouse and Keyboard Events
		/// </summary>
		public void Update()
		{
			if ( !Active )
				return;

			DispatchMouseEvents();
			// Focus is updated before KEY_OK is dispatched, so the focused element handles Ok
			// before the global listeners.
			DispatchFocusEvents();
		}

		/// <summary>
		/// Clears the focus manager <br />
		/// <see cref="_focus" />
		/// </summary>
		public void Clear()
		{
			_focus.Clear();
		}

		/// <summary>
		/// Dispatches the disable events for all the elements
		/// and then clears the Focus <br />
		/// <see cref="Clear()" />
		/// </summary>
		public void DisableAndClear()
		{
			_focus.DisableAndClear();
		}

		protected void DispatchMouseEvents()
		{
			if ( _mouse.OnPressing() )
				Dispatch_MOUSE_PRESSED();

			if ( _mouse.OnDown() )
				Dispatch_MOUSE_DOWN();

			if ( _mouse.OnUp() )
				Dispatch_MOUSE_UP();
		}

		protected void DispatchFocusEvents()
		{
			_focus.UpdateFocus( _keyb );
			if ( _keyb.OnOk() )
				Dispatch_KEY_OK();
		}

		#region FocusManager public methods
		/// <summary>
		/// Adds an element to the Focuslist for the element which is focusable. <br />
		/// Use this to manage the "accessibility" of the GUI elements from the keyboard <br />
		/// </summary>
		/// <param name="element">
		/// The element that shoud be added to the focuslist <see cref="IAccessibilityFocusableElement"/>
		/// </param>
		public void AddToFocusManager( IAccessibilityFocusableElement element )
		{
			// Initialize is called lazily because elements may register before any manager
			// instance has initialized.
			if ( _focus == null )
				Initialize();

			_focus.AddElement( element );
		}

		/// <summary>
		/// Removes an element from the Focus list <br />
		/// <!-- note that you'll need an instance of the AM! -->
		/// </summary>
		/// <param name="element">
		/// The element that should be removed from the list<see cref="IAccessibilityFocusableElement"/>
		/// </param>
		public void RemoveFromFocusManager( IAccessibilityFocusableElement element )
		{
			if ( _focus == null )
				Initialize();
			_focus.RemoveElement( element );
		}

		/// <summary>
		/// Sets the supplied element as current
		/// </summary>
		/// <param name="element">
		/// An element that is to be set as current <see cref="IAccessibilityFocusableElement"/>
		/// </param>
		public void SetFocus( IAccessibilityFocusableElement element )
		{
			// A null element focuses the first element in the list.
			if ( element != null )
				_focus.SetCurrent( element );
			else
				_focus.SetCurrentToFirst();
		}

		/// <summary>
		/// A method returning the current element
		/// </summary>
		/// <returns>
		/// The current <see cref="IAccessibilityFocusableElement"/> 
		/// </returns>
		public IAccessibilityFocusableElement GetFocus()
		{
			return _focus.CurrentElement;
		}

		/// <summary>
		/// Gets the count of the focusable elements
		/// </summary>
		/// <returns>
		/// The total count of the focusable elements <see cref="System.Int32"/>
		/// </returns>
		public int GetElementsCount()
		{
			return _focus.GetElementsCount();
		}

		/// <summary>
		/// deselects all the focusable elements except the supplied one
		/// </summary>
		/// <param name="elm">
		/// The element that should keep its focus <see cref="IAccessibilityFocusableElement"/>
		/// </param>
		public void DeselectAllElementsExcept( IAccessibilityFocusableElement elm )
		{
			_focus.DeselectAllElementsExcept( elm );
		}
		#endregion
		/// <summary>
		/// Method that overrides the ToString() one
		/// </summary>
		/// <returns>
		/// A string that contais a representation of the AccessibilityManager <see cref="System.String"/>
		/// </returns>
		public override string ToString()
		{
			string tempString = string.Empty;
			tempString += _focus.ToString() + "\n";
			tempString += base.ToString();
			return tempString;
		}
		//dispatch mouse events mannually, needed when e.g. destroying
		public void Dispatch_MOUSE_PRESSED()
		{
			if ( MOUSE_PRESSING != null )
				MOUSE_PRESSING( this, null );
		}
		public void Dispatch_MOUSE_DOWN()
		{
			if ( MOUSE_DOWN != null )
				MOUSE_DOWN( this, null );
		}
		public void Dispatch_MOUSE_UP()
		{
			if ( MOUSE_UP != null )
				MOUSE_UP( this, null );
		}
		public void Dispatch_KEY_OK()
		{
			if ( KEY_OK != null )
				KEY_OK( this, null );
		}
	}

}
