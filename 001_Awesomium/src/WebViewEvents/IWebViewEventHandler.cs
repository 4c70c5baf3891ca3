/*
 * Lists the callbacks an implementation receives for page, loading, input, dialog and resource
 * notifications. Each notification has one method, and most take their own event-argument type.
 * Because the interface inherits IWebViewHost, the implementer also exposes the native handle and
 * the dirty-flag setter, so a single object serves as both the view and the target of these calls.
 */
using System;
using Awesomium.Mono;

namespace WebViewEvents
{
	internal interface IWebViewEventHandler : WebViewBridge.IWebViewHost, IWebView
	{
		void OnIsDirtyChanged(EventArgs e);
		void OnBeginLoading(BeginLoadingEventArgs e);
		void OnBeginNavigation(BeginNavigationEventArgs e);
		void OnCursorChanged(ChangeCursorEventArgs e);
		void OnKeyboardFocusChanged(ChangeKeyboardFocusEventArgs e);
		void OnTargetUrlChanged(UrlEventArgs e);
		void OnToolTipChanged(ChangeToolTipEventArgs e);
		void OnDomReady(EventArgs e);
		void OnLoadCompleted(EventArgs e);
		void OnPageContentsReceived(GetPageContentsEventArgs e);
		void OnOpenExternalLink(OpenExternalLinkEventArgs e);
		void OnPluginCrashed(PluginCrashedEventArgs e);
		void OnTitleReceived(ReceiveTitleEventArgs e);
		void OnMove(MoveEventArgs e);
		void OnDownload(UrlEventArgs e);
		void OnCrashed(EventArgs e);
		void OnSelectLocalFiles(SelectLocalFilesEventArgs e);
		void OnScrollDataReceived(ScrollDataEventArgs e);
		void OnJSConsoleMessageAdded(JSConsoleMessageEventArgs e);
		void OnFindResultsReceived(GetFindResultsEventArgs e);
		void OnSelectionChanged(WebSelectionEventArgs e);
		void OnImeUpdated(UpdateImeEventArgs e);
		void OnContextMenu(ContextMenuEventArgs e);
		void OnLoginRequest(LoginRequestEventArgs e);
		void OnHistoryChanged(ChangeHistoryEventArgs e);
		void OnResizeComplete(ResizeEventArgs e);
		void OnJavascriptDialog(JavascriptDialogEventArgs e);
		/// <summary>
		/// This is the only member that returns a value, so the ResourceResponse the implementation
		/// builds goes back to the caller instead of being merely observed.
		/// </summary>
		ResourceResponse OnResourceRequest(ResourceRequestEventArgs e);
		void OnResourceResponse(ResourceResponseEventArgs e);
		void OnJSCallback(JSCallbackEventArgs e);
	}
}
