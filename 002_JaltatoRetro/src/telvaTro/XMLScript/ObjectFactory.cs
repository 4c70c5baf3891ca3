/*
 * Defines the XML shape of a script as a list of conditions, plus the runtime Script that runs
 * them. ScriptDef.Instantiate builds a Script and initializes it. That creates one ScriptCondition
 * per definition and queues the script with the registered script manager, which then calls Update
 * to update each condition in list order. Scripts also pass string messages: BroadcastMessage
 * writes into the inbox of every running script, and ReadMessage consumes one matching entry.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using telvaTro.XMLScript;

namespace telvaTro.XMLScript {

	public class ScriptableDef {
		[XmlElement("Script")]
		public ScriptDef                        Script { get; set; }
	}
	
	[XmlTypeAttribute("Script")]
	public class ScriptDef {
		[XmlElement("Condition")]
		public ScriptConditionDef[]                 ConditionArray;
		[XmlIgnoreAttribute]
		protected List<ScriptConditionDef>          _conditions;

		[XmlIgnoreAttribute]
		public List<ScriptConditionDef>             Conditions {
			get {
				if (_conditions == null) {
					// The array is copied into a list on the first read, and an empty list is used
					// when there are no Condition elements.
					_conditions = ConditionArray != null?new List<ScriptConditionDef>(ConditionArray):new List<ScriptConditionDef>();
				}
				return _conditions;
			}
			set { _conditions = value; }
		}

		public Script Instantiate(IScriptable parent) {

			Script instance = new Script();
			instance.Def = this;
			instance.Parent = parent;
			// Def and Parent must be set first, because Initialize reads Def.Conditions and the
			// conditions use this script as their parent.
			instance.Initialize();

			return instance;
		}
		
		public void CopyFrom(ScriptDef otherDef) {
			foreach (ScriptConditionDef condition in otherDef.Conditions) {
				// The base's condition definition objects are shared, not cloned, so their alias
				// state and text are the same in both scripts.
				Conditions.Add(condition);	
			}
		
		}		
	}
	
	public class Script:telvaTro.Processes.Process, IScript
	{
		protected ScriptManager                     _scriptManager;
		public ScriptDef                            Def;
		public IScriptable                          Parent;
		protected List<ScriptCondition>             _conditions = new List<ScriptCondition>();
		protected List<string>                      _messages = new List<string>();

		public Script()
		{
		}

		public override void Initialize()
		{
			base.Initialize();

			// The concrete ScriptManager type is kept for GetRunningScripts. If the registered
			// service is of another type, this field is null.
			_scriptManager = ApplicationManager.Services.Get<IScriptManager>() as ScriptManager;

			foreach (ScriptConditionDef def in Def.Conditions) {
				_conditions.Add(def.Instantiate(this));
			}

			IScriptManager scriptManager = ApplicationManager.Services.Get<IScriptManager>() as IScriptManager;
			// Registration is queued, so the script's first Update comes on a later manager
			// update.
			scriptManager.AddScript(this);
		}
		
		public override void Update ()
		{
			base.Update ();
		    // Count is re-read on each pass, because a condition's OnTrue can remove conditions
		    // from this list during the loop.
		    for (int i = 0; i < _conditions.Count; i++) {
				ScriptCondition condition = _conditions[i];
				condition.Update();
			}
		}
		
		public override void Destroy ()
		{
			IScriptManager scriptManager = ApplicationManager.Services.Get<IScriptManager>() as IScriptManager;
			scriptManager.RemoveScript(this);
			
			base.Destroy ();
		}
		
		public void RemoveConditionContainingInExpression (string strToFindInExpression) {
			// Matches are collected first, because removing items from a list while a foreach runs
			// over it throws.
			List<ScriptCondition> conditionsToRemove = new List<ScriptCondition>();
			
			foreach (ScriptCondition condition in _conditions) {
				// This is a substring match, so "START" removes every condition whose expression
				// contains that text.
				if (condition.Def.Expression.Contains(strToFindInExpression) == true) {
					conditionsToRemove.Add(condition);
				}
			}
			
			foreach (ScriptCondition condition in conditionsToRemove) {
				_conditions.Remove(condition);
			}
		}
		
		public void DisableIfZeroConditions () {
			if (_conditions.Count == 0) {
				// The manager applies the removal on its next update.
				_scriptManager.RemoveScript(this);
			}
		}
		
		public void BroadcastMessage(string message) {
			List<IScript> runningScripts = _scriptManager.GetRunningScripts();
			foreach(IScript runningScript in runningScripts) {
				// This cast requires every running script to be a Script. The sender also receives
				// its own broadcast.
				Script script = (Script)runningScript;
				script.WriteMessage(message);
			}
		}
		
		public void WriteMessage (string message) {
			_messages.Add(message);
		}
		
		public bool ReadMessage (string message) {
			// Only one occurrence is consumed, so a message broadcast twice can be read twice.
			if (_messages.Contains(message) == true) {
				_messages.Remove(message);
				return true;		
			}	
			return false;
		}
	}
}
