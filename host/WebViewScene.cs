// The "WebView" scene: the web core's starter and a web page object showing the HTML file Page.
using System;
using System.IO;
using System.Reflection;
using Awesomium.Unity;
using UnityEngine;

static class WebViewScene
{
	public static string Page;

	public static void Build()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		new GameObject("WebCore").AddComponent<WebCoreInitializer>();

		GameObject page = new GameObject("WebPage");
		page.AddComponent<GUITexture>();
		WebTexture web = page.AddComponent<WebTexture>();
		if (Page != null)
			typeof(WebTexture).GetField("initialURL", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(web, new Uri(Path.GetFullPath(Page)).AbsoluteUri);
		page.AddComponent<WebTextureHandler>();
	}
}
