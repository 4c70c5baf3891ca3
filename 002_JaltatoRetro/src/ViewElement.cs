/*
 * A view base class tied to a LogicElement: setting Logic calls ProcessLogicElement so a subclass
 * can react. Update and Destroy are empty hooks here.
 */
using UnityEngine;
using telvaTro.XMLScript;
using telvaTro.Services;
using telvaTro.States;

public class ViewElement : Stateable {
	protected LogicElement _logic;

	
	public ViewElement() {
	}

	public LogicElement Logic {
		get {
			return this._logic;	
		}
		set {
			this._logic = value;
			this.ProcessLogicElement();
		}		
	}

	protected virtual void ProcessLogicElement() {
		
	}

	public virtual void Update() {
		
	}

	public virtual void Destroy() {
		
	}
}
