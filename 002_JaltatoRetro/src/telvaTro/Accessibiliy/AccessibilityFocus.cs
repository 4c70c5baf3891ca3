using UnityEngine;
using System.Collections.Generic;

namespace telvaTro.Accessibiliy
{
	/// <summary>
	/// A class to help the player focus and act on GUI elements,
	/// useful both for mouse and keyboard controls
	/// </summary>
	public class AccessibilityFocus
	{
		protected int                 _currentIndex = 0;
		protected IAccessibilityFocusableElement   _currentElement = null;
		protected List<IAccessibilityFocusableElement>         _elements = new List<IAccessibilityFocusableElement>();

		public                  AccessibilityFocus(){}

		public void AddElement( IAccessibilityFocusableElement element )
		{
			if ( _elements.Contains( element ) )
				return;

			_elements.Add( element );
		}

		public void RemoveElement( IAccessibilityFocusableElement element )
		{
			_elements.Remove( element );
		}

		public int GetElementsCount()
		{
			return _elements.Count;
		}

		public void UpdateFocus( AccessibilityKeyboard keyboard )
		{
			// An Ok press with exactly one element focuses it, so a lone item can be confirmed
			// without navigating to it first.
			if ( keyboard.OnOk() && _elements.Count == 1 )
			{
				_currentIndex = 0;
				SetCurrent();
			}
			if ( keyboard.OnTab() )
			{
				// Sorting reorders the list before the index advances, so Tab walks elements in
				// position order: highest Y first, then lower X within the same row.
				_elements.Sort( ComparisonByPos );
				_currentIndex = _currentElement == null ? -1 : _elements.IndexOf( _currentElement );
				// The index wraps to 0 past the last element. With three elements, Tab moves the
				// index 0, 1, 2, 0.
				_currentIndex++;
				if ( _currentIndex >= _elements.Count )
					_currentIndex = 0;
				SetCurrent();
			}
			if ( keyboard.OnLeft() )
				MoveLeft();
			if ( keyboard.OnRight() )
				MoveRight();
			if ( keyboard.OnUp() )
				MoveUp();
			if ( keyboard.OnDown() )
				MoveDown();


			//Event of delegated
			if ( keyboard.OnOk() ) 
			{
				// CurrentElement may pick an element here when none was current yet, so the first
				// Ok can act on index 0.
				if ( CurrentElement == null )
					return;
				CurrentElement.OnAccessibilityKeyOk();
				
			}
		}

		/// <summary>
		/// Sets the current selected element to Current
		/// </summary>
		public void SetCurrent()
		{
			// The previous element is always cleared first, so even when the index turns out
			// invalid below, no element keeps IsCurrent.
			if ( _currentElement != null )
				_currentElement.IsCurrent = false;

			// An out-of-range index leaves _currentElement pointing at the old element, now with
			// IsCurrent false.
			if ( _currentIndex >= _elements.Count )
				return;

			if ( _elements.Count == 0 )
				return;

			_currentElement = _elements[ _currentIndex ];
			_currentElement.IsCurrent = true;
		}

		/// <summary>
		/// Sets the _current to the specified element
		/// </summary>
		/// <param name="element">
		/// The element to be set <see cref="IAccessibilityFocusableElement"/>
		/// </param>
		public void SetCurrent( IAccessibilityFocusableElement element )
		{
			// if the given element is in the list, set it as the _current el
			if ( _elements.Contains( element ) )
			{
				// An element not in the list falls back to the first element instead of keeping
				// the old focus.
				_currentIndex = _elements.IndexOf( element );
				SetCurrent();

			}
			// else reset the _current focus to the 1st el
			else
			{
				_currentIndex = 0;
				SetCurrent();
			}
		}

		public void SetCurrentToFirst()
		{
			_currentIndex = 0;
			SetCurrent();
		}

		/// <summary>
		/// make sures all of the elements in the list loseses their focus,
		/// BUT the supplied one and de-selects them.
		/// </summary>
		/// <param name="elm">
		/// The element that should not loose its focus <see cref="IAccessibilityFocusableElement"/>
		/// </param>
		public void DeselectAllElementsExcept(IAccessibilityFocusableElement elm)
		{
			foreach(IAccessibilityFocusableElement el in _elements)
			{
				// we dont wanna loose the focus in this element.
				if(el == elm)
					continue;

				// IsCurrent is cleared on the other elements only. _currentElement and
				// _currentIndex are left as they were.
				el.IsCurrent = false;
			}
		}

		public IAccessibilityFocusableElement CurrentElement
		{
			get
			{
				// Reading this property can change focus: with nothing current, it selects the
				// element at _currentIndex.
				if (_currentElement == null)
					SetCurrent();
				return _currentElement;
			}
		}
		//resets the focus list
		public void Clear()
		{
			_currentElement = null;
			_currentIndex = 0;
			_elements.Clear();
			_elements = new List<IAccessibilityFocusableElement>();
		}

		public void DisableAndClear()
		{
			// The loop runs over a copy because Disable may remove the element from this list
			// while it runs.
			IAccessibilityFocusableElement[] tempList = _elements.ToArray();
			foreach( IAccessibilityFocusableElement element in tempList )
				element.Disable();
			Clear();
		}

		/// <summary>
		/// Moves to a item at the left, if there is
		/// </summary>
		protected void MoveLeft()
		{
			// Each move first makes sure there is a current element to measure from.
			if ( CurrentElement == null )
				SetCurrentToFirst();

			List<IAccessibilityFocusableElement> _nearest = new List<IAccessibilityFocusableElement>();
			// find available elements in left
			try
			{
				foreach ( IAccessibilityFocusableElement element in _elements )
				{
					if(element == null)
					{
						continue;
					}
					if ( element == null || CurrentElement == null )
						continue;
					// Only elements strictly to the left count. An element with equal X is never a
					// candidate.
					if ( element.ScreenCoordinates.x < CurrentElement.ScreenCoordinates.x )
						_nearest.Add( element );
				}
				// sort by distance
				_nearest.Sort( CompareDistance );
			}
			catch ( System.Exception ex )
			{
				// If the search throws, focus falls back to the first element. Any candidates
				// found before the error are still used below.
				SetCurrentToFirst();
				Trace.Log( "error =" + ex.Message );
			}

			// With no candidate in that direction, focus stays where it is. There is no
			// wrap-around.
			if ( _nearest.Count > 0 )
				SetCurrent( _nearest[ 0 ] );
		}

		/// <summary>
		/// Moves to a item at the right, if there is
		/// </summary>
		protected void MoveRight()
		{
			if ( CurrentElement == null )
				SetCurrentToFirst();

			List<IAccessibilityFocusableElement> _nearest = new List<IAccessibilityFocusableElement>();
			// find available elements in right
			try
			{
				foreach ( IAccessibilityFocusableElement element in _elements )
				{
					if(element == null)
					{
						continue;
					}
					if ( element == null || CurrentElement == null )
						continue;
					if ( element.ScreenCoordinates.x > CurrentElement.ScreenCoordinates.x )
						_nearest.Add( element );
				}
				// sort by distance
				_nearest.Sort( CompareDistance );
			}
			catch ( System.Exception ex )
			{
				SetCurrentToFirst();
				Trace.Log( "error =" + ex.Message );
			}

			if ( _nearest.Count > 0 )
				SetCurrent( _nearest[ 0 ] );
		}

		/// <summary>
		/// Moves to a item at the up, if there is
		/// </summary>
		protected void MoveUp()
		{
			if ( CurrentElement == null )
				SetCurrentToFirst();

			List<IAccessibilityFocusableElement> _nearest = new List<IAccessibilityFocusableElement>();
			// find available elements upwards
			try
			{
				foreach ( IAccessibilityFocusableElement element in _elements )
				{
					if(element == null)
					{
						continue;
					}
					if ( element == null || CurrentElement == null )
						continue;
					// Up means a larger Y in ScreenCoordinates.
					if ( element.ScreenCoordinates.y > CurrentElement.ScreenCoordinates.y )
						_nearest.Add( element );
				}
				// sort by distance
				_nearest.Sort( CompareDistance );
			}
			catch ( System.Exception ex )
			{
				SetCurrentToFirst();
				Trace.Log( "error =" + ex.Message );
			}
			if ( _nearest.Count > 0 )
				SetCurrent( _nearest[ 0 ] );
		}

		/// <summary>
		/// Moves to a item at the down, if there is
		/// </summary>
		protected void MoveDown()
		{
			if ( CurrentElement == null )
				SetCurrentToFirst();

			List<IAccessibilityFocusableElement> _nearest = new List<IAccessibilityFocusableElement>();
			// find available elements downwards
			try
			{
				foreach ( IAccessibilityFocusableElement element in _elements )
				{
					if(element == null)
					{
						continue;
					}
					if ( element == null || CurrentElement == null )
						continue;
					if ( element.ScreenCoordinates.y < CurrentElement.ScreenCoordinates.y )
						_nearest.Add( element );
				}
				// sort by distance
				_nearest.Sort( CompareDistance );
			}
			catch ( System.Exception ex )
			{
				SetCurrentToFirst();
				Trace.Log( "error =" + ex.Message );
			}
			if ( _nearest.Count > 0 )
				SetCurrent( _nearest[ 0 ] );
		}

		/// <summary>
		/// Compares the distance between the supplied elements and the current one
		/// </summary>
		/// <param name="a">
		/// The element a for the distance calculation <see cref="IAccessibilityFocusableElement"/>
		/// </param>
		/// <param name="b">
		/// The element b for the distance calculation <see cref="IAccessibilityFocusableElement"/>
		/// </param>
		/// <returns>
		/// Returns an int for comparison, 1 if A > B and -1 if B > A
		/// </returns>
		private int CompareDistance( IAccessibilityFocusableElement a, IAccessibilityFocusableElement b )
		{
			// Squared distances are compared without a square root, which keeps the same order.
			// From (0,0), a point at (3,4) gives 25 and one at (1,1) gives 2, so (1,1) sorts
			// first.
			float distanceA = Mathf.Pow( a.ScreenCoordinates.x - CurrentElement.ScreenCoordinates.x, 2 );
			distanceA += Mathf.Pow( a.ScreenCoordinates.y - CurrentElement.ScreenCoordinates.y, 2 );

			float distanceB = Mathf.Pow( b.ScreenCoordinates.x - CurrentElement.ScreenCoordinates.x, 2 );
			distanceB += Mathf.Pow( b.ScreenCoordinates.y - CurrentElement.ScreenCoordinates.y, 2 );
			// Ties return 1 and the result never reaches 0, so equal distances have no stable
			// order.
			if ( distanceA >= distanceB )
				return 1;
			return -1;
		}
		
		public override string ToString()
		{
			string returnValue = "  [FOCUS] ->" + _elements.Count + "<-";
			foreach ( IAccessibilityFocusableElement element in _elements )
			{
				returnValue += "\n     ->" + element + " " + ( _currentElement == element ? "<<<" : "" );
			}
			return returnValue;
		}
		public static int ComparisonByPos( IAccessibilityFocusableElement a, IAccessibilityFocusableElement b )
		{
			// Null elements sort to the end of the list.
			if ( a == null )
				return 1;
			if ( b == null )
				return -1;

			// Y is weighted by 100, so any Y difference of 1 or more outweighs an X gap under 100.
			// (x 10, y 2) scores 190 and (x 50, y 1) scores 50, so the first sorts earlier.
			bool firstIsGreater = -a.ScreenCoordinates.x + a.ScreenCoordinates.y * 100 > -b.ScreenCoordinates.x + b.ScreenCoordinates.y * 100;
			if ( firstIsGreater )
				return -1;
			else
				return 1;
		}
	}
}
