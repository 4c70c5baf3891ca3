// Stand-in of the Unity engine API (not Unity): Application, Screen, SystemInfo, QualitySettings, Random, LayerMask, Debug, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		public static string dataPath { get { return StandIn.DataPath; } }
		public static string persistentDataPath { get { return StandIn.PersistentDataPath; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; }
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "es": return SystemLanguage.Spanish;
					case "fr": return SystemLanguage.French;
					case "pt": return SystemLanguage.Portuguese;
					default: return SystemLanguage.English;
				}
			}
		}
		public static void LoadLevel(string name) { StandIn.s_PendingLevel = name; StandIn.s_PendingOp = null; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			StandIn.s_PendingLevel = name;
			return StandIn.s_PendingOp = new AsyncOperation();
		}
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { StandIn.Quit(); }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class Screen
	{
		internal static int s_Width = 1024, s_Height = 768;
		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static bool fullScreen { get; set; }
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; }
		public static Resolution currentResolution { get { return new Resolution { width = s_Width, height = s_Height }; } }
		public static Resolution[] resolutions
		{
			get
			{
				int[] wh = { 640, 480, 800, 600, 1024, 768, 1280, 720, 1280, 1024, 1920, 1080 };
				Resolution[] r = new Resolution[wh.Length / 2];
				for (int i = 0; i < r.Length; i++) r[i] = new Resolution { width = wh[2 * i], height = wh[2 * i + 1] };
				return r;
			}
		}
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
			fullScreen = fullscreen;
		}
	}

	public static class SystemInfo
	{
		public static string graphicsDeviceVendor { get { return "StandIn"; } }
		public static string graphicsDeviceVersion { get { return "StandIn 1.0"; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static int graphicsPixelFillrate { get { return -1; } }
		public static int graphicsShaderLevel { get { return 30; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int supportedRenderTargetCount { get { return 4; } }
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static bool supportsShadows { get { return true; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	}

	public static class QualitySettings
	{
		static int s_Level = 3;
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { s_Level = Math.Max(0, Math.Min(5, index)); }
	}

	public static class Random
	{
		static System.Random s_Rng = new System.Random(0);
		static int s_Seed;
		public static int seed { get { return s_Seed; } set { s_Seed = value; s_Rng = new System.Random(value); } }
		public static float Range(float min, float max) { return min + (float)s_Rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }
	}

	public struct LayerMask
	{
		static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public static int NameToLayer(string layerName)
		{
			int i = s_Names.IndexOf(layerName);
			if (i >= 0) return i;
			if (s_Names.Count >= 32) return -1;
			s_Names.Add(layerName);
			return s_Names.Count - 1;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;
		static string s_File;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Path.Combine(StandIn.PersistentDataPath, "PlayerPrefs.json");
				if (s_Values == null || s_File != file)
				{
					s_File = file;
					s_Values = File.Exists(file)
						? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
						: new Dictionary<string, string>();
				}
				return s_Values;
			}
		}
		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(s_File));
			File.WriteAllText(s_File, System.Text.Json.JsonSerializer.Serialize(s_Values));
		}
		internal static void Forget() { s_Values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && v.StartsWith("i:") && int.TryParse(v.Substring(2), out i) ? i : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
	}
}
