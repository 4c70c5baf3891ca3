// The start: plays Unity's part on the engine stand-in. Registers the scenes' builders, loads the
// scene named on the command line (default "Main"), then runs one frame per line of standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Outside URLs named in the code (the launcher's manifest) go through the machine's proxy
		// setting; without one, through 127.0.0.1:8765, so that nothing leaves this machine.
		if (Environment.GetEnvironmentVariable("HTTP_PROXY") == null && Environment.GetEnvironmentVariable("http_proxy") == null)
			System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:8765");
		Start(args.Length > 0 ? args[0] : "Main", args.Skip(1).ToArray());
		string line;
		while (!StandIn.QuitRequested && (line = System.Console.In.ReadLine()) != null)
		{
			string output = Step(line);
			if (output == null) break;
			System.Console.Write(output);
		}
		return 0;
	}

	public static void Start(string scene, params string[] sceneArgs)
	{
		StandIn.Reset();
		mouseX = mouseY = -1f;
		mouseDown = false;
		StandIn.SetMouse(mouseX, mouseY, false, false);
		Scenes.Register(sceneArgs);
		StandIn.LoadScene(scene);
		StandIn.Frame();
	}

	/// <summary>
	/// One input line: key names held for one frame, "mouse X Y [down|up]", "wait N", "dump" or
	/// "quit". Returns what it prints, or null on "quit".
	/// </summary>
	public static string Step(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length > 0 && words[0] == "quit") return null;
		if (words.Length > 0 && words[0] == "dump") return Dump();
		if (words.Length > 1 && words[0] == "wait")
		{
			StandIn.SetKeys(new KeyCode[0]);
			for (int i = int.Parse(words[1]); i > 0 && !StandIn.QuitRequested; i--) StandIn.Frame();
			return string.Empty;
		}
		List<KeyCode> keys = new List<KeyCode>();
		for (int i = 0; i < words.Length; i++)
		{
			if (words[i] == "mouse" && i + 2 < words.Length)
			{
				mouseX = float.Parse(words[i + 1], System.Globalization.CultureInfo.InvariantCulture);
				mouseY = float.Parse(words[i + 2], System.Globalization.CultureInfo.InvariantCulture);
				i += 2;
			}
			else if (words[i] == "down") mouseDown = true;
			else if (words[i] == "up") mouseDown = false;
			else keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[i], true));
		}
		StandIn.SetMouse(mouseX, mouseY, mouseDown, false);
		StandIn.SetKeys(keys);
		StandIn.Frame();
		return string.Empty;
	}

	// No pointer until "mouse X Y" is typed: it rests outside the window.
	static float mouseX = -1f, mouseY = -1f;
	static bool mouseDown;

	/// <summary>Every active object's path, with the text it shows where it shows one.</summary>
	public static string Dump()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in StandIn.Objects)
		{
			if (go == null || !go.activeInHierarchy) continue;
			string text = TextOf(go);
			sb.Append(PathOf(go.transform));
			if (text != null) sb.Append(" = \"").Append(text.Replace("\n", "\\n")).Append('"');
			sb.Append('\n');
		}
		foreach (StandIn.GuiItem item in StandIn.GuiDrawn)
			if (!string.IsNullOrEmpty(item.text)) sb.Append("[GUI ").Append(item.kind).Append("] = \"").Append(item.text).Append("\"\n");
		return sb.ToString();
	}

	public static string TextOf(GameObject go)
	{
		EvilGuiLabel label = go.GetComponent<EvilGuiLabel>();
		if (label != null) return label.text;
		EvilGuiText evilText = go.GetComponent<EvilGuiText>();
		if (evilText != null) return evilText.text;
		TextMesh mesh = go.GetComponent<TextMesh>();
		if (mesh != null) return mesh.text;
		GUIText guiText = go.GetComponent<GUIText>();
		return guiText != null ? guiText.text : null;
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}
}
