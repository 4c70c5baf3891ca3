/*
 * Models a script condition: an Expression call, plus OnTrue and OnFalse action text given either
 * as attributes or as child elements, and child elements can nest further conditions. Instantiate
 * copies child-element text over the attributes and builds a ScriptCondition. Its Initialize
 * applies aliases once per definition. Each Update resolves the Expression through the static
 * locator and calls it. A true result runs each semicolon-separated OnTrue call, then the nested
 * OnTrue conditions, then removes one-shot conditions from the parent Script.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using telvaTro.Processes;

namespace telvaTro.XMLScript {

	public class ScriptComponentDef {
	}
	
	[XmlTypeAttribute("Condition")]
	public class ScriptConditionDef:ScriptComponentDef {
		[XmlAttributeAttribute("Expression")]
		public string                           Expression;
		[XmlAttributeAttribute("OnTrue")]
		public string                           OnTrue;
		[XmlAttributeAttribute("OnFalse")]
		public string                           OnFalse;
		[XmlElement("OnTrue")]
		public SubConditionNode              	OnTrueNode;
		[XmlElement("OnFalse")]
		public SubConditionNode              	OnFalseNode;
		
		[XmlElement("Condition")]
		public ScriptConditionDef[]             ConditionArray;
		
		[XmlIgnoreAttribute]
		protected List<ScriptConditionDef> 		_conditions;
		
		/// <summary>
		/// Definitions can be shared between scripts through CopyFrom, and alias replacement edits
		/// them in place. This flag stops the same text from being substituted a second time.
		/// </summary>
		[XmlIgnoreAttribute]
		public bool                             AliasApplied; // PERFORMANCE


		[XmlIgnoreAttribute]
		public List<ScriptConditionDef> 		Conditions {
			get {
				if (_conditions == null) {
					_conditions = ConditionArray == null?new List<ScriptConditionDef>():new List<ScriptConditionDef>(ConditionArray);
				}	
				return _conditions;
			}
			set { _conditions = value; }
		}
		
		public ScriptCondition Instantiate(System.Object parent) {
			// Element text overrides the attribute and is copied again on every Instantiate. After
			// the first Initialize, the node text has already been aliased, so the copy stays
			// consistent.
			if (OnTrueNode != null) {
				OnTrue  = OnTrueNode.Text;			
			}
			if (OnFalseNode != null) {
				OnFalse = OnFalseNode.Text;			
			}
			
			ScriptCondition scriptCondition = new ScriptCondition();
			scriptCondition.Def = this;
			scriptCondition.Parent = parent;
			scriptCondition.Initialize();
			
			return scriptCondition;						
		}	
	}
	
	public class SubConditionNode {
		[XmlTextAttribute]
		public string                           Text;
		
		[XmlElement("Condition")]
		public ScriptConditionDef[]             ConditionArray;		
		
		[XmlIgnoreAttribute]
		protected List<ScriptConditionDef> 		_conditions;

		[XmlIgnoreAttribute]
		public List<ScriptConditionDef> 		Conditions {
			get {
				if (_conditions == null) {
					_conditions = ConditionArray == null?new List<ScriptConditionDef>():new List<ScriptConditionDef>(ConditionArray);
				}	
				return _conditions;
			}
			set { _conditions = value; }
		}


	}
	
	public class ScriptComponent:Process {
		public System.Object                                Parent;
		
		public ScriptComponent() {
		}
	}
	
	public class ScriptCondition:ScriptComponent {
		public ScriptConditionDef               			Def;	
		protected ScriptLocator           					Locator;	
		
		protected ScriptMethodInstance						ExpressionInstance;
		
		
		public ScriptCondition() {
		}
		
		public override void Initialize() {
			base.Initialize();
			
			// The ref calls rewrite the shared definition's strings in place.
			if (!Def.AliasApplied) {
				IScriptManager scriptManager = ApplicationManager.Services.Get<IScriptManager>() as IScriptManager;
				
				scriptManager.ApplyAliases(ref Def.Expression);
				scriptManager.ApplyAliases(ref Def.OnTrue);
				scriptManager.ApplyAliases(ref Def.OnFalse);
				
				if (Def.OnTrueNode != null) {
					scriptManager.ApplyAliases(ref Def.OnTrueNode.Text);					
				}
	
				if (Def.OnFalseNode != null) {
					scriptManager.ApplyAliases(ref Def.OnFalseNode.Text);					
				}
				Def.AliasApplied = true;
			}
			
			Locator = ScriptManager.Locator;
		}
		
		public override void Update() {
			base.Update();
			
			// During the call, any "*" segment in an object path resolves to this condition.
			ScriptManager.Locator.CurrentCondition = this;
			
			// The resolved method is cached after the first success. When resolution fails, it is
			// retried on every Update.
			if (ExpressionInstance == null) {
				ExpressionInstance = Locator.GetMethod(Def.Expression);
			}
			
			if (ExpressionInstance != null) {
				System.Object methodReturn = ExpressionInstance.Call();
				
				// Only a boxed true triggers OnTrue. A false or non-bool result does nothing.
				if ((methodReturn is bool) == true) {
					bool returnBool = (bool)methodReturn;
					
					
					if (returnBool == true) {
						OnTrue();
					}
				}
			} else {
				return;
			}
			
		}
		public override void Destroy() {
			base.Destroy();	
		}
		
		public virtual void OnTrue() {
			if (Def.OnTrue == null) {
				return;		
			}
			
			// For example, "A.B(1);C.D()" runs two calls in order. A semicolon inside a parameter
			// would split the call as well.
			string[] expressions = Def.OnTrue.Split(';');
			
			foreach(string expression in expressions) {
				if (expression == null) {
					continue;		
				}	
				if (expression.Trim() == string.Empty) {
					continue;
				}
				
				string cleanExpression = expression.Replace(";", string.Empty);
				cleanExpression = cleanExpression.Trim();
	
				Trace.Log("call"+cleanExpression);
				// GetMethod returns null for text without "(", so such an entry is skipped.
				ScriptMethodInstance method = ScriptManager.Locator.GetMethod(cleanExpression);
				if (method == null) {
					continue;
				}
				System.Object ro = method.Call();
			}
			
			if (Def.OnTrueNode != null) {
				// Nested conditions are built fresh each time this fires and evaluated once right
				// away. Their parent is this condition, not a Script, so they prune nothing.
				foreach(ScriptConditionDef scdef in Def.OnTrueNode.Conditions) {
					ScriptCondition sc = scdef.Instantiate(this);
					sc.Update();
				}
			}
			
			
			// Only top-level conditions, whose parent is a Script, remove themselves after firing.
			Script scriptParent = Parent as Script;
			if (scriptParent == null) {
				return;		
			}
			
			// Conditions marked START fire once: every condition in the script that contains START
			// is removed.
			if (Def.Expression.Contains("START")) {
				scriptParent.RemoveConditionContainingInExpression ("START");	
			}
			
			// A delay condition removes itself, along with any condition whose expression contains
			// its text.
			if (Def.Expression.Contains("THIS_STATE.Delay(") == true) {
				scriptParent.RemoveConditionContainingInExpression (Def.Expression);
			}
			
			// Once the last condition is gone, the script is queued for removal from the manager.
			scriptParent.DisableIfZeroConditions();
		}
	}
}
