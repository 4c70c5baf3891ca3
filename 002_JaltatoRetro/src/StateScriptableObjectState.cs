/*
 * Wraps one state definition. Initialize instantiates the definition's optional script, Update
 * accumulates time since the state began, and Destroy tears the script down. Delay lets scripted
 * nodes fire once after a given number of seconds, and RestartDelay resets both the clock and the
 * set of fired delays.
 */
using UnityEngine;
using System.Collections.Generic;

using telvaTro.States;
using telvaTro.XMLScript;
using telvaTro.Events;

public class StateScriptableObjectState : State, IScriptable{
	public StateScriptableObjectStateDef Def;
	public Script ScriptInstance;
	public StateScriptableObjectLogic Parent;
	
    protected float _stateTime = 0f;
    public float stateTime{
        get{
            return _stateTime;
        }
    }
    /// <summary>
    /// Keys are the raw delay strings, so "2" and "2.0" count as separate delays.
    /// </summary>
    private Dictionary<string, bool> _alreadyProcessed = new Dictionary<string, bool>();
    

	public override void Initialize(){
        base.Initialize();

		if(Def.Script != null){
			ScriptInstance = Def.Script.Instantiate(this);
		}
	}

	public override void Destroy(){
		if(ScriptInstance != null){
			ScriptInstance.Destroy();
		}
        base.Destroy();
    }

	public override void Update(){
        _stateTime += Time.deltaTime;
        base.Update();
    }

    public override string ToString()
    {
        return Def.ID;
       
    }


    public bool Delay(string val)
    {
        if(_alreadyProcessed.ContainsKey(val))
        {
            return false;
        }

        float did = ScriptUtils.float_Parse(val);
        // With val "1.5", this returns true on the first call after _stateTime passes 1.5 and
        // false on every later call.
        if (this._stateTime > did)
        {
            // mark this node as processed, so it will not be activated again after the delay has passed and we leave the node
            _alreadyProcessed[val] = true;
            return true;
        }
        return false;
    }
    
    public void RestartDelay()
    {
        _stateTime = 0;
        _alreadyProcessed = new Dictionary<string, bool>();
    }

}
