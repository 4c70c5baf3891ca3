/*
 * Parses a call string into its object path, its method name and its raw parameter strings.
 * Parameters are split on commas only outside parentheses, so nested calls stay whole.
 */
using System;
using System.Collections.Generic;

namespace telvaTro.XMLScript {
	public class ScriptMethodInfo {
		public const string                             OPEN_PARAMS           = "(";
		public const string                             CLOSE_PARAMS          = ")";
		public const char                               OBJECT_SEPARATOR      = '.';
		public const char                               PARAMS_SEPARATOR      = ',';
		
		public string[]                                 ObjectStack;
		public string                                   MethodName;
		public string[]                                 Params;
		
		private string                                  ObjectStackAndMethodNameString;
		private string                                  ObjectStackString;
		private string                                  MethodNameString;
		private string                                  ParamsString;
		
		public ScriptMethodInfo(string methodString) {
			// The first "(" and the last ")" bound the parameters, so for "A.B(x,(y))" the
			// parameter text is "x,(y)".
			int openParams = methodString.IndexOf(OPEN_PARAMS);
			int closeParams = methodString.LastIndexOf(CLOSE_PARAMS);
			
			
			ObjectStackAndMethodNameString = methodString.Substring(0, openParams);
			ParamsString = methodString.Substring(openParams+1, closeParams-openParams-1);
			
			// The split is at the last dot before "(": "A.B.C" gives ObjectStack [A, B] and
			// MethodName "C".
			int lastObjectSeparator = ObjectStackAndMethodNameString.LastIndexOf(OBJECT_SEPARATOR);
			ObjectStackString = ObjectStackAndMethodNameString.Substring(0, lastObjectSeparator);
			MethodNameString = ObjectStackAndMethodNameString.Substring(lastObjectSeparator+1, ObjectStackAndMethodNameString.Length-lastObjectSeparator-1);
			
			
			ObjectStack = ObjectStackString.Split(OBJECT_SEPARATOR);
			MethodName =  MethodNameString;
			
			// It's used to respect subparams separated by params
			Params = Split (ParamsString, PARAMS_SEPARATOR);
			
		}
		
		private string[] Split (string stringToSplit, char separator) {
			List<string> res = new List<string>();
			
			
			char[] chars = stringToSplit.ToCharArray();
				
			// The depth rises on "(" and falls on ")". A comma splits only at depth zero or below.
			int parenthesesLevel = 0;
			string currParam = string.Empty;
			
			foreach (char c in chars) {
				if (c == '(') {
					parenthesesLevel++;
				}
				if (c == ')') {
					parenthesesLevel--;
				}
				
				if (c == separator) {
					if (parenthesesLevel <= 0) {
						// For example, "1,F(2,3)" gives ["1", "F(2,3)"].
						res.Add (currParam);
						currParam = string.Empty;
					} else {
						currParam += c;	
					}
				} else {
					currParam += c;	
				}
			}
			
			// The last piece is always added, so empty parameters "()" give one empty string.
			res.Add (currParam);
			
			return res.ToArray ();
		}
	}
}
