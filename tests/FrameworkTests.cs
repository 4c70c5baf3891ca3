using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using telvaTro.Events;
using telvaTro.Factories;
using telvaTro.Processes;
using telvaTro.XMLScript;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class FrameworkTests : System.IDisposable
{
	public FrameworkTests()
	{
		Fresh.Engine();
	}

	public void Dispose()
	{
		StandIn.Reset();
	}

	public class Probe : IScriptable
	{
		public bool ready;
		public List<string> hits = new List<string>();
		public bool Ready() { return ready; }
		public void Hit(int times, string what) { hits.Add(times + ":" + what); }
	}

	[Fact]
	public void InitializedServicesAreFoundByTypeByNameAndFromScriptText()
	{
		ApplicationManager.Initialize();
		object events = ApplicationManager.Services.Get<IEventManager>();
		Assert.IsType<EventManager>(events);
		Assert.Same(events, ApplicationManager.Services.Get(EventManager.SERVICE_NAME));
		Assert.Same(events, ApplicationManager.Services.Get(typeof(EventManager)));
		Assert.Same(ApplicationManager.gameObjectFactory, ApplicationManager.Services.Get<IGameObjectFactory>());

		ScriptApplicationManagerLocator locator = new ScriptApplicationManagerLocator();
		Assert.Same(events, locator.GetObject("$EventManager"));
		Assert.Same(events, locator.GetObject("^telvaTro|Events|IEventManager"));

		ApplicationManager.Initialize();
		Assert.Same(events, ApplicationManager.Services.Get<IEventManager>());

		ApplicationManager.Services.Remove(EventManager.SERVICE_NAME);
		Assert.Null(ApplicationManager.Services.Get<IEventManager>());
		Assert.Null(locator.GetObject("$EventManager"));
	}

	[Fact]
	public void ScriptConditionReachesItsMethodAndRunsOnTrueOnceItHolds()
	{
		new GameObject("MobileDetailController").AddComponent<MobileDetailController>();
		ApplicationManager.Initialize();
		ScriptManager.Locator.AddExternalLocator(new ScriptApplicationManagerLocator());
		ApplicationManager.Run(new ScriptManager("Assets/Resources/Alias.xml"));
		Probe probe = new Probe();
		ApplicationManager.Services.Add("Probe", probe);

		ScriptDef def = XMLLoader.Self.LoadFromString<ScriptDef>(
			"<Script><Condition Expression=\"THIS_STATE.Ready()\" OnTrue=\"$Probe.Hit(3, boom );$Probe.Hit(,x)\"/></Script>", "probe");
		def.Instantiate(probe);

		ApplicationManager.Update();
		Assert.Empty(probe.hits);

		probe.ready = true;
		ApplicationManager.Update();
		Assert.Equal(new[] { "3:boom", "0:x" }, probe.hits);
	}

	[Fact]
	public void EasingMovesAGuiComponentFrameByFrameAndCompletesOnce()
	{
		EvilGuiComponent panel = new GameObject("Panel").AddComponent<EvilGuiComponent>();
		int completed = 0;
		panel.moveTo(1f, 100, 40).setOnEasingComplete(() => completed++);

		for (int i = 0; i < 30; i++) StandIn.Frame();
		Assert.Equal(50, panel.x);
		Assert.Equal(20, panel.y);
		Assert.Equal(0, completed);

		for (int i = 0; i < 40; i++) StandIn.Frame();
		Assert.Equal(100, panel.x);
		Assert.Equal(40, panel.y);
		Assert.Equal(1, completed);

		panel.x = 7;
		StandIn.Frame();
		Assert.Equal(7, panel.x);
	}

	[Fact]
	public void RemovedEasingGroupStopsAndTellsItsRemovedHandler()
	{
		float last = -1f;
		Easing removed = null;
		Easing ticker = Easing.easeFloat(0f, 10f, 1f, EasingType.Linear, "Ticker")
			.setOnEasingProgressFloat((e, v) => last = v).setOnEasingremoved(e => removed = e);
		Easing other = Easing.easeFloat(0f, 1f, 1f, EasingType.Linear);
		float otherLast = -1f;
		other.setOnEasingProgressFloat((e, v) => otherLast = v);
		for (int i = 0; i < 6; i++) StandIn.Frame();
		Assert.Equal(1f, last, 3);

		EasingManager.removeEasingGroup("Ticker");
		for (int i = 0; i < 6; i++) StandIn.Frame();
		Assert.Same(ticker, removed);
		Assert.Equal(1f, last, 3);
		Assert.Equal(0.2f, otherLast, 3);
	}
}
