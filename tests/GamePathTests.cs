using System;
using System.Collections.Generic;
using System.Linq;
using JaltatoRetro;
using telvaTro.Processes;
using UnityEngine;
using Xunit;

/// <summary>The game's own path, typed at the host from the "Main" scene as a player would.</summary>
[Collection("Engine")]
public class GamePathTests : IDisposable
{
	public GamePathTests()
	{
		Fresh.Engine();
		Program.Start("Main");
	}

	public void Dispose()
	{
		StandIn.Reset();
	}

	static string Type(params string[] lines)
	{
		string shown = null;
		foreach (string line in lines) shown = Program.Step(line);
		return shown;
	}

	/// <summary>Holds the keys for up to the given frames, until the screen shows the text.</summary>
	static string HoldUntil(string keys, int frames, string text)
	{
		string shown = Program.Dump();
		for (int i = 0; i < frames && !shown.Contains(text); i++)
		{
			Program.Step(keys);
			shown = Program.Dump();
		}
		Assert.Contains(text, shown);
		return shown;
	}

	static Vector3 ShipPosition { get { return PlayerViewShip.current.shipGameObject.transform.position; } }

	/// <summary>New Game, the campaign, Level01's Play, the first ship: up to its intro.</summary>
	static void StartLevel01()
	{
		Type("wait 30", "Return", "wait 30", "Return", "wait 30", "Return", "wait 2", "Return", "wait 40", "Return");
		HoldUntil("", 300, "LevelNameText = \"Outer Rim\"");
	}

	static void SkipIntroAndHowToPlay()
	{
		Type("Return");
		HoldUntil("", 30, "Press Enter to skip");
		Type("wait 30", "Return");
		for (int i = 0; i < 300 && JaltatoRetroGame.current.paused; i++) Program.Step("");
		Assert.False(JaltatoRetroGame.current.paused);
	}

	[Fact]
	public void MainMenuShowsItsButtons()
	{
		string shown = Type("wait 30", "dump");

		Assert.Contains("mainPanelTitle = \"Main Menu\"", shown);
		foreach (string button in new[] { "New Game", "Options", "Controls", "Credits", "Quit" })
			Assert.Contains(button + "_label = \"" + button + "\"", shown);
	}

	[Fact]
	public void NewGameThroughTheFirstLevelUnlocksTheSecond()
	{
		string shown = Type("wait 30", "Return", "wait 30", "Return", "wait 30", "dump");
		Assert.Contains("Outer Rim_label", shown);
		Assert.Contains("Deep Space_label", shown);
		shown = Type("DownArrow", "wait 2", "Return", "wait 2", "dump");
		Assert.Contains("lockButton", shown);
		Assert.DoesNotContain("playButton", shown);

		shown = Type("UpArrow", "wait 2", "Return", "wait 2", "Return", "wait 40", "dump");
		Assert.Contains("footerMainPanelTitle = \"Dart\"", shown);
		Type("RightArrow");
		HoldUntil("", 60, "footerMainPanelTitle = \"Wasp\"");
		Type("LeftArrow");
		HoldUntil("", 60, "footerMainPanelTitle = \"Dart\"");

		Type("Return");
		HoldUntil("", 300, "LevelNameText = \"Outer Rim\"");
		SkipIntroAndHowToPlay();
		Assert.IsType<JaltatoRetroLogicState_Game>(JaltatoRetroGame.current.logic.StateManager.Current);

		bool scored = false;
		Vector3 start = ShipPosition;
		for (int i = 0; i < 20; i++) Program.Step("UpArrow");
		Assert.True(ShipPosition.z > start.z + 1f);
		for (int i = 0; i < 20; i++) Program.Step("DownArrow");

		HoldUntil("", 300, "Game(Clone)/EnemyDrone");
		HoldUntil("", 600, "= \"Health up\"");
		for (int i = 0; i < 1200 && !shown.Contains("Mission Accomplished"); i++)
		{
			Program.Step("X");
			shown = Program.Dump();
			if (shown.Contains("Game(Clone)/EnemyDrone") || !shown.Contains("EvilGui/score")) continue;
			Assert.NotEqual("00000000", shown.Split('\n').First(l => l.StartsWith("EvilGui/score =")).Split('"')[1]);
			Assert.Contains("energy_healthBar", shown);
			scored = true;
		}
		Assert.True(JaltatoRetroStats.Self.GetLevelStat("PlayerBulletsFired").floatValue > 0);
		Assert.True(scored);
		Assert.Contains("OutroBarRedKeyLabel = \"Level\"", shown);
		float points = JaltatoRetroStats.Self.GetMatchStat("Points").floatValue;
		Assert.True(points > 0);
		HoldUntil("", 600, "OutroBarBlueScore = \"" + string.Format("{0:00000000}", points) + "\"");

		shown = Type("Return", "wait 30", "dump");
		Assert.Contains("LevelNameText = \"Deep Space\"", shown);
		Assert.False(JaltatoRetroStats.Self.IsLocked("Level02"));
	}

	[Fact]
	public void LosingEveryLifeEndsInGameOverThenSendScoreThenMainMenu()
	{
		StartLevel01();
		SkipIntroAndHowToPlay();

		HoldUntil("", 1500, "Mission Failed");
		Type("wait 60", "Return");
		HoldUntil("", 60, "Game(Clone)/Dart");
		Assert.IsType<JaltatoRetroLogicState_Game>(JaltatoRetroGame.current.logic.StateManager.Current);
		Type("wait 30", "Return");

		HoldUntil("", 1500, "Mission Failed");
		Type("wait 60", "Return");
		HoldUntil("", 60, "label = \"Game Over\"");
		HoldUntil("", 300, "Send your score to the leaderboard?");
		Type("wait 10", "Return");
		for (int i = 0; i < 120 && !(JaltatoRetroGame.current.logic.StateManager.Current is JaltatoRetroLogicState_LeaderBoard); i++) Program.Step("");
		Assert.IsType<JaltatoRetroLogicState_LeaderBoard>(JaltatoRetroGame.current.logic.StateManager.Current);
		Type("wait 30", "Escape");
		HoldUntil("", 120, "mainPanelTitle = \"Main Menu\"");
	}

	[Fact]
	public void FlipTurnsTheShipThereAndBackAndTheBombFiresOnce()
	{
		StartLevel01();
		SkipIntroAndHowToPlay();
		// X: the OK press that arms the ship after the pause; then past the level's first 2 seconds.
		Assert.Contains("energy_smul = \"x1\"", Type("X", "wait 200", "dump"));
		Type("Space", "wait 30");
		Assert.Equal(-1, PlayerViewShip.current.horizontalDirection);
		Type("Space", "wait 30");
		Assert.Equal(1, PlayerViewShip.current.horizontalDirection);

		float points = JaltatoRetroStats.Self.GetLevelStat("Points").floatValue;
		Assert.Contains("energy_smul = \"x0\"", Type("Z", "wait 10", "dump"));
		Type("wait 60");
		Assert.True(JaltatoRetroStats.Self.GetLevelStat("Points").floatValue > points);
		float bombsFired = JaltatoRetroStats.Self.GetLevelStat("PlayerBombsFired").floatValue;
		Assert.True(bombsFired > 0);
		Type("Z", "wait 70");
		Assert.Equal(0f, PlayerViewShip.current.logic.attributes.GetAttribute("BombNumber").floatValue);
		Assert.Equal(bombsFired, JaltatoRetroStats.Self.GetLevelStat("PlayerBombsFired").floatValue);
	}

	[Fact]
	public void EscapeInGameOpensThePauseDialogNoResumesYesLeavesToLevelSelection()
	{
		StartLevel01();
		SkipIntroAndHowToPlay();

		string shown = Type("Escape", "wait 5", "dump");
		Assert.Contains("modalText = \"Leave the game and go back to the menu?\"", shown);
		Assert.True(JaltatoRetroGame.current.paused);

		shown = Type("RightArrow", "wait 2", "Return", "wait 5", "dump");
		Assert.DoesNotContain("modalText", shown);
		Assert.False(JaltatoRetroGame.current.paused);
		Vector3 start = ShipPosition;
		for (int i = 0; i < 10; i++) Program.Step("UpArrow");
		Assert.NotEqual(start, ShipPosition);

		shown = Type("Escape", "wait 5", "Return", "wait 30", "dump");
		Assert.IsType<JaltatoRetroLogicState_LevelSelection>(JaltatoRetroGame.current.logic.StateManager.Current);
		Assert.Contains("Outer Rim_label", shown);
	}
}
