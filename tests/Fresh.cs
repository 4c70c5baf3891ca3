using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using JaltatoRetro;
using telvaTro.Accessibiliy;
using telvaTro.Processes;
using telvaTro.XMLScript;
using UnityEngine;

/// <summary>
/// The engine stand-in and the game keep their state in statics, so every test class shares the
/// "Engine" collection and begins here.
/// </summary>
static class Fresh
{
	/// <summary>A clean engine with the game's data and an empty save folder.</summary>
	public static void Engine()
	{
		StandIn.Reset();
		StandIn.ThrowExceptions = true;
		if (StandIn.DataPath == null) StandIn.DataPath = Assets();
		StandIn.PersistentDataPath = Directory.CreateTempSubdirectory("jaltato").FullName;
		Game();
	}

	/// <summary>The game's statics as a new process has them; the save folder stays.</summary>
	public static void Game()
	{
		ApplicationManager.Initialized = false;
		ApplicationManager.Processes = new List<IProcess>();
		AccessibilityManager.initialized = false;
		ScriptManager.Locator = new ScriptLocator();
		Forget(typeof(EasingManager), "_easings", new List<Easing>());
		Forget(typeof(EasingManager), "_updater", null);
		Forget(typeof(JaltatoRetroStats), "_instance", null);
		Forget(typeof(InputProfileManager), "_self", null);
		Forget(typeof(EvilGui), "class_instance", null);
		Forget(typeof(BulletFactory), "_instance", null);
		Forget(typeof(EvilPlayerPrefs), "alreadyRead", false);
		EvilPlayerPrefs.data = new Dictionary<string, string>();
	}

	/// <summary>A new start of the program on the scene, with the saves of the last one.</summary>
	public static void Start(string scene = "Main")
	{
		Game();
		Program.Start(scene);
	}

	static void Forget(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	public static string Assets([CallerFilePath] string file = "")
	{
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "002_JaltatoRetro", "Assets"));
	}
}
