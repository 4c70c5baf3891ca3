/*
 * Adds a ship graphics component, chosen by class name from a script definition, to a ship view's
 * game object and reads that definition's string parameters.
 */
using UnityEngine;
using JaltatoRetro;

public class ShipGfxScript : ShipScript {
	public ShipScriptDef def;
    public GameObject genericOtherGameObjectRef;
    
    /// <summary>
    /// Returns null when the definition, its class name, the view or its game object is missing, or
    /// when the added component is not a ShipGfxScript; otherwise links definition and view.
    /// </summary>
    public static ShipGfxScript CreateFromDef(GenericViewShip target, ShipScriptDef def) {
		if (def == null)
			return null;
		if (string.IsNullOrEmpty(def.ClassName))
			return null;
        if (target == null)
            return null;
        if (target.shipGameObject == null)
            return null;
		ShipGfxScript script = target.shipGameObject.AddComponent(def.ClassName) as ShipGfxScript;
		if (script == null)
			return null;
		script.def = def;
        script.shipView = target;
        return script;
    }
	
    /// <summary>
    /// Trims the name before lookup; def must already be set, as CreateFromDef does.
    /// </summary>
    protected string GetParam(string paramName, string defaultString) {
		paramName = paramName.Trim();
		if (!def.Params.ContainsKey(paramName))
			return defaultString;
		return def.Params[paramName];
    }
}
