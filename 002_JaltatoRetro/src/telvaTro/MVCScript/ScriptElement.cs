using UnityEngine;
using System.Xml.Serialization;
using telvaTro.MVCScript;

namespace telvaTro.MVCScript
{
	/// <summary>
	/// Script element.
	/// 
	/// This is a serializable class, do not Implement or inherit MonoBehaviour
	/// </summary>
	public class ScriptElement
	{
		// attributes
		public Script Parent;
		
		// constructor
		public ScriptElement ()
		{
		}
		
		// methods
		public virtual void Initialize ()
		{
		}
	}
}
