using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using JaltatoRetro;
using telvaTro.Processes;
using UnityEngine;
using Xunit;

/// <summary>
/// A web server on 127.0.0.1 that is also the process's HTTP proxy, so the game's outside URLs are
/// answered here: a path set in Answers gets 200 with its text, any other gets 404.
/// </summary>
static class LocalWeb
{
	public static int Port;
	public static readonly ConcurrentDictionary<string, string> Answers = new ConcurrentDictionary<string, string>();

	[ModuleInitializer]
	internal static void Start()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new System.Threading.Thread(() => { while (true) Answer(listener.AcceptTcpClient()); }) { IsBackground = true }.Start();
		System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Port);
	}

	static void Answer(TcpClient client)
	{
		using (client)
		{
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string target = reader.ReadLine().Split(' ')[1];
			int length = 0;
			for (string line; !string.IsNullOrEmpty(line = reader.ReadLine());)
				if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15));
			reader.Read(new char[length], 0, length);
			string text;
			bool found = Answers.TryGetValue(new Uri(new Uri("http://127.0.0.1/"), target).AbsolutePath, out text);
			byte[] body = Encoding.UTF8.GetBytes(text ?? "");
			byte[] head = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}
}

[Collection("Engine")]
public class MenuTests : IDisposable
{
	public MenuTests()
	{
		Fresh.Engine();
	}

	public void Dispose()
	{
		StandIn.Reset();
	}

	/// <summary>A new start of the program: the game's state kept in statics is dropped as in a new process.</summary>
	static void NewStart(string scene = "Main")
	{
		Screen.SetResolution(1024, 768, false);
		Fresh.Start(scene);
		Program.Step("mouse 1010 400");
		Program.Step("wait 60");
	}

	/// <summary>Each key pressed for one frame and let go for a few.</summary>
	static void Press(params string[] keys)
	{
		foreach (string key in keys)
		{
			Program.Step(key);
			Program.Step("wait 3");
		}
	}

	static string State()
	{
		return JaltatoRetroGame.current.logic.StateManager.Current.GetType().Name.Replace("JaltatoRetroLogicState_", "");
	}

	static void Until(Func<bool> done, double seconds = 10)
	{
		System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < seconds)
		{
			Program.Step("wait 1");
			System.Threading.Thread.Sleep(2);
		}
		Assert.True(done());
	}

	static void Shows(params string[] texts)
	{
		string dump = Program.Dump();
		foreach (string text in texts) Assert.True(dump.Contains("= \"" + text + "\""), text + " not in\n" + dump);
	}

	/// <summary>New Game, the first campaign, level and ship, through the level intro into play.</summary>
	static void PlayToGame()
	{
		Press("Return");
		Program.Step("wait 30");
		Press("Return");
		Program.Step("wait 30");
		Press("Return", "Return");
		Program.Step("wait 40");
		Press("Return");
		Program.Step("wait 300");
		for (int i = 0; i < 10 && State() != "Game"; i++)
		{
			Press("Return");
			Program.Step("wait 60");
		}
		Program.Step("wait 30");
		Press("Return");
	}

	/// <summary>Fires until the level's wave is destroyed and the win outro shows, then goes on.</summary>
	static void WinLevel()
	{
		for (int i = 0; i < 40 && State() != "LevelOutro_Win"; i++) Hold("X", 30);
		Assert.Equal("LevelOutro_Win", State());
		Program.Step("wait 150");
		Press("Return");
	}

	static void Hold(string key, int frames)
	{
		for (int i = 0; i < frames; i++) Program.Step(key);
		Program.Step("wait 1");
	}

	static Vector3 Ship()
	{
		return PlayerViewShip.current.shipGameObject.transform.position;
	}

	static float Fired()
	{
		return JaltatoRetroStats.Self.GetLevelStat("PlayerBulletsFired").floatValue;
	}

	[Fact]
	public void OptionsChangedWithLeftRightAreSavedOnBackAndReadOnTheNextStart()
	{
		NewStart();
		Press("DownArrow", "Return");
		Program.Step("wait 60");
		Press("RightArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "RightArrow", "RightArrow", "DownArrow", "LeftArrow", "DownArrow", "RightArrow");
		Press("UpArrow", "UpArrow", "UpArrow", "UpArrow", "RightArrow");
		Shows("Difficulty Easy", "Fullscreen", "Music 7", "Sound Effects 4", "Language German");
		Press("Escape");
		Shows("Yes", "No");
		Press("Return");
		Program.Step("wait 150");
		Assert.Equal("MainMenu", State());

		NewStart("Intro");
		Program.Step("wait 400");
		Assert.True(Screen.fullScreen);
		Press("DownArrow", "Return");
		Program.Step("wait 60");
		Shows("Difficulty Easy", "Fullscreen", "Music 7", "Sound Effects 4", "Language German");
		Press("DownArrow", "DownArrow", "RightArrow", "Escape", "RightArrow", "Return");
		Assert.Equal("MainMenu", State());
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void AWindowModeToggledBeforeTheLanguageChangesIsKeptAndSaved()
	{
		NewStart();
		Press("DownArrow", "Return");
		Program.Step("wait 60");
		Press("DownArrow", "DownArrow", "RightArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "RightArrow");
		Shows("Fullscreen", "Language German");
		Press("Escape", "Return");
		Program.Step("wait 150");
		NewStart("Intro");
		Program.Step("wait 400");
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void KeyboardBindingsLearnedWithLAreSavedAndTheShipMovesAndFiresOnThemAfterANewStart()
	{
		NewStart();
		Press("DownArrow", "DownArrow", "Return");
		Program.Step("wait 30");
		Press("Return");
		Program.Step("wait 60");
		Assert.Equal("Controls_Define", State());
		Press("L", "W", "S", "D", "A", "K", "J", "H", "B");
		Shows("W - S", "D - A", "K", "J", "H", "B");
		Press("Escape");
		Assert.Equal("Controls", State());

		NewStart();
		PlayToGame();
		Assert.Equal("Game", State());
		Vector3 start = Ship();
		Hold("RightArrow", 30);
		Hold("X", 30);
		Assert.Equal(start, Ship());
		Assert.Equal(0, Fired());
		Hold("D", 30);
		Assert.True(Ship().x > start.x);
		Hold("K", 30);
		Assert.True(Fired() > 0);
		Program.Step("K");
		Assert.False(InputProfileManager.Self.getButtonUp("Fire"));
		Program.Step("wait 1");
		Assert.True(InputProfileManager.Self.getButtonUp("Fire"));
	}

	[Fact]
	public void AfterAGameOverSendScoreUploadsThePointsAndTheMainMenuShowsTheBoards()
	{
		NewStart();
		PlayToGame();
		for (int i = 0; i < 80 && State() != "GameOver"; i++)
		{
			Program.Step("wait 60");
			Press("Return");
		}
		Assert.Equal("GameOver", State());
		int points = (int)JaltatoRetroStats.Self.GetMatchStat("Points").floatValue;
		Assert.True(points > 0);
		Program.Step("wait 70");
		Press("Return");
		Assert.Equal("SendScore", State());
		Press("Return");
		Until(() => State() == "LeaderBoard" && Program.Dump().Contains("= \"" + points.ToString("N0") + "\""));
		Shows(Environment.UserName, "Campaign");
		Assert.True(Steamworks.SteamInterface.Stats.GetAchievement("Facepalm_L1"));

		Press("Escape");
		Program.Step("wait 60");
		Assert.Equal("MainMenu", State());
		Press("DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return");
		Program.Step("wait 150");
		Assert.Equal("LeaderBoard", State());
		Press("RightArrow");
		Until(() => Program.Dump().Contains("= \"Level01\""));
	}

	/// <summary>Plays and wins Level01, then goes on through the outro and Level02's intro.</summary>
	static void WinLevel01AndGoOn()
	{
		PlayToGame();
		WinLevel();
		Program.Step("wait 300");
		for (int i = 0; i < 6; i++)
		{
			Press("Return");
			Program.Step("wait 60");
		}
	}

	[Fact]
	public void UnlockedLevelsAndGlobalStatsAreWrittenToTheDataFileAndReadOnTheNextStart()
	{
		NewStart();
		WinLevel01AndGoOn();
		Hold("X", 30);
		Press("Escape", "Return");
		Assert.Equal("LevelSelection", State());
		float fired = JaltatoRetroStats.Self.GetGlobalStat("PlayerBulletsFired").floatValue;
		Assert.True(fired > 0);
		Assert.Contains("Level02", File.ReadAllText(Path.Combine(StandIn.PersistentDataPath, "JalvaVo_Default")));

		NewStart();
		Assert.Equal(fired, JaltatoRetroStats.Self.GetGlobalStat("PlayerBulletsFired").floatValue);
		Assert.False(JaltatoRetroStats.Self.IsLocked("Level02"));
	}

	[Fact]
	public void WinningTheLastLevelShowsTheEndGameCaptionsThenSendsTheScore()
	{
		NewStart();
		WinLevel01AndGoOn();
		WinLevel();
		Assert.Equal("EndGame", State());
		Program.Step("wait 600");
		Shows("The campaign is over. Well done, pilot!");
		Program.Step("wait 5000");
		Assert.Equal("SendScore", State());
		Press("Return");
		Until(() => State() == "LeaderBoard" && Program.Dump().Contains("= \"" + Environment.UserName + "\""));
	}

	[Fact]
	public void CreditsShowAndOkOrEscapeGoBack()
	{
		NewStart();
		Press("DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return");
		Program.Step("wait 70");
		Assert.Equal("Credits", State());
		Shows("EVIL CREW", "SPECIAL THANKS");
		Press("Return");
		Assert.Equal("MainMenu", State());
		Press("Return");
		Program.Step("wait 70");
		Press("Escape");
		Assert.Equal("MainMenu", State());
	}

	[Fact]
	public void QuitDialogNoStaysAndYesEndsTheProgram()
	{
		NewStart();
		Press("Escape");
		Shows("Are you sure you want to quit?");
		Press("RightArrow", "Return");
		Assert.False(StandIn.QuitRequested);
		Assert.Equal("MainMenu", State());
		Press("DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return", "Return");
		Assert.True(StandIn.QuitRequested);
	}

	[Fact]
	public void GraphicsStyleButtonCyclesTheCameraStyles()
	{
		NewStart();
		Press("DownArrow", "DownArrow", "DownArrow", "Return");
		Shows("gfx: Hipster");
		Assert.Equal("hipster", Camera.main.GetComponent<ColorReductionEffect>().textureRamp.name);
		for (int i = 0; i < 19; i++) Press("Return");
		Shows("gfx: MODERN");
		Assert.Null(Camera.main.GetComponent<ColorReductionEffect>());
		Assert.Equal("MainMenu", State());
	}

	[Fact]
	public void LauncherFillsItsPanelFromTheManifestAndPlayGoesThroughTheIntrosToTheMainMenu()
	{
		LocalWeb.Answers["/GamesData/JaltatoArcade/manifest.txt"] = "Version 1.2: two new ships";
		NewStart("Launcher");
		Until(() => Program.Dump().Contains("= \"Version 1.2: two new ships\""));
		Program.Step("mouse 320 50 down");
		Program.Step("mouse 320 50 up");
		Program.Step("wait 1");
		Assert.Equal("EvilIntro", StandIn.LoadedScene);
		Program.Step("wait 200");
		Assert.Equal("Intro", StandIn.LoadedScene);
		Program.Step("wait 400");
		Assert.Equal("Main", StandIn.LoadedScene);
		Program.Step("wait 60");
		Shows("Main Menu", "New Game");
	}

	[Fact]
	public void NewsTickerShowsTheMessagesItsUrlAnswers()
	{
		string url = Scenes.NewsTickerURL;
		Scenes.NewsTickerURL = "http://127.0.0.1:" + LocalWeb.Port + "/ticker";
		LocalWeb.Answers["/ticker"] = "[{\"MessageText\":\"Patch 1.1 is out\",\"Speed\":\"400\",\"Color\":\"255,0,0\",\"LinkURL\":\"\"},"
			+ "{\"MessageText\":\"Tournament on Friday\",\"Speed\":\"0\",\"Color\":\"\",\"LinkURL\":\"\"}]";
		try
		{
			NewStart();
			Until(() => Program.Dump().Contains("= \"Patch 1.1 is out\""));
			Until(() => Program.Dump().Contains("= \"Tournament on Friday\""));
		}
		finally
		{
			Scenes.NewsTickerURL = url;
		}
	}
}
