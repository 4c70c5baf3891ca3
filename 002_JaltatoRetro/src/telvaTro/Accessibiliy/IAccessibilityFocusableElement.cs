using UnityEngine;

using telvaTro.Events;

namespace telvaTro.Accessibiliy
{
	/// <summary>
	/// A HUD element that can take accessibility focus and respond to mouse and OK input.
	/// </summary>
	public interface IAccessibilityFocusableElement{
		
		bool IsCurrent{get;set;}
		
		void OnAccessibilityMousePressing();
		void OnAccessibilityMouseDown();
		void OnAccessibilityMouseUp();
		
		void OnAccessibilityKeyOk();
		
		// Position of the top left corner of this HUD element in use screen coordinates	
		Vector2 ScreenCoordinates{get;}
		
		void Disable();
		
	}
}
