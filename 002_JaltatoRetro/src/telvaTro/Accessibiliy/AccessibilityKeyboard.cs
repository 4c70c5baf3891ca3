/*
 * Turns analog axes and keys into one-shot direction and confirm presses for keyboard navigation.
 * Each axis getter maps the axis to 1 when beyond the threshold and 0 otherwise, returns true on a
 * 0 to 1 change, and only stores the new level on the first call of a later frame, using
 * Time.frameCount. Holding the stick yields one press until it is released. The On methods combine
 * those getters with arrow, Enter, Space and Tab keys.
 */
using UnityEngine;

namespace telvaTro.Accessibiliy
{
	/// <summary>
	/// A class for dispatching or in general to manage key events.
	/// </summary>
	public class AccessibilityKeyboard
	{
		private float currentFrameYD = 0.0f;
		private float oldFrameYD = 0.0f;
		private float oldVYD = 0.0f;

		private float currentFrameYU = 0.0f;
		private float oldFrameYU = 0.0f;
		private float oldVYU = 0.0f;

		private float currentFrameXL = 0.0f;
		private float oldFrameXL = 0.0f;
		private float oldVXL = 0.0f;

		private float currentFrameXR = 0.0f;
		private float oldFrameXR = 0.0f;
		private float oldVXR = 0.0f;

		private bool pressedXL;
		private bool pressedXR;

		/// <summary>
		/// An axis counts as pushed only beyond 0.8 in either direction.
		/// </summary>
		private float soglia = 0.8f;
		
		private InputProfileManager ipfman;
		
		public AccessibilityKeyboard()
		{
			ipfman = InputProfileManager.Self;
		}
		
		/// <summary>
		/// In the rising frame only the first call returns true; a second call that frame finds
		/// oldVYD already 1 and the frame unchanged, so it returns false.
		/// </summary>
		public bool getYAxisDown() {
			string axisName = "Vertical";
			oldFrameYD = currentFrameYD;
			currentFrameYD = Time.frameCount;
			
			float val = ipfman.getAxis(axisName);
			
			if(val < -soglia){
				val = 1.0f;
			} else {
				val = 0.0f;
			}
			
			if(val==1.0f && oldVYD==0.0f){
				oldVYD = val;
				return true;
			} else {
				if(currentFrameYD != oldFrameYD){
					oldVYD = val;
				}
				return false;
			}
		}
		
		public bool getYAxisUp() {
			string axisName = "Vertical";
			oldFrameYU = currentFrameYU;
			currentFrameYU = Time.frameCount;
			
			float val = ipfman.getAxis(axisName);
			
			if(val > soglia){
				val = 1.0f;
			} else {
				val = 0.0f;
			}
			
			if(val==1.0f && oldVYU==0.0f){
				oldVYU = val;
				return true;
			} else {
				if(currentFrameYU != oldFrameYU){
					oldVYU = val;
				}
				return false;
			}
		}
		
		/// <summary>
		/// Unlike the Y getters, oldVXL is not set on the rising call, so pressedXL keeps returning
		/// true for every call in that frame. Trace while held from frame 10: first call true,
		/// later calls in frame 10 true, frame 11 stores 1 and clears pressedXL, returning false.
		/// </summary>
		public bool getXAxisLeft() {
			string axisName = "Horizontal";
			oldFrameXL = currentFrameXL;
			currentFrameXL = Time.frameCount;
			
			float val = ipfman.getAxis(axisName);
			
			if(val < -soglia){
				val = 1.0f;
			} else {
				val = 0.0f;
			}
			if(pressedXL==false && val==1.0f && oldVXL==0.0f){
				pressedXL = true;
				return pressedXL;
			} else {
				if(currentFrameXL != oldFrameXL){
					oldVXL = val;
					pressedXL = false;
				}
				return pressedXL;
			}
		}
		
			/// <summary>
			/// Mirrors getXAxisLeft with the positive threshold.
			/// </summary>
			public bool getXAxisRight() {
			string axisName = "Horizontal";
			oldFrameXR = currentFrameXR;
			currentFrameXR = Time.frameCount;
			
			float val = ipfman.getAxis(axisName);
			
			if(val > soglia){
				val = 1.0f;
			} else {
				val = 0.0f;
			}
			if(pressedXR==false && val==1.0f && oldVXR==0.0f){
				pressedXR = true;
				return pressedXR;
			} else {
				if(currentFrameXR != oldFrameXR){
					oldVXR = val;
					pressedXR = false;
				}
				return pressedXR;
			}
			
		}
		
		
		//Returns true if space, enter or fire has been pressed
		public bool OnOk()
		{
			// GetKeyDown is true for the whole frame, so calling OnOk more than once per frame
			// gives the same answer each time.
			return Input.GetKeyDown( KeyCode.Space ) || Input.GetKeyDown( KeyCode.KeypadEnter ) || Input.GetKeyDown( KeyCode.Return ) || ipfman.getButtonDown("Fire");
		}
		
		public bool OnSpecialOK()
		{
			// Same as OnOk without Space.
			return Input.GetKeyDown(KeyCode.KeypadEnter) || ipfman.getButtonDown("Fire") || Input.GetKeyDown(KeyCode.Return);
		}
		
		//Returns true if tab has been pressed
		public bool OnTab()
		{
			return Input.GetKeyDown( KeyCode.Tab );
		}
		// Returns true if right has been pressed
		public bool OnRight()
		{
			return getXAxisRight() || Input.GetKeyDown( KeyCode.RightArrow );
		}
		// Returns true if left has been pressed
		public bool OnLeft()
		{
			return getXAxisLeft() || Input.GetKeyDown( KeyCode.LeftArrow );
		}
		// Returns true if up has been pressed
		public bool OnUp()
		{
			return getYAxisUp() || Input.GetKeyDown( KeyCode.UpArrow );
		}
		// Returns true if down has been pressed
		public bool OnDown()
		{
			return getYAxisDown() || Input.GetKeyDown( KeyCode.DownArrow );
		}
	}
}
