using System.Collections.Generic;
using System.Linq;
using JaltatoRetro;
using telvaTro.Processes;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class GameClassesTests : System.IDisposable
{
	public GameClassesTests()
	{
		Fresh.Engine();
	}

	public void Dispose()
	{
		StandIn.Reset();
	}

	/// <summary>Plays Level01 with the Dart until the level's own script has spawned its wave.</summary>
	static LevelLogic PlayLevel01()
	{
		Program.Start("Main");
		for (int i = 0; i < 5; i++) StandIn.Frame();
		JaltatoRetroLogic logic = JaltatoRetroGame.current.logic;
		JaltatoRetroLogicState_ShipSelection selection = new JaltatoRetroLogicState_ShipSelection(logic);
		((JaltatoRetroLogicState)logic.StateManager.Current).Change(selection);
		StandIn.Frame();
		selection.ChangePlayerShip("Dart");
		logic.ChangeLevel("Level01");
		for (int i = 0; i < 30; i++) StandIn.Frame();
		Program.Step("Return");
		for (int i = 0; i < 600 && LevelLogic.current.waves.Count == 0; i++) StandIn.Frame();
		return LevelLogic.current;
	}

	/// <summary>The engine's trigger message, sent to one side only.</summary>
	static void Collide(GameObject hit, GameObject by)
	{
		hit.GetComponent<ColliderScript>().OnTriggerEnter(by.GetComponent<Collider>());
	}

	[Fact]
	public void LevelScriptWaveSpawnsItsShipsAndLeavesOnceAllAreDestroyed()
	{
		LevelLogic level = PlayLevel01();
		for (int i = 0; i < 5; i++) StandIn.Frame();
		WaveLogic wave = Assert.Single(level.waves);
		Assert.Equal(3, wave.shipLogics.Count);
		Assert.All(wave.shipLogics, s => Assert.Equal("EnemyDrone", s.Def.ID));
		Assert.Equal("Line", wave.view.lastFormationName);
		Assert.Contains(wave, ApplicationManager.Processes);

		GameObject player = PlayerViewShip.current.shipGameObject;
		List<GenericViewShip> ships = wave.view.shipViews.ToList();
		for (int i = 0; i < ships.Count; i++)
		{
			Assert.Single(level.waves);
			Collide(ships[i].shipGameObject, player);
			StandIn.Frame();
		}
		for (int i = 0; i < 5; i++) StandIn.Frame();

		Assert.Empty(level.waves);
		Assert.DoesNotContain(wave, ApplicationManager.Processes);
		Assert.Equal("2", level.CurrentStateID);
	}

	[Fact]
	public void PickedHealthPowerUpHealsUpToMaxAndShieldsForItsDuration()
	{
		PlayLevel01();
		GameObject powerUp = StandIn.Objects.Single(g => g.name.StartsWith("PowerUpHealth"));
		PlayerViewShip view = PlayerViewShip.current;
		AttributesGroupLogic attributes = view.logic.attributes;
		attributes.GetAttribute("Health").floatValue = 70;

		float picked = JaltatoRetroStats.Self.GetLevelStat("PlayerPowerUPsPicked").floatValue;
		powerUp.transform.position = view.shipGameObject.transform.position + new Vector3(0, 0, 50);
		Collide(view.shipGameObject, powerUp);
		StandIn.Frame();
		Assert.Equal(100, attributes.GetFloat("Health"));
		Assert.Equal(100, attributes.GetAttribute("DamageReduction").floatValue);
		Assert.True(powerUp == null);
		Assert.Equal(picked + 1, JaltatoRetroStats.Self.GetLevelStat("PlayerPowerUPsPicked").floatValue);
		Assert.Contains(StandIn.Objects, g => Program.TextOf(g) == "Health up");

		attributes.GetAttribute("Health").floatValue = 40;
		for (int i = 0; i < 60; i++) StandIn.Frame();
		Assert.Equal(40, attributes.GetFloat("Health"));
		for (int i = 0; i < 150; i++) StandIn.Frame();
		Assert.Equal(0, attributes.GetAttribute("DamageReduction").floatValue);
	}

	[Fact]
	public void HealthChangesRollBackWhatWasAppliedAndRamsHurtByTheDifficulty()
	{
		LevelLogic level = PlayLevel01();
		GenericLogicShip ship = PlayerViewShip.current.logic;
		ship.attributes.GetAttribute("Health").floatValue = 80;
		ship.AddAttributeModifier("Health", "add", "50", "OneShot", "0.5", "rollback");
		StandIn.Frame();
		Assert.Equal(100, ship.attributes.GetFloat("Health"));
		for (int i = 0; i < 40; i++) StandIn.Frame();
		Assert.Equal(80, ship.attributes.GetFloat("Health"));

		OptionsManager.difficulty = 0;
		Collide(PlayerViewShip.current.shipGameObject, level.waves[0].view.shipViews.First().shipGameObject);
		StandIn.Frame();
		Assert.Equal(67.5f, ship.attributes.GetFloat("Health"));
	}

	[Fact]
	public void RampPickedAfterALoadRepeatsItsLastLevel()
	{
		PlayLevel01();
		GenericLogicShip ship = PlayerViewShip.current.logic;
		ship.attributes.GetAttribute("Health").floatValue = 40;
		ship.powerUpRamp.Deserialize("Heal=3,");
		ship.powerUpRamp.AddRamp(new PowerUpRampDef { RampID = "Heal", levels = new[] { new PowerUpLevelDef { Level = 1, PowerUpDefName = "PowerUpHealth" } } });
		StandIn.Frame();
		Assert.Equal(90, ship.attributes.GetFloat("Health"));
	}

	[Fact]
	public void DefinitionsAreReadFromTheirXmlFiles()
	{
		LevelDef level = JaltatoRetroDef.Self.GetLevelDef("Level01");
		Assert.Equal("Level01_Title", level.Title);
		Assert.Equal("LevelSpace", level.PrefabName);
		Assert.Equal(new[] { "0", "1", "2" }, level.chunks.Select(c => c.ID));

		PowerUpDef powerUp = JaltatoRetroDef.Self.GetPowerUpDef("PowerUpHealth");
		Assert.Equal("Shield_Health", Assert.Single(powerUp.shieldRefs).shieldDefFileName);
		AttributeModifierDef heal = Assert.Single(powerUp.GetAttributeModifiersGroupByID(AttributeModifierDef.COLLISIONENTER_VS_DIFFERENT_TAG).attributeModifierList);
		Assert.Equal(("Health", "add", "50", "OneShot", "0"), (heal.attributeToChange, heal.operationString, heal.valueString, heal.effectString, heal.durationString));
		Assert.Null(powerUp.GetAttributeModifiersGroupByID("Owner"));
		Assert.Equal("PowerUpHealth", PowerUpDef.GetRandom());
	}

	[Fact]
	public void LocalisedTextOrTheKeyWhenMissing()
	{
		Localization.Self.SetLang("English");
		Assert.Equal("Health up", Localization.Self.Get("PowerUp_Health_Msg"));
		Assert.Equal("No_Such_Key", Localization.Self.Get("No_Such_Key"));
		Localization.Self.SetLang("Klingon");
		Assert.Equal("Outer Rim", Localization.Self.Get("Level01_Title"));
	}
}
