/*
 * Drives a state machine from a definition asset: ChangeState destroys the current state, looks up
 * the next state's definition by string ID, instantiates it (the default class or a template type
 * found by reflection) and raises a START event for it.
 */
using UnityEngine;

using telvaTro.States;
using telvaTro.XMLScript;
using telvaTro.Events;

public class StateScriptableObjectLogic : Stateable {
	public StateScriptableObjectDef Def;
	public string FirstState;
     
	public VariableManager Variables = new VariableManager();
	public object Parent;
	public string CurrentStateID;


    static protected int COUNT = 0;


	public override void Initialize(){
        base.Initialize();

        // An explicit FirstState set before Initialize wins over the definition's default.
        if(FirstState == null){
			FirstState = Def.FirstState;
		}
		ChangeState(FirstState);
	}

	public void CreateStateFromDef(StateScriptableObjectStateDef stateDef){
		System.Type stateType = typeof(StateScriptableObjectState);
		if(!string.IsNullOrEmpty(stateDef.Template)){
			stateType = ReflectionUtils.GetTypeUsingAssembly(stateDef.Template, this);
		}
		StateScriptableObjectState state = System.Activator.CreateInstance(stateType) as StateScriptableObjectState;
		
		state.Def = stateDef;
        state.Parent = this;

        StateManager.Change(state);
	}

    
	public void ChangeState(object id){
		// Concatenation turns any ID, such as the int 3, into the key "3".
		string sid = "" + id;
		if(Def.ByID.ContainsKey(sid) == false){
			Trace.LogError("state '" + sid + "' not found");
			return;
		}

		if(StateManager.Current != null){
			StateManager.Current.Destroy();
		}

		CurrentStateID = sid;

		StateScriptableObjectStateDef state = Def.ByID[sid];
		CreateStateFromDef(state);
		
		IEventManager em = ApplicationManager.Services.Get<IEventManager>() as IEventManager;
		// Written after the switch, so START reaches the newly current state.
		em.WriteEvent(StateManager.Current, "START");
	}

	public virtual void Destroy(){
		StateManager.Destroy();
    }
	public virtual void Update(){
		_stateManager.Update();
    }
}
