/*
 * Accessibility service contract. It tracks focusable elements, lets callers add, remove, set or
 * read the focused one, and exposes an Update hook.
 */
using UnityEngine;
using telvaTro.Services;

using telvaTro.Events;

namespace telvaTro.Accessibiliy
{
	public interface IAccessibilityManager : IService{
		
		void SetFocus(IAccessibilityFocusableElement element);
		
		void RemoveFromFocusManager(IAccessibilityFocusableElement element);
		
		void AddToFocusManager(IAccessibilityFocusableElement element);
		
		IAccessibilityFocusableElement GetFocus();
		
		void Update();
		
	}
	
	
}
