/*
 * Stores game options in static fields and PlayerPrefs. saveOptions writes them, and loadOptions
 * reads them back and applies quality, volumes, difficulty and, when asked, resolution and
 * fullscreen. getAvailableResolutions and getAvailableQualities build filtered menu lists. As a
 * side effect they set startingRes and startingQuality to the current setting's index within those
 * lists, and startingQuality is used as the fallback when no quality has been saved. getPlatform
 * checks for a marker GameObject in the scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OptionsManager {	
	/// <summary>
	/// Stays -1 when the current screen size is not among the filtered resolutions or the list has
	/// not been built yet.
	/// </summary>
	public static int startingRes  = -1;
	public static int startingQuality = 2;
	public static int musicVolume = 5;
	public static int sfxVolume = 5;
	public static int difficulty = 1; 

	public static bool startingFullScreen = true;

	/// <summary>
	/// Difficulty is saved from the static field, not from a parameter, so it must be set on
	/// OptionsManager before this call.
	/// </summary>
	public static void saveOptions(Resolution res, bool fullScreen, int quality, int music, int sfx){
		PlayerPrefs.SetInt("QualityLevel", quality);
		PlayerPrefs.SetInt("ScreenW", res.width);
		PlayerPrefs.SetInt("ScreenH", res.height);
		PlayerPrefs.SetInt("FullScreen", (fullScreen ? 1 : 0));		
		PlayerPrefs.SetInt("MusicVolume", music);
		PlayerPrefs.SetInt("SfxVolume", sfx);
		PlayerPrefs.SetInt("Difficulty", OptionsManager.difficulty);
		musicVolume = music;
		sfxVolume = sfx;
	}

	public static JaltatoPlatform getPlatform(){
		if(GameObject.Find("___build.OSXAPPSTORE")){
			return JaltatoPlatform.OsxAppStore;
		}

		return JaltatoPlatform.NotIdentified;
	}
	
	public static List<Resolution> getAvailableResolutions(){		
		List<Resolution> resolutions = new List<Resolution>();
		int c = 0;
		foreach(Resolution res in Screen.resolutions){
			// Only modes at least 1024 wide and 720 high are kept. c counts only kept modes, so
			// startingRes is an index into the returned list, not into Screen.resolutions.
			if(res.width >= 1024 && res.height >= 720){
				if(res.width == Screen.width && res.height == Screen.height){
					startingRes = c;
				}							
				resolutions.Add(res);
				c++;
			}
		}
		return resolutions;		
	}
	
	public static List<string> getAvailableQualities(){		
		List<string> qualities = new List<string>();
		int c = 0;
		foreach(string qualityName in QualitySettings.names){
			// Qualities named with the "m_" prefix are hidden, so list indices can differ from
			// QualitySettings indices when a hidden one comes before a visible one; startingQuality
			// is an index into this list.
			if(!qualityName.StartsWith("m_")){			
				if(qualityName == QualitySettings.names[QualitySettings.GetQualityLevel()]){
					startingQuality = c;
				}	
				qualities.Add(qualityName);
				c++;
			}
		}
		return qualities;		
	}
	
	/// <summary>
	/// Quality is applied first. Its default is startingQuality, which stays 2 unless
	/// getAvailableQualities has already run.
	/// </summary>
	public static void loadOptions(bool changeRes){
	
		int quality = getSelectedQualityLevel();
		setQualityLevel(quality);
		
		bool fullscreen = startingFullScreen;
		if(PlayerPrefs.HasKey("FullScreen")){
			fullscreen= PlayerPrefs.GetInt("FullScreen") == 1 ? true : false;									
		}
		
		Resolution res = getSelectedResolution();
		
		if(changeRes){
			setResolution(res.width, res.height, fullscreen);
		}
		
		// Sound prefs Load
		if(PlayerPrefs.HasKey("MusicVolume")){
			musicVolume = PlayerPrefs.GetInt("MusicVolume");
		}
		
		if(PlayerPrefs.HasKey("SfxVolume")){
			sfxVolume = PlayerPrefs.GetInt("SfxVolume");
		}

		// Difficulty : Load
		if(PlayerPrefs.HasKey("Difficulty")){
			difficulty = PlayerPrefs.GetInt("Difficulty");			
		}else{
			difficulty = 1;
		}
	}
	
	/// <summary>
	/// Calls SetResolution only when the size or fullscreen mode actually differs from the current
	/// one.
	/// </summary>
	public static void setResolution(int w, int h, bool fullScreen){		
		if(w != Screen.width || h != Screen.height || fullScreen != Screen.fullScreen)
			Screen.SetResolution(w, h, fullScreen);
	}
	
	/// <summary>
	/// The bounds check only guards SetQualityLevel; the switch still runs for any value. Indices 0
	/// to 5 map to shader LOD caps of 100, 250, 300, 500, 600 and 200, and any other value only
	/// logs a message and leaves the LOD unchanged.
	/// </summary>
	public static void setQualityLevel(int quality){		
		if(quality != QualitySettings.GetQualityLevel() && quality < QualitySettings.names.Length){
			QualitySettings.SetQualityLevel(quality);			
		}
						
		switch(quality){
		case 0:
			Shader.globalMaximumLOD = 100;
			//Very low							
			break;
		case 1:
			Shader.globalMaximumLOD = 250;
			//Low			
			break;
		case 2:
			Shader.globalMaximumLOD = 300;
			//Medium
			break;
		case 3:
			Shader.globalMaximumLOD = 500;
			//High
			break;
		case 4:
			Shader.globalMaximumLOD = 600;
			//Very high
			break;
		case 5:
			//Arcade
			Shader.globalMaximumLOD = 200;
			break;
		default:
			Debug.Log("Quality setting fucked");
			break;
		}
		Trace.Log("Shader global LOD = " + Shader.globalMaximumLOD);
	}
	
	/// <summary>
	/// Falls back to 1024x768, replaced by the saved size if one exists, or otherwise by the first
	/// mode that passes the getAvailableResolutions filter. ScreenH is read without its own check
	/// because saveOptions always writes it together with ScreenW.
	/// </summary>
	public static Resolution getSelectedResolution(){
		Resolution res;
		res = new Resolution();
		
		res.width = 1024;
		res.height = 768;
		
		if(PlayerPrefs.HasKey("ScreenW")){
			res.width = PlayerPrefs.GetInt("ScreenW");
			res.height = PlayerPrefs.GetInt("ScreenH");
		}
		else{
			List<Resolution> resolutions = getAvailableResolutions();
			if(resolutions!= null && resolutions.Count > 0){
				res.width = resolutions[0].width;
				res.height = resolutions[0].height;
			}
		}
		return res;		
	}
	
	public static int getSelectedQualityLevel(){
		int quality = startingQuality;
		if(PlayerPrefs.HasKey("QualityLevel")){
			quality= PlayerPrefs.GetInt("QualityLevel");									
		}
		return quality;
	}

	/// <summary>
	/// Returns an empty string when no name has been saved.
	/// </summary>
	public static string getPlayerName(){

		if(PlayerPrefs.HasKey("PlayerName")){
			return PlayerPrefs.GetString("PlayerName");									
		}

		return string.Empty;
	}

	public static void setPlayerName(string name){
		PlayerPrefs.SetString("PlayerName", name);
	}

}
