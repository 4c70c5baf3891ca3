/*
 * Static logging front end: the first access finds the scene's EvilLogger and caches the
 * GenericLogger components on its GameObject, and each log call is passed to those whose useMe
 * flag is set.
 */
using UnityEngine;

public class EvilLogger : MonoBehaviour
{
	protected GenericLogger[] loggers;
	protected static EvilLogger logger;
	public static EvilLogger Self {
		get {
		    if (logger == null) {
				logger = FindObjectOfType(typeof(EvilLogger)) as EvilLogger;
				// The component list is captured only on this first lookup; loggers added
				// afterwards are not seen.
				logger.loggers = logger.gameObject.GetComponents<GenericLogger>();		
		    }
		    return logger;
		}
	}
	
	public static void log(object _toLog,LogMode _mode){
		foreach(GenericLogger logger in Self.loggers){
			if(logger.useMe){
				logger.log(_toLog,_mode);
			}
		}
	}
	
	public static void log(object _toLog){
		log(_toLog, LogMode.info);
	}

	/// <summary>
	/// Builds one multi-line hardware summary and sends it as a single info message.
	/// </summary>
	public static void logSystemInfo(){
		string platform = "Platform: " + SystemInfo.operatingSystem 
				        + "\nMemory: "+SystemInfo.systemMemorySize 
				        + "\nVRAM: " + SystemInfo.graphicsMemorySize 
				        + "\nShader Level: " + SystemInfo.graphicsShaderLevel
				        + "\nShadows: " + (SystemInfo.supportsShadows? "YES" : "NO")
				        + "\nRenderTextures: "+ (SystemInfo.supportsRenderTextures? "YES" : "NO") 
				        + "\nImageEffects: "+ (SystemInfo.supportsImageEffects? "YES" : "NO") 
				        + "\nFillRate: " + SystemInfo.graphicsPixelFillrate
				        + "\nRenderTargets: " + SystemInfo.supportedRenderTargetCount;
		log(platform, LogMode.info);
	}
}
