using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Awesomium.Mono;
using Awesomium.Unity;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class WebViewTests : IDisposable
{
	[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium")]
	static extern void standin_open_external_link(IntPtr webview, string url);

	readonly string dir = Directory.CreateTempSubdirectory("webview").FullName;

	public WebViewTests()
	{
		Fresh.Engine();
		new GameObject("WebCore").AddComponent<WebCoreInitializer>();
	}

	public void Dispose()
	{
		StandIn.Reset();
		Directory.Delete(dir, true);
	}

	string Page(string name, string html)
	{
		string path = Path.Combine(dir, name);
		File.WriteAllText(path, html);
		return new Uri(path).AbsoluteUri;
	}

	static WebTexture AddWebTexture(GameObject go, string initialURL)
	{
		WebTexture web = go.AddComponent<WebTexture>();
		typeof(WebTexture).GetField("initialURL", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(web, initialURL);
		return web;
	}

	[Fact]
	public void LoadedPageRaisesLoadingTitleAndFinishWithItsUrlAndTitle()
	{
		string url = Page("news.html", "<html><head><title> Pilot News </title></head><body>Hi</body></html>");
		WebTexture web = AddWebTexture(new GameObject("Web"), url);
		List<string> seen = new List<string>();
		web.BeginLoading += (s, e) => seen.Add("loading " + e.Url);
		web.TitleReceived += (s, e) => seen.Add("title " + e.Title);
		web.LoadCompleted += (s, e) => seen.Add("finished " + web.Source.AbsoluteUri);

		StandIn.Frame();

		Assert.Equal(new[] { "loading " + url, "title Pilot News", "finished " + url }, seen);
		Assert.Equal("Pilot News", web.Title);
	}

	[Fact]
	public void PageWithoutTitleIsTitledWithItsUrl()
	{
		string url = Page("plain.html", "<p>no title here</p>");
		WebTexture web = AddWebTexture(new GameObject("Web"), url);

		StandIn.Frame();

		Assert.Equal(url, web.Title);
	}

	[Fact]
	public void ExternalLinkOpensInTheSameTexture()
	{
		string first = Page("first.html", "<title>First</title>");
		string second = Page("second.html", "<title>Second</title>");
		GameObject go = new GameObject("Web");
		WebTexture web = AddWebTexture(go, first);
		go.AddComponent<WebTextureHandler>();
		StandIn.Frame();
		IntPtr view = (IntPtr)typeof(WebTexture).GetMethod("GetNativeHandle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(web, null);

		standin_open_external_link(view, second);

		Assert.Equal(second, web.Source.AbsoluteUri);
		Assert.Equal("Second", web.Title);
	}

	[Fact]
	public void RestoreWithNothingBlockedLeavesTheInputTaken()
	{
		WebTexture web = AddWebTexture(new GameObject("Web"), Page("a.html", "<title>A</title>"));
		StandIn.Frame();
		InputController input = web.DeferInput(ViewInput.Mouse);
		Assert.True(input.IsMouseIgnored);
		input.Restore();
		input.Restore();
		Assert.False(input.IsMouseIgnored || input.IsKeyboardIgnored);
	}

	[Fact]
	public void ZoomForAHostIsAskedOfTheView()
	{
		WebTexture web = AddWebTexture(new GameObject("Web"), Page("a.html", "<title>A</title>"));
		StandIn.Frame();
		web.Zoom = 150;
		Assert.Equal(150, web.GetZoomForHost("localhost"));
	}
}
