using System.Linq;
using JaltatoRetro;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

[Collection("Engine")]
public class GameClassesTests : System.IDisposable
{
	ITestOutputHelper o;
	public GameClassesTests(ITestOutputHelper o)
	{
		this.o = o;
		StandIn.Reset();
		StandIn.ThrowExceptions = true;
		if (StandIn.DataPath == null) StandIn.DataPath = FrameworkTests.Assets();
	}


	public void Dispose()
	{
		StandIn.Reset();
	}

	[Fact]
	public void Explore()
	{
		Program.Start("Main");
		for (int i = 0; i < 5; i++) StandIn.Frame();
		JaltatoRetroLogic logic = JaltatoRetroGame.current.logic;
		o.WriteLine("state " + logic.StateManager.Current);
		JaltatoRetroLogicState_ShipSelection sel = new JaltatoRetroLogicState_ShipSelection(logic);
		((JaltatoRetroLogicState)logic.StateManager.Current).Change(sel);
		for (int i = 0; i < 5; i++) StandIn.Frame();
		o.WriteLine("state " + logic.StateManager.Current);
		sel.ChangePlayerShip("Dart");
		logic.ChangeLevel("Level01");
		for (int i = 0; i < 30; i++) StandIn.Frame();
		o.WriteLine("state " + logic.StateManager.Current + " level " + LevelLogic.current + " paused " + ApplicationManager.PAUSE_PROCESSES);
		Program.Step("Return");
		for (int i = 0; i < 200; i++) StandIn.Frame();
		o.WriteLine("state " + logic.StateManager.Current + " level " + LevelLogic.current + " paused " + ApplicationManager.PAUSE_PROCESSES + " waves " + LevelLogic.current.waves.Count);
		o.WriteLine(string.Join("\n", StandIn.Objects.Where(g => !g.name.StartsWith("bullet")).Select(g => g.name)));
	}
}
