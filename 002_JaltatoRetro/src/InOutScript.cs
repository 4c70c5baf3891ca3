/*
 * Base for ship scripts built by class name from a ShipScriptDef. CreateFromDef attaches the named
 * component to the ship's game object and links the def and view, and subclasses read string
 * parameters through GetParam. While enabled, the ship's logic is in ghost mode.
 */
using System.Diagnostics;
using System.Reflection;
using UnityEngine;

using JaltatoRetro;

public class InOutScript : ShipScript {
	
	public JaltatoRetro.ShipScriptDef def;
	
	public static InOutScript CreateFromDef(GenericViewShip target,ShipScriptDef def)
	{
		if ( def == null ) {
			return null;
		}
		
		if ( string.IsNullOrEmpty(def.ClassName) ) {
			return null;
		}
		
		if ( target == null ) {
			return null;
		}
		
		if ( target.shipGameObject == null ) {
			return null;
		}
		
		// A class that is not an InOutScript, like any missing input above, yields null.
		InOutScript res = target.shipGameObject.AddComponent(def.ClassName) as InOutScript;
		if ( res == null ) {
			return null;
		}
		res.def = def;
		res.shipView = target;
		
		return res;
	}
	
	public override void Start ()
	{
		if (shipView != null && shipView.logic != null)
			this.shipView.logic.ghostMode = true;
	}
	
	public override void OnDisable ()
	{
		if (shipView != null)
		{
			this.shipView.logic.ghostMode = false;
		}
		
		base.OnDisable ();
	}
	
	protected string GetParam(string paramName,string defaultString)
	{
		if(def == null){
			UnityEngine.Debug.Log("ENR01: InOutScript - GetParams Def Null ->");
			StackTrace st = new StackTrace(); 
			StackFrame[] stackFrames  = st.GetFrames();  
			foreach (StackFrame sf in stackFrames){
        	UnityEngine.Debug.Log("-->"+sf.GetMethod().Name);
			}
		return defaultString;
		}
		
		// Only the name is trimmed; a key must match the trimmed name exactly, and a missing key
		// returns defaultString.
		paramName = paramName.Trim();
		
		if (!def.Params.ContainsKey(paramName))
		{			
			return defaultString;
		}
		
		return def.Params[paramName];
	}
}
