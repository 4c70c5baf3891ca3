// The scenes' builders: each creates the objects that scene holds in Unity, with the values their
// Inspector fields would hold. Objects are built inactive and switched on at the end, so that Awake
// sees the Inspector values, as in Unity.
using System;
using System.Collections.Generic;
using UnityEngine;
using telvaTro.Accessibiliy;

public static class Scenes
{
	/// <summary>EvilGui skins looked up by name in the code (the Inspector's skin assets).</summary>
	const string SkinNames = "BadgeTextInGame BarFrame BarFrameSimple Button ButtonDark ButtonSelectShip ButtonSimple ButtonSimpleL ButtonSimpleMenu ButtonSimpleMiddle ButtonSimpleR Callout CalloutLabel CreditsText CreditsTitle DifficultyText DifficultyTextTitle DrawMessage Empty EmptyMiddle EndGameCredits Evil-Console Evil-Console-Textbox HealthBar HealthBar_BG HealthBar_BG_enemy HealthBar_enemy Image ImageButton IntroBottomPanel IntroBottomPanelText IntroFadeIn IntroFadeOut IntroText Label LeaderBoardRow LevelScoreText LoadingText MiddleTitle MinimapCamera ModalWindow ModalWindowText OutroTitle Panel PanelButtonSideMenu PanelButtonSideMenu_selected PanelComplex PanelComplexDialogue PanelComplexDialogue_Text PanelComplexDialogue_Title PanelComplexHeader PanelCredits PanelDark PanelMiniFrame PanelSimple PingPanel PowerBar PowerBar_BG PowerUpMessage ScoreLabel ScoreMulText SkipLabel SplashText SplashTitle Text Window Window-Modal-BG geo16 geo24 geo32 karnivore16 karnivore16Middle karnivore28 karnivore32 karnivore64Middle karnivore64MiddleOutline karnivore64Right";

	/// <summary>The news ticker's address: a server on this machine (JALTATO_NEWS overrides it).</summary>
	public static string NewsTickerURL = Environment.GetEnvironmentVariable("JALTATO_NEWS") ?? "http://127.0.0.1:8765/news";

	static readonly List<GameObject> built = new List<GameObject>();

	public static void Register(string[] args)
	{
		StandIn.RegisterScene("Main", () => Build(MainScene));
		StandIn.RegisterScene("Launcher", () => Build(Launcher));
		StandIn.RegisterScene("EvilIntro", () => Build(EvilIntro));
		StandIn.RegisterScene("Intro", () => Build(Intro));
		WebViewScene.Page = args.Length > 0 ? args[0] : null;
		StandIn.RegisterScene("WebView", WebViewScene.Build);
	}

	static void Build(Action scene)
	{
		built.Clear();
		scene();
		foreach (GameObject go in built) go.SetActive(true);
	}

	static GameObject Make(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		built.Add(go);
		return go;
	}

	static Camera MainCamera()
	{
		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		new GameObject("Collider").transform.parent = cam.transform;
		return cam.AddComponent<Camera>();
	}

	static void MainScene()
	{
		MainCamera();
		GameObject guiCameraObject = Make("GUICamera");
		guiCameraObject.layer = LayerMask.NameToLayer("EvilGui");
		guiCameraObject.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		Camera guiCamera = guiCameraObject.AddComponent<Camera>();
		guiCamera.orthographic = true;
		AddEvilGui(guiCamera);

		GameOptions options = Make("GameOptions").AddComponent<GameOptions>();
		options.gameName = "JaltatoRetro";
		options.gameVersion = "1.0";
		options.guiCamera = guiCamera;
		options.counter_ScriptManagerScriptsPerUpdate = 10;
		options.controls_ProfileName = "Default";
		options.leaderboardsName = new List<string> { "Level01", "Level02" };
		options.newsTickerURL = NewsTickerURL;
		options.newsTickerDefaultSpeed = 1f;
		options.newsTickerDefaultColor = new Color32(255, 255, 255, 255);
		options.defaultLanguage = SystemLanguage.English;

		Make("AccessibilityManager").AddComponent<AccessibilityManager>();
		Make("MobileDetailController").AddComponent<MobileDetailController>();
		GameObject logger = Make("EvilLogger");
		logger.AddComponent<ConsoleLogger>().useMe = true;
		logger.AddComponent<EvilLogger>();
		Make("Steamworks").AddComponent<Steamworks>();
		Make("Tester").AddComponent<Tester>();
	}

	static void AddEvilGui(Camera guiCamera)
	{
		GameObject go = Make("EvilGui");
		Skins skins = go.AddComponent<Skins>();
		skins.skins = new List<EvilGuiSkin>();
		Material material = new Material(Shader.Find("Unlit/Transparent"));
		foreach (string name in SkinNames.Split(' '))
		{
			EvilGuiSkin skin = new EvilGuiSkin(name);
			skin.panelMaterial = skin.textMaterial = skin.imageMaterial = material;
			skin.panelTexture = skin.windowModalBackground = new Texture2D(64, 64);
			skin.panelColor = skin.textColor = Color.white;
			skin.textFont = "default";
			skin.textFontSize = 16;
			skins.skins.Add(skin);
		}
		EvilGui gui = go.AddComponent<EvilGui>();
		gui.guiCamera = guiCamera;
		gui.guiSkins = new Skins[] { skins };
		EvilGuiFont font = new EvilGuiFont();
		font.fontName = "default";
		font.fontDescriptionFile = Resources.Load("GUI/Fonts/default", typeof(TextAsset)) as TextAsset;
		font.fontTexture = new Texture2D(256, 256);
		gui.fonts = new List<EvilGuiFont> { font };
	}

	static void Launcher()
	{
		MainCamera();
		GameObject guiCameraObject = Make("GUICamera");
		AddEvilGui(guiCameraObject.AddComponent<Camera>());
		Make("Launcher").AddComponent<Launcer>().logo = new Texture2D(256, 128);
	}

	static void EvilIntro()
	{
		MainCamera();
		GameObject plane = Make("Plane");
		plane.AddComponent<MeshFilter>();
		plane.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Particles/Additive"));
		Make("Logo").AddComponent<LogoScript>();
	}

	static void Intro()
	{
		MainCamera();
		AddEvilGui(Make("GUICamera").AddComponent<Camera>());
		Make("Intro").AddComponent<Intro>().logo = new Texture2D(256, 128);
	}
}
