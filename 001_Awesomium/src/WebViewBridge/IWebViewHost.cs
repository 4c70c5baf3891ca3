/*
 * Extends IWebView with a settable native handle and a dirty-flag setter, visible only inside this
 * assembly.
 */
using System;
using Awesomium.Mono;

namespace WebViewBridge
{
	internal interface IWebViewHost : IWebView
	{
		IntPtr Instance { get; set; }
		void SetIsDirty(bool check);
	}
}
