/*
 * Registers itself as the IScriptManager service and updates scripts each frame. AddScript and
 * RemoveScript only queue changes. Update applies removals and then additions, and updates scripts
 * added this frame. It then updates the older scripts: all of them on desktop, or a rotating
 * window of configured size on mobile. The class also holds the static locator used by conditions
 * and applies text aliases loaded from XML.
 */
using System;
using System.Collections.Generic;
using telvaTro.Processes;
using telvaTro.Events;
using telvaTro.Services;
using System.Xml.Serialization;
using System.Linq;

namespace telvaTro.XMLScript {
	public class ScriptManager:Process, IScriptManager {
		public ScriptAliasesDef                         Aliases;
	
		protected EventManager                          _eventManager   = null;
		protected List<IScript>                         _scripts        = new List<IScript>();
		protected List<IScript>                         _scriptsToRemove = new List<IScript>();
		protected List<IScript>                         _scriptsToAdd   = new List<IScript>();
		
		public static ScriptLocator                     Locator         = new ScriptLocator();
		public static string                            LOG_ERROR       = string.Empty;
		
		public ScriptManager () {
			// This constructor loads no aliases, so ApplyAliases leaves text unchanged.
			UnityEngine.Debug.Log("XMLscript::ScriptMethodInstance invokation mode:"+(ScriptMethodInstance.FASTINVOKER == true ?" FASTINVOKATION":" METHODINFO.INVOKE"));
			Initialize();
		}

		protected static int UPDATESLOWFACTOR = 4;

		
		public static void Error(string text) {
			if (JaltatoRetro.JaltatoRetroGame.DEBUG == true) {
				// Messages are collected only in debug mode, with "|" turned into ",".
				LOG_ERROR += "\n"+text.Replace("|", ",");
			}
		}
		
		public ScriptManager(string aliasesFileName) {
			Aliases 									= XMLLoader.Self.Load<ScriptAliasesDef>(aliasesFileName);

			Initialize();
		}
		
		public override void Initialize () {
			base.Initialize();
			ApplicationManager.Services.Add<IScriptManager>(this);
		}

		protected static  int _slowUpateCounter = 0;
		public override void Update () {
			
			base.Update ();
			
			int countBeforeUpdate = 0;
			
			// Queued changes are applied at the start of the frame, because scripts add and remove
			// scripts while they update.
			if (_scriptsToRemove.Count > 0) {
				for (int i = 0; i < _scriptsToRemove.Count; i++) {
					_scripts.Remove(_scriptsToRemove[i]);	
				}
				_scriptsToRemove.Clear();
			}
				
			// The count is taken after removals and before additions, so indexes from
			// countBeforeUpdate onward hold scripts added this frame.
			countBeforeUpdate = _scripts.Count;
			if (_scriptsToAdd.Count > 0) {	
				
				for (int i = 0; i < _scriptsToAdd.Count; i++) {
					
					_scripts.Add(_scriptsToAdd[i]);	
				}
				_scriptsToAdd.Clear();
			}

			for (int i = countBeforeUpdate; i < _scripts.Count; i++) {
				IScript script = _scripts[i];
				script.Update();	
			}
			if (MobileDetailController.instance().isMobile) {
				
					// With 10 older scripts, a setting of 3 and the counter at 8, this updates
					// indexes 8, 9 and 0 and leaves the counter at 1. The counter is static, so it
					// is shared by all instances.
					for (int i = 0; i < Math.Min(GameOptions.Self.counter_ScriptManagerScriptsPerUpdate, countBeforeUpdate); i++) {
								
						if (_slowUpateCounter >= countBeforeUpdate) {
							_slowUpateCounter = 0;
						}
						_scripts[_slowUpateCounter].Update();
						_slowUpateCounter++;

					}
			} else {
					for (int i = 0; i < countBeforeUpdate; i++) {
						_scripts[i].Update();
				
					}
			
			}
		}
		
		public IScript AddScript(IScript script) {
			_scriptsToAdd.Add(script);
			
			return script;
		}
		
		public IScript RemoveScript(IScript script) {
			_scriptsToRemove.Add(script);
			return script;
		}
		
		public void ClearAll() {
			// Pending queues are dropped too, and the scripts are not destroyed.
			_scriptsToRemove = new List<IScript>();
			_scriptsToAdd = new List<IScript>();
			_scripts = new List<IScript>();
		}
		
		public List<IScript> GetRunningScripts() {
			// This returns the live list, so callers see later changes.
			return _scripts;			
		}
		
		public void ApplyAliases(ref string text) {
			if (Aliases == null) {
				return;		
			}
			if (text == null) {
				return;				
			}
			foreach (ScriptAliasDef def in Aliases.Aliases) {
				// Aliases apply in list order, and each replaces every occurrence. A later alias
				// therefore also sees text inserted by an earlier one.
				text = text.Replace(def.Key, def.Value);
			}
		}

	}
}
