/*
 * Parses floats with the invariant culture and caches each string's result in a static dictionary.
 * Failed parses throw and are not cached.
 */
using System.Collections.Generic;
namespace telvaTro.XMLScript {
	public class ScriptUtils {
		public ScriptUtils() {
		}
		
		private static Dictionary<string, float> _stringToFloatRecurrentLookUp = new Dictionary<string, float>();
		public static float float_Parse(string str) {
			if (_stringToFloatRecurrentLookUp.ContainsKey(str) == true) {
				return _stringToFloatRecurrentLookUp[str];	
			}
			float val = float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
			
			
			_stringToFloatRecurrentLookUp[str] = val;
			
			return val;
		} 
	}
}
