/*
 * Scene-wide settings component reached through Self, which caches the first enabled instance
 * found. It carries inspector-set timers and flags, a throttle helper, and language selection: the
 * chosen language is stored in PlayerPrefs under one key, cycled through a list built in Awake,
 * and applied through the localization singleton.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


public class GameOptions : MonoBehaviour
{
	#region GENERIC_SINGLETON
	
	protected static GameOptions _self;

	public static GameOptions Self {
		get {
		    if (_self == null) {
				UnityEngine.Object[] objects = FindObjectsOfType(typeof(GameOptions));
				foreach(UnityEngine.Object o in objects){
					// Disabled instances are skipped; if none is enabled, Self returns null and
					// the search runs again on the next access.
					if(((GameOptions)o).enabled){
						_self = (GameOptions)o;
						break;
					}
				}
				
		    }
		    return _self;
		}
	}
	
	
	#endregion
	
	#region GLOBAL_OPTIONS

       public string CONFIGURATION;

       public bool ____PLATFORM_OPTIONS;
       public bool WiiU;

       public bool ____GAME_GENERAL;
       public string gameName;
       public string gameVersion;
       public Camera guiCamera;
       public string webpanel_URL;

       public bool ____LEVEL_LOGIC_SKIPS;
       public float timer_ScriptDelay;
       public float timer_ScriptEvery;
       public float timer_ScriptEveryRandom;
       public float timer_WeaponGetTarget;
       public float timer_ShipPos2DCalculation;
       public float timer_QualitySettingsEvaluator;
       public float timer_ChunkPlayerCameraUpdater;
       public float timer_CPUShooter2DPosUpdate;
       public float timer_Bullet2DPosUpdate;
       public float timer_DestroyColliderByLevel;
       public float timer_ColliderScriptOnTriggerStay;
       public float timer_CPUMoverEdgeBounceUpdate;
       public float timer_CPUMoverAreaFlip;
		public float timer_BadgeCheck;
		public float timer_AchievementCheck;
 
       public int counter_ScriptManagerScriptsPerUpdate;

       public bool ____CONTROLS;
       public string controls_ProfileName;
	
	public bool ____LEADERBOARDS;
	public List<string> leaderboardsName;
	
	public bool ____NEWS_TICKER;
	public string newsTickerURL;
	public float newsTickerDefaultSpeed;
	public Color32 newsTickerDefaultColor;
	
    public bool ____RUNTIMEGLOBALVARIABLES;
	public bool retroFiltersOn;
	
	public List<string> availableLanguages;
	public bool ____LANGUAGES;
	public SystemLanguage defaultLanguage;
	public bool forceLanguage;
	public SystemLanguage forcedLanguage;
	
	public bool ____STEAM;
	public bool exitFromGameIfNotLoggedIn;

	public void Awake(){
		// Replaces whatever list the inspector holds with these four languages, and this order is
		// the order that next and previous cycle through.
		availableLanguages = new List<string>();
		availableLanguages.Add(SystemLanguage.English.ToString());
		availableLanguages.Add(SystemLanguage.German.ToString());
		availableLanguages.Add(SystemLanguage.Italian.ToString());
		availableLanguages.Add(SystemLanguage.Spanish.ToString());
	}
	
	/// <summary>
	/// Throttle: returns true at most once per skipTime seconds for a caller-held timestamp; with
	/// lastTime 10 and skipTime 0.5, Time.time 10.4 gives false and 10.5 gives true, moving
	/// lastTime to 10.5.
	/// </summary>
	public bool skipTime(ref float lastTime, float skipTime){
		float currentTime = Time.time-lastTime;
		if(currentTime >= skipTime){
			lastTime = Time.time;
			return true;
		}
		return false;
	}
	
	public string getCurrentLanguage()
	{
		// Falls back to the system language and stores it on the first call, so later calls return
		// the stored value even if the system language changes.
		string _language = Application.systemLanguage.ToString();
		if(PlayerPrefs.HasKey("Player_Language")){
			_language = PlayerPrefs.GetString("Player_Language");
		}else{
			PlayerPrefs.SetString("Player_Language", _language);	
		}
	    return _language;
	}
	
	public void setCurrentLanguage(string language)
	{
    	PlayerPrefs.SetString("Player_Language", language);	
		JaltatoRetro.Localization.Self.SetLang(language);
	}
	
	public string nextLanguage()
	{
		string curLang = getCurrentLanguage();
		// A stored language that is not in the list yields -1, which becomes 0 here, the first
		// entry.
		int pos = availableLanguages.IndexOf(curLang);
		pos+=1;
		
		if(pos >= availableLanguages.Count){
			pos = 0;	
		}
		
		setCurrentLanguage(availableLanguages[pos]);
		
		return availableLanguages[pos];
	}
	
	public string prevLanguage()
	{
		string curLang = getCurrentLanguage();
		
		int pos = availableLanguages.IndexOf(curLang);
		pos-=1;
		
		
		// Wraps from the first entry to the last; an unlisted language (-1 minus 1) also lands on
		// the last.
		if(pos < 0){
			pos = availableLanguages.Count-1;	
		}
		
		setCurrentLanguage(availableLanguages[pos]);
		return availableLanguages[pos];
	}
	
	public string getLanguage()
	{
		// A forced language wins even over a stored choice; a stored one is used only if it is in
		// the list, otherwise the default applies.
		if(forceLanguage){
			return forcedLanguage.ToString();
		}
		string lang = getCurrentLanguage();
		if(availableLanguages.Contains(lang)){
			return lang;
		}
		
		return defaultLanguage.ToString();
	}
	
	
	
	public bool controllerConnected(){
		return (Input.GetJoystickNames().Length > 0)? true : false;
	}
	
	
	#endregion
	
	public void Start(){
	}
}
