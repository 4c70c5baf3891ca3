/*
 * Static focus stack that gates input queries: callers push a focus name and pop it in last-in
 * order, and a query returns the real input only for the top name, for the name "All", or when the
 * stack exists but is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ZallaDex.InputManagemet{
	public class InputDirector
	{
		public static List<string> focus;
		
		public static void getFocus(string _focus){
			if(focus == null){
				focus = new List<string>();
			}
			
			focus.Add (_focus);
		}
		
		public static void releaseFocus(string _focus){
			if(focus == null || focus.Count == 0){
				Console.error("Unbalanced InputDirector Stack, stack is empty");
				return;
			}
			
			// A mismatched release is reported and ignored, leaving the stack unchanged.
			if(focus[focus.Count-1] != _focus){
				Console.error("Unbalanced InputDirector Stack.\nYou are trying to release [" + _focus + "] but [" +  focus[focus.Count-1] + "] is the current one");
				return;
			}
			
			focus.RemoveAt(focus.Count-1);
		}
		
		public static T checkAndReturn<T>(string _focus, T _value){
			if(_focus == "All"){
				return _value;
			}
			
			if(focus == null){
				return default(T);
			}
			
			// With focus ["Menu","Pause"], a query for Pause gets the real value, while Menu gets
			// the default: false, or null from getInputString.
			if(focus.Count == 0 || focus[focus.Count-1] == _focus){
				return _value;
			}else{
				return default(T);
			}
			
		}
		
		public static bool getKeyDown(string _focus, KeyCode _code){
			return checkAndReturn<bool>(_focus, Input.GetKeyDown(_code));
		}
		
		public static bool getKeyUp(string _focus, KeyCode _code){
			return checkAndReturn<bool>(_focus, Input.GetKeyUp(_code));
		}
		
		public static bool getKey(string _focus, KeyCode _code){
			return checkAndReturn<bool>(_focus, Input.GetKey(_code));
		}
		
		public static string getInputString(string _focus){
			return checkAndReturn<string>(_focus, Input.inputString);
		}
		
	}
}
