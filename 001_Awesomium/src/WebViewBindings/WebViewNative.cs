/*
 * Binds a native web view library to managed code. Extern entry points take a native view pointer
 * as their first argument. Thin static wrappers turn managed strings into NativeString handles
 * before calling them, and a set of static handlers turns native events back into managed
 * event-argument objects. AddListener registers one IWebViewEventHandler per native view in a
 * shared static map and gives the native side one delegate per event; RemoveListener clears those
 * delegates and drops the map entry. Every event handler checks the map first, so events for an
 * unregistered, crashed or zeroed view are ignored.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Awesomium.Mono;
using System.ComponentModel;
using WebViewEvents;
using Native;
using JsArrayInterop;
using Startup;

namespace WebViewBindings
{
	/// <summary>
	/// Internal and sealed, with no instance fields: all working members are static. The instance
	/// constructor only initializes the core, so creating an instance adds no state of its own.
	/// </summary>
	internal sealed class WebViewNative
	{
		/// <summary>
		/// The shared state of the class: it maps a native view pointer to the listener registered
		/// for it. It is created once in the static constructor, changed only by AddListener and
		/// RemoveListener, and read by every event handler through IsListenerAlive and its indexer.
		/// </summary>
		private static WebViewListenerMap listeners;

		/// <summary>
		/// Each delegate field holds the single delegate that AddListener hands to native code for
		/// every view. A static field keeps the delegate reachable, so the garbage collector cannot
		/// reclaim it while native code still holds the function pointer marshalled from it.
		/// </summary>
		private static BeginLoadingCallback beginLoadingCallback;

		private static BeginNavigationCallback beginNavigationCallback;

		private static CursorChangedCallback cursorChangedCallback;

		private static KeyboardFocusChangedCallback keyboardFocusChangedCallback;

		private static TargetUrlChangedCallback targetUrlChangedCallback;

		private static ToolTipChangedCallback toolTipChangedCallback;

		private static DomReadyCallback domReadyCallback;

		private static LoadCompletedCallback loadCompletedCallback;

		private static PageContentsCallback pageContentsCallback;

		/// <summary>
		/// Used for notifications that carry an object name, a callback name and a native argument
		/// array. HandleJsCallback converts the array into JSValue objects before the listener sees
		/// them.
		/// </summary>
		private static JsCallbackHandler jsCallbackHandler;

		private static OpenExternalLinkCallback openExternalLinkCallback;

		private static PluginCrashedCallback pluginCrashedCallback;

		private static TitleReceivedCallback titleReceivedCallback;

		private static DownloadCallback downloadCallback;

		private static SelectLocalFilesCallback selectLocalFilesCallback;

		private static MoveCallback moveCallback;

		private static CrashedCallback crashedCallback;

		private static ScrollDataCallback scrollDataCallback;

		private static JsConsoleMessageCallback jsConsoleMessageCallback;

		private static FindResultsCallback findResultsCallback;

		private static ImeUpdatedCallback imeUpdatedCallback;

		private static ContextMenuCallback contextMenuCallback;

		private static LoginRequestCallback loginRequestCallback;

		private static HistoryChangedCallback historyChangedCallback;

		private static ResizeCompleteCallback resizeCompleteCallback;

		private static JavascriptDialogCallback javascriptDialogCallback;

		/// <summary>
		/// This is the only callback here whose handler returns a value to native code. The value
		/// is a response pointer or IntPtr.Zero.
		/// </summary>
		private static ResourceRequestCallback resourceRequestCallback;

		private static ResourceResponseCallback resourceResponseCallback;

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_resource_interceptor")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static extern void AweWebViewSetResourceInterceptor();

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_load_url")]
		private static extern void AweWebViewLoadUrl(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_load_html")]
		private static extern void AweWebViewLoadHtml(IntPtr p0, IntPtr p1, IntPtr p2);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_load_file")]
		private static extern void AweWebViewLoadFile(IntPtr p0, IntPtr p1, IntPtr p2);

		/// <summary>
		/// The int offset is passed through unchanged. AweWebViewGetHistoryBackCount and
		/// AweWebViewGetHistoryForwardCount report how many entries exist in each direction.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_go_to_history_offset")]
		public static extern void AweWebViewGoToHistoryOffset(IntPtr p0, int p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_stop")]
		public static extern void AweWebViewStop(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_reload")]
		public static extern void AweWebViewReload(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_execute_javascript")]
		private static extern void AweWebViewExecuteJavascript(IntPtr p0, IntPtr p1, IntPtr p2);

		/// <summary>
		/// Unlike AweWebViewExecuteJavascript, this import returns a native value pointer and takes
		/// a timeout in milliseconds as its last argument. ExecuteJavascriptWithResult wraps that
		/// pointer in a JSValue.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_execute_javascript_with_result")]
		private static extern IntPtr AweWebViewExecuteJavascriptWithResult(IntPtr p0, IntPtr p1, IntPtr p2, int p3);

		/// <summary>
		/// The native order is object name, function name, argument array, frame name. This differs
		/// from the parameter order of CallJavascriptFunction, which puts the frame name before the
		/// arguments, so the wrapper reorders them when it calls in.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_call_javascript_function")]
		private static extern void AweWebViewCallJavascriptFunction(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_create_object")]
		private static extern void AweWebViewCreateObject(IntPtr p0, IntPtr p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_destroy_object")]
		private static extern void AweWebViewDestroyObject(IntPtr p0, IntPtr p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_object_property")]
		private static extern void AweWebViewSetObjectProperty(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_object_callback")]
		private static extern void AweWebViewSetObjectCallback(IntPtr p0, IntPtr p1, IntPtr p2);

		/// <summary>
		/// GetRenderBuffer treats an IntPtr.Zero result as no buffer and returns null. Both
		/// screenshot methods rely on that.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_render")]
		private static extern IntPtr AweWebViewRender(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_pause_rendering")]
		public static extern void AweWebViewPauseRendering(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_resume_rendering")]
		public static extern void AweWebViewResumeRendering(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_inject_mouse_move")]
		public static extern void AweWebViewInjectMouseMove(IntPtr p0, int p1, int p2);

		/// <summary>
		/// MouseButton is marshalled as its underlying integer value, so the enum values must match
		/// the native numbering.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_inject_mouse_down")]
		public static extern void AweWebViewInjectMouseDown(IntPtr p0, MouseButton p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_inject_mouse_up")]
		public static extern void AweWebViewInjectMouseUp(IntPtr p0, MouseButton p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_inject_mouse_wheel")]
		public static extern void AweWebViewInjectMouseWheel(IntPtr p0, int p1, int p2);

		/// <summary>
		/// The keyboard event struct is passed by value, so its managed field layout must match the
		/// native one field for field.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_inject_keyboard_event")]
		public static extern void AweWebViewInjectKeyboardEvent(IntPtr p0, WebKeyboardEvent p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_inject_keyboard_event_win")]
		public static extern void AweWebViewInjectKeyboardEventWin(IntPtr p0, int p1, int p2, int p3);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_cut")]
		public static extern void AweWebViewCut(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_copy")]
		public static extern void AweWebViewCopy(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_paste")]
		public static extern void AweWebViewPaste(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_select_all")]
		public static extern void AweWebViewSelectAll(IntPtr p0);

		/// <summary>
		/// Reached through GetZoomForHost, which converts the host string and returns the native
		/// int unchanged.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_get_zoom_for_host")]
		private static extern int AweWebViewGetZoomForHost(IntPtr p0, IntPtr p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_reset_zoom")]
		public static extern void AweWebViewResetZoom(IntPtr p0);

		/// <summary>
		/// The I1 return marshalling reads the native result as one byte, where any nonzero value
		/// is true. Without it, the marshaller would read a four-byte value. The bool parameter
		/// carries no MarshalAs, so it uses the default four-byte marshalling.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_resize")]
		public static extern bool AweWebViewResize(IntPtr p0, int p1, int p2, bool p3, int p4);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_unfocus")]
		public static extern void AweWebViewUnfocus(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_focus")]
		public static extern void AweWebViewFocus(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_transparent")]
		public static extern void AweWebViewSetTransparent(IntPtr p0, bool p1);

		/// <summary>
		/// The mode enum is passed as its integer value. It works together with
		/// AweWebViewAddUrlFilter and AweWebViewClearAllUrlFilters on the same view.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_url_filtering_mode")]
		public static extern void AweWebViewSetUrlFilteringMode(IntPtr p0, URLFilteringMode p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_add_url_filter")]
		private static extern void AweWebViewAddUrlFilter(IntPtr p0, IntPtr p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_clear_all_url_filters")]
		public static extern void AweWebViewClearAllUrlFilters(IntPtr p0);

		/// <summary>
		/// The two arrays are parallel: entry i of the fourth argument is a field name and entry i
		/// of the fifth is its value. The uint gives their shared length.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_header_definition")]
		private static extern void AweWebViewSetHeaderDefinition(IntPtr p0, IntPtr p1, uint p2, IntPtr[] p3, IntPtr[] p4);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_add_header_rewrite_rule")]
		private static extern void AweWebViewAddHeaderRewriteRule(IntPtr p0, IntPtr p1, IntPtr p2);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_remove_header_rewrite_rule")]
		private static extern void AweWebViewRemoveHeaderRewriteRule(IntPtr p0, IntPtr p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_remove_header_rewrite_rules_by_definition_name")]
		private static extern void AweWebViewRemoveHeaderRewriteRulesByDefinitionName(IntPtr p0, IntPtr p1);

		/// <summary>
		/// Both ChooseFile and ShowFileChooser call this import with the same argument.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_choose_file")]
		private static extern void AweWebViewChooseFile(IntPtr p0, IntPtr p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_print")]
		public static extern void AweWebViewPrint(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_request_scroll_data")]
		private static extern void AweWebViewRequestScrollData(IntPtr p0, IntPtr p1);

		/// <summary>
		/// The request id is chosen by the caller. The three bools follow the forward,
		/// caseSensitive and findNext order of the Find wrapper.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_find")]
		private static extern void AweWebViewFind(IntPtr p0, int p1, IntPtr p2, bool p3, bool p4, bool p5);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_stop_find")]
		public static extern void AweWebViewStopFind(IntPtr p0, bool p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_translate_page")]
		private static extern void AweWebViewTranslatePage(IntPtr p0, IntPtr p1, IntPtr p2);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_activate_ime")]
		public static extern void AweWebViewActivateIme(IntPtr p0, bool p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_ime_composition")]
		private static extern void AweWebViewSetImeComposition(IntPtr p0, IntPtr p1, int p2, int p3, int p4);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_confirm_ime_composition")]
		private static extern void AweWebViewConfirmImeComposition(IntPtr p0, IntPtr p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_cancel_ime_composition")]
		public static extern void AweWebViewCancelImeComposition(IntPtr p0);

		/// <summary>
		/// The int is a request id of the same kind that HandleLoginRequest passes to listeners,
		/// followed by username and password handles.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_login")]
		private static extern void AweWebViewLogin(IntPtr p0, int p1, IntPtr p2, IntPtr p3);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_cancel_login")]
		public static extern void AweWebViewCancelLogin(IntPtr p0, int p1);

		/// <summary>
		/// The request id is of the same kind that HandleJavascriptDialog delivers. The bool and
		/// the text handle come from the wasCancelled and promptText parameters of
		/// CloseJavascriptDialog.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_close_javascript_dialog")]
		private static extern void AweWebViewCloseJavascriptDialog(IntPtr p0, int p1, bool p2, IntPtr p3);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_copy_image_at")]
		public static extern void AweWebViewCopyImageAt(IntPtr p0, int p1, int p2);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_destroy")]
		public static extern void AweWebViewDestroy(IntPtr p0);

		/// <summary>
		/// A one-byte native result, as with the other I1 returns in this class.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_is_dirty")]
		public static extern bool AweWebViewIsDirty(IntPtr p0);

		[return: MarshalAs(UnmanagedType.I1)]
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_is_resizing")]
		public static extern bool AweWebViewIsResizing(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_is_loading_page")]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool AweWebViewIsLoadingPage(IntPtr p0);

		/// <summary>
		/// AweRect is returned by value, so its managed layout must match the native rectangle.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_get_dirty_bounds")]
		public static extern AweRect AweWebViewGetDirtyBounds(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_get_history_back_count")]
		public static extern int AweWebViewGetHistoryBackCount(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_get_history_forward_count")]
		public static extern int AweWebViewGetHistoryForwardCount(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_get_zoom")]
		public static extern int AweWebViewGetZoom(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_zoom")]
		public static extern void AweWebViewSetZoom(IntPtr p0, int p1);

		/// <summary>
		/// Returns a native string pointer, which GetUrl converts through
		/// NativeString.ReadAndRelease.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_get_url")]
		private static extern IntPtr AweWebViewGetUrl(IntPtr p0);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_is_transparent")]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool AweWebViewIsTransparent(IntPtr p0);

		/// <summary>
		/// Passing a delegate registers it for the view, and passing null clears the slot, which is
		/// what RemoveListener does. Marshalling a delegate creates a native function pointer tied
		/// to that delegate object.
		/// </summary>
		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_begin_navigation")]
		public static extern void AweWebViewSetCallbackBeginNavigation(IntPtr p0, BeginNavigationCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_begin_loading")]
		public static extern void AweWebViewSetCallbackBeginLoading(IntPtr p0, BeginLoadingCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_finish_loading")]
		public static extern void AweWebViewSetCallbackFinishLoading(IntPtr p0, LoadCompletedCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_js_callback")]
		public static extern void AweWebViewSetCallbackJsCallback(IntPtr p0, JsCallbackHandler p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_receive_title")]
		public static extern void AweWebViewSetCallbackReceiveTitle(IntPtr p0, TitleReceivedCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_change_tooltip")]
		public static extern void AweWebViewSetCallbackChangeTooltip(IntPtr p0, ToolTipChangedCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_change_cursor")]
		public static extern void AweWebViewSetCallbackChangeCursor(IntPtr p0, CursorChangedCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_change_keyboard_focus")]
		public static extern void AweWebViewSetCallbackChangeKeyboardFocus(IntPtr p0, KeyboardFocusChangedCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_change_target_url")]
		public static extern void AweWebViewSetCallbackChangeTargetUrl(IntPtr p0, TargetUrlChangedCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_open_external_link")]
		public static extern void AweWebViewSetCallbackOpenExternalLink(IntPtr p0, OpenExternalLinkCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_request_download")]
		public static extern void AweWebViewSetCallbackRequestDownload(IntPtr p0, DownloadCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_web_view_crashed")]
		public static extern void AweWebViewSetCallbackWebViewCrashed(IntPtr p0, CrashedCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_plugin_crashed")]
		public static extern void AweWebViewSetCallbackPluginCrashed(IntPtr p0, PluginCrashedCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_request_move")]
		public static extern void AweWebViewSetCallbackRequestMove(IntPtr p0, MoveCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_get_page_contents")]
		public static extern void AweWebViewSetCallbackGetPageContents(IntPtr p0, PageContentsCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_dom_ready")]
		public static extern void AweWebViewSetCallbackDomReady(IntPtr p0, DomReadyCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_request_file_chooser")]
		public static extern void AweWebViewSetCallbackRequestFileChooser(IntPtr p0, SelectLocalFilesCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_get_scroll_data")]
		public static extern void AweWebViewSetCallbackGetScrollData(IntPtr p0, ScrollDataCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_js_console_message")]
		public static extern void AweWebViewSetCallbackJsConsoleMessage(IntPtr p0, JsConsoleMessageCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_get_find_results")]
		public static extern void AweWebViewSetCallbackGetFindResults(IntPtr p0, FindResultsCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_update_ime")]
		public static extern void AweWebViewSetCallbackUpdateIme(IntPtr p0, ImeUpdatedCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_show_context_menu")]
		public static extern void AweWebViewSetCallbackShowContextMenu(IntPtr p0, ContextMenuCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_request_login")]
		public static extern void AweWebViewSetCallbackRequestLogin(IntPtr p0, LoginRequestCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_change_history")]
		public static extern void AweWebViewSetCallbackChangeHistory(IntPtr p0, HistoryChangedCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_finish_resize")]
		public static extern void AweWebViewSetCallbackFinishResize(IntPtr p0, ResizeCompleteCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_show_javascript_dialog")]
		public static extern void AweWebViewSetCallbackShowJavascriptDialog(IntPtr p0, JavascriptDialogCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_resource_request")]
		public static extern void AweWebViewSetCallbackResourceRequest(IntPtr p0, ResourceRequestCallback p1);

		[DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "awe_webview_set_callback_resource_response")]
		public static extern void AweWebViewSetCallbackResourceResponse(IntPtr p0, ResourceResponseCallback p1);

		/// <summary>
		/// As a static constructor it runs once, before the first use of the class. The core is
		/// therefore initialized and every delegate field is filled before AddListener can hand any
		/// of them to native code.
		/// </summary>
		static WebViewNative()
		{
			CoreInitializer.Initialize();
			listeners = new WebViewListenerMap();
			// Each delegate wraps one static Handle method below. The same delegate object is
			// shared by every registered view, and the handlers tell views apart only by their
			// caller argument.
			beginNavigationCallback = new BeginNavigationCallback(HandleBeginNavigation);
			beginLoadingCallback = new BeginLoadingCallback(HandleBeginLoading);
			loadCompletedCallback = new LoadCompletedCallback(HandleLoadCompleted);
			jsCallbackHandler = new JsCallbackHandler(HandleJsCallback);
			titleReceivedCallback = new TitleReceivedCallback(HandleTitleReceived);
			toolTipChangedCallback = new ToolTipChangedCallback(HandleToolTipChanged);
			cursorChangedCallback = new CursorChangedCallback(HandleCursorChanged);
			keyboardFocusChangedCallback = new KeyboardFocusChangedCallback(HandleKeyboardFocusChanged);
			targetUrlChangedCallback = new TargetUrlChangedCallback(HandleTargetUrlChanged);
			openExternalLinkCallback = new OpenExternalLinkCallback(HandleOpenExternalLink);
			downloadCallback = new DownloadCallback(HandleDownload);
			crashedCallback = new CrashedCallback(HandleCrashed);
			pluginCrashedCallback = new PluginCrashedCallback(HandlePluginCrashed);
			moveCallback = new MoveCallback(HandleMove);
			pageContentsCallback = new PageContentsCallback(HandlePageContents);
			domReadyCallback = new DomReadyCallback(HandleDomReady);
			selectLocalFilesCallback = new SelectLocalFilesCallback(HandleSelectLocalFiles);
			scrollDataCallback = new ScrollDataCallback(HandleScrollData);
			jsConsoleMessageCallback = new JsConsoleMessageCallback(HandleJsConsoleMessage);
			findResultsCallback = new FindResultsCallback(HandleFindResults);
			imeUpdatedCallback = new ImeUpdatedCallback(HandleImeUpdated);
			contextMenuCallback = new ContextMenuCallback(HandleContextMenu);
			loginRequestCallback = new LoginRequestCallback(HandleLoginRequest);
			historyChangedCallback = new HistoryChangedCallback(HandleHistoryChanged);
			resizeCompleteCallback = new ResizeCompleteCallback(HandleResizeComplete);
			javascriptDialogCallback = new JavascriptDialogCallback(HandleJavascriptDialog);
			resourceRequestCallback = new ResourceRequestCallback(HandleResourceRequest);
			resourceResponseCallback = new ResourceResponseCallback(HandleResourceResponse);
		}

		/// <summary>
		/// The static constructor has always run before this body, so once an instance exists,
		/// CoreInitializer.Initialize has been called at least twice in the process.
		/// </summary>
		public WebViewNative()
		{
			CoreInitializer.Initialize();
		}

		/// <summary>
		/// The gate used by every event handler. It is true only when the pointer is in the map,
		/// its listener does not report IsCrashed, and the listener's own Instance is not
		/// IntPtr.Zero. Contains is tested first, so the indexer is used only for registered
		/// pointers. For example, a listener still in the map whose Instance now reads IntPtr.Zero
		/// gets no more events.
		/// </summary>
		private static bool IsListenerAlive(IntPtr instance)
		{
			return listeners.Contains(instance) && !listeners[instance].IsCrashed && listeners[instance].Instance != IntPtr.Zero;
		}

		/// <summary>
		/// Registers one listener per native view and points all 28 native event slots at the
		/// shared static delegates. The listener must be non-null, because its Instance is read
		/// first. A zero pointer throws ObjectDisposedException and an already registered pointer
		/// throws ArgumentException. Otherwise the result is true when every step completes and
		/// false when any step throws.
		/// </summary>
		public static bool AddListener(IWebViewEventHandler listener)
		{
			IntPtr instance = listener.Instance;
			bool added;
			if (instance != IntPtr.Zero)
			{
				if (listeners.Contains(instance))
				{
					// Duplicates are detected by native pointer, not by listener object. A second,
					// different listener for the same view is rejected here.
					throw new ArgumentException("The specified listener is already registered.", "listener");
				}
				try
				{
					((Collection<IWebViewEventHandler>)listeners).Add(listener);
					AweWebViewSetCallbackBeginNavigation(instance, beginNavigationCallback);
					AweWebViewSetCallbackBeginLoading(instance, beginLoadingCallback);
					AweWebViewSetCallbackFinishLoading(instance, loadCompletedCallback);
					AweWebViewSetCallbackJsCallback(instance, jsCallbackHandler);
					AweWebViewSetCallbackReceiveTitle(instance, titleReceivedCallback);
					AweWebViewSetCallbackChangeTooltip(instance, toolTipChangedCallback);
					AweWebViewSetCallbackChangeCursor(instance, cursorChangedCallback);
					AweWebViewSetCallbackChangeKeyboardFocus(instance, keyboardFocusChangedCallback);
					AweWebViewSetCallbackChangeTargetUrl(instance, targetUrlChangedCallback);
					AweWebViewSetCallbackOpenExternalLink(instance, openExternalLinkCallback);
					AweWebViewSetCallbackRequestDownload(instance, downloadCallback);
					AweWebViewSetCallbackWebViewCrashed(instance, crashedCallback);
					AweWebViewSetCallbackPluginCrashed(instance, pluginCrashedCallback);
					AweWebViewSetCallbackRequestMove(instance, moveCallback);
					AweWebViewSetCallbackGetPageContents(instance, pageContentsCallback);
					AweWebViewSetCallbackDomReady(instance, domReadyCallback);
					AweWebViewSetCallbackRequestFileChooser(instance, selectLocalFilesCallback);
					AweWebViewSetCallbackGetScrollData(instance, scrollDataCallback);
					AweWebViewSetCallbackJsConsoleMessage(instance, jsConsoleMessageCallback);
					AweWebViewSetCallbackGetFindResults(instance, findResultsCallback);
					AweWebViewSetCallbackUpdateIme(instance, imeUpdatedCallback);
					AweWebViewSetCallbackShowContextMenu(instance, contextMenuCallback);
					AweWebViewSetCallbackRequestLogin(instance, loginRequestCallback);
					AweWebViewSetCallbackChangeHistory(instance, historyChangedCallback);
					AweWebViewSetCallbackFinishResize(instance, resizeCompleteCallback);
					AweWebViewSetCallbackShowJavascriptDialog(instance, javascriptDialogCallback);
					AweWebViewSetCallbackResourceRequest(instance, resourceRequestCallback);
					AweWebViewSetCallbackResourceResponse(instance, resourceResponseCallback);
					added = true;
				}
				catch
				{
					// Any exception from the map or a native setter is swallowed and reported only
					// through the false return. Callbacks set before the failing step stay set,
					// because nothing here clears them.
					added = false;
				}
			}
			else
			{
				throw new ObjectDisposedException("listener", "Cannot add a destroyed WebView");
			}
			return added;
		}

		/// <summary>
		/// Unregistered pointers return silently before the zero check, so a zeroed listener that
		/// was never added does not throw. Only a zero pointer that is still in the map reaches the
		/// ObjectDisposedException below. The listener must be non-null, because its Instance is
		/// read first.
		/// </summary>
		public static void RemoveListener(IWebViewEventHandler listener)
		{
			IntPtr instance = listener.Instance;
			if (!listeners.Contains(instance))
			{
				return;
			}
			if (instance != IntPtr.Zero)
			{
				try
				{
					// Failures while clearing the native slots are swallowed, so RemoveListener
					// does not throw for them. The finally block removes the map entry either way.
					try
					{
						// Passing null clears each native slot. The slots are cleared in the same
						// order in which AddListener set them.
						AweWebViewSetCallbackBeginNavigation(instance, null);
						AweWebViewSetCallbackBeginLoading(instance, null);
						AweWebViewSetCallbackFinishLoading(instance, null);
						AweWebViewSetCallbackJsCallback(instance, null);
						AweWebViewSetCallbackReceiveTitle(instance, null);
						AweWebViewSetCallbackChangeTooltip(instance, null);
						AweWebViewSetCallbackChangeCursor(instance, null);
						AweWebViewSetCallbackChangeKeyboardFocus(instance, null);
						AweWebViewSetCallbackChangeTargetUrl(instance, null);
						AweWebViewSetCallbackOpenExternalLink(instance, null);
						AweWebViewSetCallbackRequestDownload(instance, null);
						AweWebViewSetCallbackWebViewCrashed(instance, null);
						AweWebViewSetCallbackPluginCrashed(instance, null);
						AweWebViewSetCallbackRequestMove(instance, null);
						AweWebViewSetCallbackGetPageContents(instance, null);
						AweWebViewSetCallbackDomReady(instance, null);
						AweWebViewSetCallbackRequestFileChooser(instance, null);
						AweWebViewSetCallbackGetScrollData(instance, null);
						AweWebViewSetCallbackJsConsoleMessage(instance, null);
						AweWebViewSetCallbackGetFindResults(instance, null);
						AweWebViewSetCallbackUpdateIme(instance, null);
						AweWebViewSetCallbackShowContextMenu(instance, null);
						AweWebViewSetCallbackRequestLogin(instance, null);
						AweWebViewSetCallbackChangeHistory(instance, null);
						AweWebViewSetCallbackFinishResize(instance, null);
						AweWebViewSetCallbackShowJavascriptDialog(instance, null);
						AweWebViewSetCallbackResourceRequest(instance, null);
						AweWebViewSetCallbackResourceResponse(instance, null);
					}
					catch
					{
					}
				}
				finally
				{
					// Once the entry is gone, IsListenerAlive returns false for this pointer, so
					// any event still delivered for it is dropped. GC.Collect then forces a full
					// collection straight away.
					listeners.Remove(instance);
					GC.Collect();
				}
			}
			else
			{
				throw new ObjectDisposedException("listener", "Cannot remove a destroyed WebView");
			}
		}

		/// <summary>
		/// This checks by listener object, using the default equality of Collection.Contains. The
		/// duplicate check in AddListener, by contrast, works by native pointer, so the two can
		/// disagree for different listeners that share a view.
		/// </summary>
		public static bool ContainsListener(IWebViewEventHandler listener)
		{
			return ((Collection<IWebViewEventHandler>)listeners).Contains(listener);
		}

		/// <summary>
		/// Converts the four strings to NativeString handles and passes them in native order: url,
		/// frame, username, password. The same convert-then-call pattern is repeated by every
		/// string wrapper below.
		/// </summary>
		public static void LoadUrl(IntPtr instance, string url, string frameName, string username, string password)
		{
			NativeString nativeUrl = new NativeString(url);
			NativeString nativeFrameName = new NativeString(frameName);
			NativeString nativeUsername = new NativeString(username);
			NativeString nativePassword = new NativeString(password);
			AweWebViewLoadUrl(instance, nativeUrl.GetHandle(), nativeFrameName.GetHandle(), nativeUsername.GetHandle(), nativePassword.GetHandle());
		}

		/// <summary>
		/// The HTML text and the frame name are both converted to NativeString handles before the
		/// native load call.
		/// </summary>
		public static void LoadHtml(IntPtr instance, string html, string frameName)
		{
			NativeString nativeHtml = new NativeString(html);
			NativeString nativeFrameName = new NativeString(frameName);
			AweWebViewLoadHtml(instance, nativeHtml.GetHandle(), nativeFrameName.GetHandle());
		}

		/// <summary>
		/// Works like LoadHtml, but the first string is a file path instead of markup.
		/// </summary>
		public static void LoadFile(IntPtr instance, string file, string frameName)
		{
			NativeString nativeFile = new NativeString(file);
			NativeString nativeFrameName = new NativeString(frameName);
			AweWebViewLoadFile(instance, nativeFile.GetHandle(), nativeFrameName.GetHandle());
		}

		/// <summary>
		/// Fire-and-forget: no value comes back. Use ExecuteJavascriptWithResult when the script's
		/// value is needed.
		/// </summary>
		public static void ExecuteJavascript(IntPtr instance, string javascript, string frameName)
		{
			NativeString nativeJavascript = new NativeString(javascript);
			NativeString nativeFrameName = new NativeString(frameName);
			AweWebViewExecuteJavascript(instance, nativeJavascript.GetHandle(), nativeFrameName.GetHandle());
		}

		/// <summary>
		/// Runs a script and waits up to timeoutMs for its value. The returned native pointer is
		/// wrapped in a JSValue, and its ownsInstance flag is set before it is returned.
		/// </summary>
		public static JSValue ExecuteJavascriptWithResult(IntPtr instance, string javascript, string frameName, int timeoutMs)
		{
			NativeString nativeJavascript = new NativeString(javascript);
			NativeString nativeFrameName = new NativeString(frameName);
			// timeoutMs is passed through unchanged. The result is wrapped even when it is
			// IntPtr.Zero, because no check is made before the JSValue is built.
			IntPtr result = AweWebViewExecuteJavascriptWithResult(instance, nativeJavascript.GetHandle(), nativeFrameName.GetHandle(), timeoutMs);
			JSValue value = new JSValue(result);
			value.ownsInstance = true;
			return value;
		}

		/// <summary>
		/// The arguments are marshalled first and freed through DestroyArray after the call, so the native
		/// side sees them only for the length of this call.
		/// </summary>
		public static void CallJavascriptFunction(IntPtr instance, string objectName, string function, string frameName, params JSValue[] arguments)
		{
			// The arguments are converted before the strings. The native call receives them in
			// third position, between the function name and the frame name.
			IntPtr nativeArguments = JsValueMarshaller.ToNativeArray(arguments);
			NativeString nativeObjectName = new NativeString(objectName);
			NativeString nativeFunction = new NativeString(function);
			NativeString nativeFrameName = new NativeString(frameName);
			AweWebViewCallJavascriptFunction(instance, nativeObjectName.GetHandle(), nativeFunction.GetHandle(), nativeArguments, nativeFrameName.GetHandle());
			JsValueMarshaller.DestroyArray(nativeArguments);
		}

		/// <summary>
		/// The object is named only by its string. Later calls such as SetObjectProperty and
		/// DestroyObject refer to it by the same name.
		/// </summary>
		public static void CreateObject(IntPtr instance, string objectName)
		{
			NativeString nativeObjectName = new NativeString(objectName);
			AweWebViewCreateObject(instance, nativeObjectName.GetHandle());
		}

		public static void DestroyObject(IntPtr instance, string objectName)
		{
			NativeString nativeObjectName = new NativeString(objectName);
			AweWebViewDestroyObject(instance, nativeObjectName.GetHandle());
		}

		/// <summary>
		/// Passes the handle of the existing JSValue instead of building a new native value, unlike
		/// the string arguments, which are converted here.
		/// </summary>
		public static void SetObjectProperty(IntPtr instance, string objectName, string propertyName, JSValue value)
		{
			NativeString nativeObjectName = new NativeString(objectName);
			NativeString nativePropertyName = new NativeString(propertyName);
			AweWebViewSetObjectProperty(instance, nativeObjectName.GetHandle(), nativePropertyName.GetHandle(), value.GetHandle());
		}

		public static void SetObjectCallback(IntPtr instance, string objectName, string callbackName, JSCallback callback)
		{
			NativeString nativeObjectName = new NativeString(objectName);
			NativeString nativeCallbackName = new NativeString(callbackName);
			AweWebViewSetObjectCallback(instance, nativeObjectName.GetHandle(), nativeCallbackName.GetHandle());
		}

		/// <summary>
		/// Maps an IntPtr.Zero render result to null. Callers such as the screenshot methods must
		/// check for null before using the buffer.
		/// </summary>
		public static RenderBuffer GetRenderBuffer(IntPtr instance)
		{
			IntPtr buffer = AweWebViewRender(instance);
			if (buffer != IntPtr.Zero)
			{
				return new RenderBuffer(buffer);
			}
			return null;
		}

		/// <summary>
		/// Identical to ShowFileChooser: both pass the converted path to AweWebViewChooseFile.
		/// </summary>
		public static void ChooseFile(IntPtr instance, string filePath)
		{
			NativeString nativeFilePath = new NativeString(filePath);
			AweWebViewChooseFile(instance, nativeFilePath.GetHandle());
		}

		/// <summary>
		/// The native int is returned as it is, with no conversion or range check.
		/// </summary>
		public static int GetZoomForHost(IntPtr instance, string host)
		{
			NativeString nativeHost = new NativeString(host);
			return AweWebViewGetZoomForHost(instance, nativeHost.GetHandle());
		}

		public static void AddUrlFilter(IntPtr instance, string filter)
		{
			NativeString nativeFilter = new NativeString(filter);
			AweWebViewAddUrlFilter(instance, nativeFilter.GetHandle());
		}

		/// <summary>
		/// Sends a named set of header fields as two parallel native string arrays. Each entry is
		/// created before the call and destroyed after it.
		/// </summary>
		public static void SetHeaderDefinition(IntPtr instance, string name, NameValueCollection fields)
		{
			NativeString nativeName = new NativeString(name);
			// Count is the number of distinct keys, and Get(index) joins all values of one key
			// with commas. A key added twice with "a" and "b" therefore becomes a single pair
			// whose value is "a,b", and count is 1.
			int count = fields.Count;
			IntPtr[] keys = new IntPtr[count];
			IntPtr[] values = new IntPtr[count];
			for (int index = 0; index < count; index++)
			{
				// Each key and value gets its own native copy through Create. Every copy is released
				// by the loop after the call.
				keys[index] = NativeString.Create(fields.GetKey(index));
				values[index] = NativeString.Create(fields.Get(index));
			}
			// The count is cast to uint and both arrays are passed with that length. An empty
			// collection passes zero and two empty arrays.
			AweWebViewSetHeaderDefinition(instance, nativeName.GetHandle(), (uint)count, keys, values);
			for (int index = 0; index < count; index++)
			{
				NativeString.Destroy(keys[index]);
				NativeString.Destroy(values[index]);
			}
		}

		/// <summary>
		/// Both the rule text and the name are converted. RemoveHeaderRewriteRulesByDefinitionName
		/// later removes rules by that same name.
		/// </summary>
		public static void AddHeaderRewriteRule(IntPtr instance, string rule, string name)
		{
			NativeString nativeRule = new NativeString(rule);
			NativeString nativeName = new NativeString(name);
			AweWebViewAddHeaderRewriteRule(instance, nativeRule.GetHandle(), nativeName.GetHandle());
		}

		public static void RemoveHeaderRewriteRule(IntPtr instance, string rule)
		{
			NativeString nativeRule = new NativeString(rule);
			AweWebViewRemoveHeaderRewriteRule(instance, nativeRule.GetHandle());
		}

		public static void RemoveHeaderRewriteRulesByDefinitionName(IntPtr instance, string name)
		{
			NativeString nativeName = new NativeString(name);
			AweWebViewRemoveHeaderRewriteRulesByDefinitionName(instance, nativeName.GetHandle());
		}

		/// <summary>
		/// Identical to ChooseFile: both pass the converted path to the same native entry point.
		/// </summary>
		public static void ShowFileChooser(IntPtr instance, string filePath)
		{
			NativeString nativeFilePath = new NativeString(filePath);
			AweWebViewChooseFile(instance, nativeFilePath.GetHandle());
		}

		/// <summary>
		/// Asks native code for scroll data. The numbers arrive later through HandleScrollData, not
		/// as a return value.
		/// </summary>
		public static void RequestScrollData(IntPtr instance, string frameName)
		{
			NativeString nativeFrameName = new NativeString(frameName);
			AweWebViewRequestScrollData(instance, nativeFrameName.GetHandle());
		}

		/// <summary>
		/// Results are not returned here. They arrive through HandleFindResults, which carries a
		/// request id alongside the match count and selection.
		/// </summary>
		public static void Find(IntPtr instance, int requestId, string searchString, bool forward, bool caseSensitive, bool findNext)
		{
			NativeString nativeSearchString = new NativeString(searchString);
			AweWebViewFind(instance, requestId, nativeSearchString.GetHandle(), forward, caseSensitive, findNext);
		}

		public static void TranslatePage(IntPtr instance, string sourceLanguage, string targetLanguage)
		{
			NativeString nativeSourceLanguage = new NativeString(sourceLanguage);
			NativeString nativeTargetLanguage = new NativeString(targetLanguage);
			AweWebViewTranslatePage(instance, nativeSourceLanguage.GetHandle(), nativeTargetLanguage.GetHandle());
		}

		/// <summary>
		/// The three ints are passed in the order cursorPosition, targetStart, targetEnd, after the
		/// converted composition text.
		/// </summary>
		public static void SetImeComposition(IntPtr instance, string inputString, int cursorPosition, int targetStart, int targetEnd)
		{
			NativeString nativeInputString = new NativeString(inputString);
			AweWebViewSetImeComposition(instance, nativeInputString.GetHandle(), cursorPosition, targetStart, targetEnd);
		}

		public static void ConfirmImeComposition(IntPtr instance, string inputString)
		{
			NativeString nativeInputString = new NativeString(inputString);
			AweWebViewConfirmImeComposition(instance, nativeInputString.GetHandle());
		}

		/// <summary>
		/// The request id comes before the credentials, matching the order of the native import.
		/// </summary>
		public static void Login(IntPtr instance, int requestId, string username, string password)
		{
			NativeString nativeUsername = new NativeString(username);
			NativeString nativePassword = new NativeString(password);
			AweWebViewLogin(instance, requestId, nativeUsername.GetHandle(), nativePassword.GetHandle());
		}

		/// <summary>
		/// promptText is converted even when the dialog is cancelled, since the conversion happens
		/// before wasCancelled is used.
		/// </summary>
		public static void CloseJavascriptDialog(IntPtr instance, int requestId, bool wasCancelled, string promptText)
		{
			NativeString nativePromptText = new NativeString(promptText);
			AweWebViewCloseJavascriptDialog(instance, requestId, wasCancelled, nativePromptText.GetHandle());
		}

		/// <summary>
		/// The &amp;&amp; short-circuit returns false without saving when no buffer is available.
		/// Otherwise the result is whatever SaveToPNG reports.
		/// </summary>
		public static bool SaveScreenshotPng(IntPtr instance, string filePath, bool preserveTransparency)
		{
			RenderBuffer buffer = GetRenderBuffer(instance);
			return buffer != null && buffer.SaveToPNG(filePath, preserveTransparency);
		}

		public static bool SaveScreenshotJpeg(IntPtr instance, string filePath, int quality)
		{
			// The range is checked before any rendering. For example, 0 and 100 pass, while -1 and
			// 101 throw ArgumentOutOfRangeException.
			if (quality < 0 || quality > 100)
			{
				throw new ArgumentOutOfRangeException("quality", "Valid range is 0 to 100.");
			}
			RenderBuffer buffer = GetRenderBuffer(instance);
			return buffer != null && buffer.SaveToJPEG(filePath, quality);
		}

		/// <summary>
		/// The native URL pointer is converted with ReadAndRelease, passing true.
		/// </summary>
		public static string GetUrl(IntPtr instance)
		{
			return NativeString.ReadAndRelease(AweWebViewGetUrl(instance), true);
		}

		/// <summary>
		/// Every handler follows the same steps: gate on IsListenerAlive, read native strings with
		/// NativeString.Read before returning, build the event-args object, and call the listener's
		/// matching method. Events for unregistered, crashed or zeroed views return early without
		/// touching the map's indexer.
		/// </summary>
		private static void HandleBeginNavigation(IntPtr caller, IntPtr url, IntPtr frameName)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			BeginNavigationEventArgs args = new BeginNavigationEventArgs(NativeString.Read(url), NativeString.Read(frameName));
			listeners[caller].OnBeginNavigation(args);
		}

		/// <summary>
		/// The status code is passed through unchanged between the frame name and the MIME type.
		/// </summary>
		private static void HandleBeginLoading(IntPtr caller, IntPtr url, IntPtr frameName, int statusCode, IntPtr mimeType)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			BeginLoadingEventArgs args = new BeginLoadingEventArgs(NativeString.Read(url), NativeString.Read(frameName), statusCode, NativeString.Read(mimeType));
			listeners[caller].OnBeginLoading(args);
		}

		/// <summary>
		/// There is no payload to read, so EventArgs.Empty is passed instead of a new object.
		/// </summary>
		private static void HandleLoadCompleted(IntPtr caller)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			listeners[caller].OnLoadCompleted(EventArgs.Empty);
		}

		/// <summary>
		/// JsValueMarshaller.ToValueArray converts the native argument array into managed JSValue
		/// objects before the names are read and the args object is built.
		/// </summary>
		private static void HandleJsCallback(IntPtr caller, IntPtr objectName, IntPtr callbackName, IntPtr arguments)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			JSValue[] values = JsValueMarshaller.ToValueArray(arguments);
			JSCallbackEventArgs args = new JSCallbackEventArgs(NativeString.Read(objectName), NativeString.Read(callbackName), values);
			listeners[caller].OnJSCallback(args);
		}

		private static void HandleTitleReceived(IntPtr caller, IntPtr title, IntPtr frameName)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			ReceiveTitleEventArgs args = new ReceiveTitleEventArgs(NativeString.Read(title), NativeString.Read(frameName));
			listeners[caller].OnTitleReceived(args);
		}

		/// <summary>
		/// One string is read and wrapped. The pointer may refer to any text native code supplies,
		/// including an empty string.
		/// </summary>
		private static void HandleToolTipChanged(IntPtr caller, IntPtr tooltip)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			ChangeToolTipEventArgs args = new ChangeToolTipEventArgs(NativeString.Read(tooltip));
			listeners[caller].OnToolTipChanged(args);
		}

		/// <summary>
		/// The int is cast straight to CursorType. C# enum casts do not validate, so a number with
		/// no named member still reaches the listener as an unnamed enum value.
		/// </summary>
		private static void HandleCursorChanged(IntPtr caller, int cursor)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			ChangeCursorEventArgs args = new ChangeCursorEventArgs((CursorType)cursor);
			listeners[caller].OnCursorChanged(args);
		}

		/// <summary>
		/// The bool arrives through default delegate marshalling and is passed on unchanged.
		/// </summary>
		private static void HandleKeyboardFocusChanged(IntPtr caller, bool isFocused)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			ChangeKeyboardFocusEventArgs args = new ChangeKeyboardFocusEventArgs(isFocused);
			listeners[caller].OnKeyboardFocusChanged(args);
		}

		/// <summary>
		/// Uses UrlEventArgs, the same type HandleDownload uses, so listeners receive a single URL
		/// string in both cases.
		/// </summary>
		private static void HandleTargetUrlChanged(IntPtr caller, IntPtr url)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			UrlEventArgs args = new UrlEventArgs(NativeString.Read(url));
			listeners[caller].OnTargetUrlChanged(args);
		}

		private static void HandleOpenExternalLink(IntPtr caller, IntPtr url, IntPtr source)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			OpenExternalLinkEventArgs args = new OpenExternalLinkEventArgs(NativeString.Read(url), NativeString.Read(source));
			listeners[caller].OnOpenExternalLink(args);
		}

		/// <summary>
		/// The download pointer is read as a string and delivered through UrlEventArgs.
		/// </summary>
		private static void HandleDownload(IntPtr caller, IntPtr download)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			UrlEventArgs args = new UrlEventArgs(NativeString.Read(download));
			listeners[caller].OnDownload(args);
		}

		/// <summary>
		/// This is delivered only while the listener does not already report IsCrashed. Once that
		/// flag reads true, IsListenerAlive blocks every later event for the view, this one
		/// included.
		/// </summary>
		private static void HandleCrashed(IntPtr caller)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			listeners[caller].OnCrashed(EventArgs.Empty);
		}

		/// <summary>
		/// Only the plugin name is read. The view itself keeps receiving events unless its listener
		/// reports IsCrashed.
		/// </summary>
		private static void HandlePluginCrashed(IntPtr caller, IntPtr pluginName)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			PluginCrashedEventArgs args = new PluginCrashedEventArgs(NativeString.Read(pluginName));
			listeners[caller].OnPluginCrashed(args);
		}

		/// <summary>
		/// The two ints are passed to MoveEventArgs in x, y order, exactly as received.
		/// </summary>
		private static void HandleMove(IntPtr caller, int x, int y)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			MoveEventArgs args = new MoveEventArgs(x, y);
			listeners[caller].OnMove(args);
		}

		/// <summary>
		/// Both the URL and the full page contents are converted to managed strings inside the
		/// callback.
		/// </summary>
		private static void HandlePageContents(IntPtr caller, IntPtr url, IntPtr contents)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			GetPageContentsEventArgs args = new GetPageContentsEventArgs(NativeString.Read(url), NativeString.Read(contents));
			listeners[caller].OnPageContentsReceived(args);
		}

		/// <summary>
		/// Like HandleLoadCompleted, this carries no payload and passes EventArgs.Empty.
		/// </summary>
		private static void HandleDomReady(IntPtr caller)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			listeners[caller].OnDomReady(EventArgs.Empty);
		}

		/// <summary>
		/// The flag comes first in the args, followed by the converted title and default path.
		/// </summary>
		private static void HandleSelectLocalFiles(IntPtr caller, bool selectMultipleFiles, IntPtr title, IntPtr defaultPath)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			SelectLocalFilesEventArgs args = new SelectLocalFilesEventArgs(selectMultipleFiles, NativeString.Read(title), NativeString.Read(defaultPath));
			listeners[caller].OnSelectLocalFiles(args);
		}

		/// <summary>
		/// The five ints are packed into one ScrollData in the order received: content width and
		/// height, preferred width, then scroll x and y.
		/// </summary>
		private static void HandleScrollData(IntPtr caller, int contentWidth, int contentHeight, int preferredWidth, int scrollX, int scrollY)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			ScrollDataEventArgs args = new ScrollDataEventArgs(new ScrollData(contentWidth, contentHeight, preferredWidth, scrollX, scrollY));
			listeners[caller].OnScrollDataReceived(args);
		}

		/// <summary>
		/// The line number sits between the two strings, both here and in the args constructor.
		/// </summary>
		private static void HandleJsConsoleMessage(IntPtr caller, IntPtr message, int lineNumber, IntPtr source)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			JSConsoleMessageEventArgs args = new JSConsoleMessageEventArgs(NativeString.Read(message), lineNumber, NativeString.Read(source));
			listeners[caller].OnJSConsoleMessageAdded(args);
		}

		/// <summary>
		/// All values are plain numbers, a flag and a rectangle struct, so nothing is converted.
		/// The request id lets a listener relate updates to a Find call.
		/// </summary>
		private static void HandleFindResults(IntPtr caller, int requestId, int numMatches, AweRect selection, int curMatch, bool finalUpdate)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			GetFindResultsEventArgs args = new GetFindResultsEventArgs(requestId, numMatches, selection, curMatch, finalUpdate);
			listeners[caller].OnFindResultsReceived(args);
		}

		/// <summary>
		/// The state int is cast to IMEState without validation, as in HandleCursorChanged. The
		/// caret rectangle is passed by value.
		/// </summary>
		private static void HandleImeUpdated(IntPtr caller, int state, AweRect caretRect)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			UpdateImeEventArgs args = new UpdateImeEventArgs((IMEState)state, caretRect);
			listeners[caller].OnImeUpdated(args);
		}

		/// <summary>
		/// The media type, media state and edit flags arrive already typed as enums. Only the five
		/// URL and text pointers are converted to strings.
		/// </summary>
		private static void HandleContextMenu(IntPtr caller, int mouseX, int mouseY, MediaType type, MediaState mediaState, IntPtr linkUrl, IntPtr srcUrl, IntPtr pageUrl, IntPtr frameUrl, IntPtr selectionText, bool isEditable, EditFlags editFlags)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			ContextMenuEventArgs args = new ContextMenuEventArgs(mouseX, mouseY, type, mediaState, NativeString.Read(linkUrl), NativeString.Read(srcUrl), NativeString.Read(pageUrl), NativeString.Read(frameUrl), NativeString.Read(selectionText), isEditable, editFlags);
			listeners[caller].OnContextMenu(args);
		}

		/// <summary>
		/// The request id is passed to the listener so that a later Login or AweWebViewCancelLogin
		/// call can refer to the same request.
		/// </summary>
		private static void HandleLoginRequest(IntPtr caller, int requestId, IntPtr requestUrl, bool isProxy, IntPtr hostAndPort, IntPtr scheme, IntPtr realm)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			LoginRequestEventArgs args = new LoginRequestEventArgs(requestId, NativeString.Read(requestUrl), isProxy, NativeString.Read(hostAndPort), NativeString.Read(scheme), NativeString.Read(realm));
			listeners[caller].OnLoginRequest(args);
		}

		/// <summary>
		/// The two counts are passed through as they are. They match what the history count imports
		/// report.
		/// </summary>
		private static void HandleHistoryChanged(IntPtr caller, int backCount, int forwardCount)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			ChangeHistoryEventArgs args = new ChangeHistoryEventArgs(backCount, forwardCount);
			listeners[caller].OnHistoryChanged(args);
		}

		/// <summary>
		/// Width and height are passed through unchanged into ResizeEventArgs.
		/// </summary>
		private static void HandleResizeComplete(IntPtr caller, int width, int height)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			ResizeEventArgs args = new ResizeEventArgs(width, height);
			listeners[caller].OnResizeComplete(args);
		}

		/// <summary>
		/// The args are built, and their strings read, before the filter below. The request id is
		/// what CloseJavascriptDialog takes.
		/// </summary>
		private static void HandleJavascriptDialog(IntPtr caller, int requestId, JSDialogFlags dialogFlags, IntPtr message, IntPtr defaultPrompt, IntPtr frameUrl)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			JavascriptDialogEventArgs args = new JavascriptDialogEventArgs(requestId, dialogFlags, NativeString.Read(message), NativeString.Read(defaultPrompt), NativeString.Read(frameUrl));
			Uri frameUri;
			// Dialogs are dropped here, never reaching the listener, when the frame URL parses as
			// an absolute URI whose host contains a fixed substring and the message begins with a
			// fixed prefix. A relative or unparsable frame URL, or an empty or null message,
			// always goes through.
			if (Uri.TryCreate(args.FrameURL, UriKind.Absolute, out frameUri) && frameUri.Host.Contains("google") && !string.IsNullOrEmpty(args.Message) && args.Message.StartsWith("Grrr!"))
			{
				return;
			}
			listeners[caller].OnJavascriptDialog(args);
		}

		/// <summary>
		/// Unlike the other handlers, this one returns a value to native code: IntPtr.Zero when the
		/// view is not alive or when the listener returns null. The request pointer is wrapped in a
		/// ResourceRequest without being read here.
		/// </summary>
		private static IntPtr HandleResourceRequest(IntPtr caller, IntPtr request)
		{
			if (!IsListenerAlive(caller))
			{
				return IntPtr.Zero;
			}
			ResourceRequest resourceRequest = new ResourceRequest(request);
			ResourceRequestEventArgs args = new ResourceRequestEventArgs(resourceRequest);
			ResourceResponse response = listeners[caller].OnResourceRequest(args);
			if (response == null)
			{
				return IntPtr.Zero;
			}
			// A non-null response from the handler is handed back to native code as the pointer
			// produced by GetInstance().
			return response.GetInstance();
		}

		/// <summary>
		/// The three timing and size values are 64-bit longs, matching the delegate signature. The
		/// URL and MIME type are the only strings converted.
		/// </summary>
		private static void HandleResourceResponse(IntPtr caller, IntPtr url, int statusCode, bool wasCached, long requestTimeMs, long responseTimeMs, long expectedContentSize, IntPtr mimeType)
		{
			if (!IsListenerAlive(caller))
			{
				return;
			}
			ResourceResponseEventArgs args = new ResourceResponseEventArgs(NativeString.Read(url), statusCode, wasCached, requestTimeMs, responseTimeMs, expectedContentSize, NativeString.Read(mimeType));
			listeners[caller].OnResourceResponse(args);
		}

		/// <summary>
		/// The delegate types mirror the native callback signatures and use Cdecl, matching the
		/// imports. Their parameter order must match the native side exactly, since only position
		/// identifies each argument.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void BeginNavigationCallback(IntPtr caller, IntPtr url, IntPtr frame_name);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void BeginLoadingCallback(IntPtr caller, IntPtr url, IntPtr frame_name, int status_code, IntPtr mime_type);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void LoadCompletedCallback(IntPtr caller);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void JsCallbackHandler(IntPtr caller, IntPtr object_name, IntPtr callback_name, IntPtr arguments);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void TitleReceivedCallback(IntPtr caller, IntPtr title, IntPtr frame_name);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void ToolTipChangedCallback(IntPtr caller, IntPtr tooltip);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void CursorChangedCallback(IntPtr caller, int cursor);

		/// <summary>
		/// The bool parameter has no MarshalAs, so it uses the default four-byte marshalling.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void KeyboardFocusChangedCallback(IntPtr caller, bool is_focused);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void TargetUrlChangedCallback(IntPtr caller, IntPtr url);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void OpenExternalLinkCallback(IntPtr caller, IntPtr url, IntPtr source);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void DownloadCallback(IntPtr caller, IntPtr download);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void CrashedCallback(IntPtr caller);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void PluginCrashedCallback(IntPtr caller, IntPtr plugin_name);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void MoveCallback(IntPtr caller, int x, int y);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void PageContentsCallback(IntPtr caller, IntPtr url, IntPtr contents);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void DomReadyCallback(IntPtr caller);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void SelectLocalFilesCallback(IntPtr caller, bool select_multiple_files, IntPtr title, IntPtr default_path);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void ScrollDataCallback(IntPtr caller, int contentWidth, int contentHeight, int preferredWidth, int scrollX, int scrollY);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void JsConsoleMessageCallback(IntPtr caller, IntPtr message, int lineNumber, IntPtr source);

		/// <summary>
		/// AweRect is passed by value inside the argument list, so its layout must match the native
		/// struct.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void FindResultsCallback(IntPtr caller, int request_id, int num_matches, AweRect selection, int cur_match, bool finalUpdate);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void ImeUpdatedCallback(IntPtr caller, int state, AweRect caret_rect);

		/// <summary>
		/// The three enum parameters are marshalled as their underlying integers. Their managed
		/// values must match the native numbering.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void ContextMenuCallback(IntPtr caller, int mouse_x, int mouse_y, MediaType type, MediaState media_state, IntPtr link_url, IntPtr src_url, IntPtr page_url, IntPtr frame_url, IntPtr selection_text, bool is_editable, EditFlags edit_flags);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void LoginRequestCallback(IntPtr caller, int request_id, IntPtr request_url, bool is_proxy, IntPtr host_and_port, IntPtr scheme, IntPtr realm);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void HistoryChangedCallback(IntPtr caller, int back_count, int forward_count);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void ResizeCompleteCallback(IntPtr caller, int width, int height);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void JavascriptDialogCallback(IntPtr caller, int request_id, JSDialogFlags dialog_flags, IntPtr message, IntPtr default_prompt, IntPtr frame_url);

		/// <summary>
		/// The only callback type with a return value. The returned pointer comes from
		/// HandleResourceRequest.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate IntPtr ResourceRequestCallback(IntPtr caller, IntPtr request);

		/// <summary>
		/// The long parameters are 64-bit on every platform, so the native side must pass 64-bit
		/// integers for the times and the content size.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void ResourceResponseCallback(IntPtr caller, IntPtr url, int statusCode, bool wasCached, long requestTimeMs, long responseTimeMs, long expectedContentSize, IntPtr mimeType);
	}
}
