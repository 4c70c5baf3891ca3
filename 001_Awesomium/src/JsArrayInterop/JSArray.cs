/*
 * Converts between managed JSValue arrays and native Awesomium JS array handles through four C
 * entry points loaded from the framework bundle beside the executable, and declares the public
 * types the browser view uses. ToValueArray and GetElement read a native array by size and index,
 * ToNativeArray gathers one handle per value and asks the library to build a new array, and
 * DestroyArray frees a native array. A separate helper resolves a type by metadata token and fills
 * its public fields with delegates to methods in the same module. The rest declares cursor, input,
 * media, logging and filter enums, event delegate signatures, and the IWebView and
 * IWebViewJavaScript contracts.
 */
using System;
using System.Runtime.InteropServices;
using Awesomium.Mono;

namespace JsArrayInterop { internal class JsValueMarshaller {
#region P/Invokes

    [DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", EntryPoint = "awe_jsarray_create", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr awe_jsarray_create(IntPtr[] jspairs, uint size);

    [DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", EntryPoint = "awe_jsarray_destroy", CallingConvention = CallingConvention.Cdecl)]
    private static extern void awe_jsarray_destroy(IntPtr jspairs);

    /// <summary>
    /// The size comes back as uint, which ToValueArray uses directly as the managed array length.
    /// </summary>
    [DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", EntryPoint = "awe_jsarray_get_size", CallingConvention = CallingConvention.Cdecl)]
    private static extern uint awe_jsarray_get_size(IntPtr jspairs);

    /// <summary>
    /// The index is passed through unchanged by GetElement and ToValueArray, so callers keep it
    /// below the value GetSize returns.
    /// </summary>
    [DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", EntryPoint = "awe_jsarray_get_element", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr awe_jsarray_get_element(IntPtr jspairs, uint index);

#endregion P/Invokes
    /// <summary>
    /// Reads the size once, then makes one native call per index and wraps each element; a native
    /// array of 3 yields values[0..2] from elements 0, 1 and 2, and a size of 0 yields an empty
    /// array, not null. It never destroys jsArray, so freeing it stays with the caller.
    /// </summary>
    internal static JSValue[] ToValueArray (IntPtr jsArray) {
        var size = awe_jsarray_get_size (jsArray);
        var values = new JSValue[size];

        for (uint i = 0; i < size; ++i)
            values[i] = new JSValue(awe_jsarray_get_element (jsArray, i));

        return values;
    }

    /// <summary>
    /// Wraps a single element without building the whole array, for callers that need one index.
    /// </summary>
    internal static JSValue GetElement (IntPtr jsArray, uint index) {
        return new JSValue(awe_jsarray_get_element (jsArray, index));
    }

    internal static uint GetSize (IntPtr jsArray) {
        return awe_jsarray_get_size (jsArray);
    }

    /// <summary>
    /// A null values array throws NullReferenceException at values.Length before any native call,
    /// and a null element throws when GetHandle() is called on it. An empty array sends a zero-length
    /// handle array with size 0. The returned pointer is the library's new array; DestroyArray is
    /// the shown way to release it.
    /// </summary>
    internal static IntPtr ToNativeArray (JSValue[] values) {
        var handles = new IntPtr[values.Length];
        var index = 0;
                foreach (var value in values) {
                    // Position i in handles takes whatever GetHandle() returns for values[i], so the
                    // native array keeps the managed order.
                    handles[index] = value.GetHandle();
                    ++index;
                }

        // Length is never negative, so the uint cast keeps the exact count.
        return awe_jsarray_create (handles, (uint)values.Length);
    }

    /// <summary>
    /// The zero check makes calling this on a handle that was never created a no-op instead of a
    /// native call.
    /// </summary>
    internal static void DestroyArray (IntPtr jsArray) {
        if (jsArray != IntPtr.Zero)
            awe_jsarray_destroy (jsArray);
    }

    public JsValueMarshaller() { Startup.CoreInitializer.Initialize(); }
}
}
namespace DelegateBinding {
using System;using System.Reflection;
internal class DelegateBinder {
    /// <summary>
    /// Set by the static constructor, which the runtime runs before the first static member is
    /// used, so BindFieldDelegates always sees it assigned.
    /// </summary>
    internal static Module ManifestModule;

    /// <summary>
    /// Adds typemdt to 0x02000000 to form a type token (typemdt 5 gives 0x02000005) and resolves it
    /// in this module. Every public field of that type then gets a delegate to the method whose
    /// token is the field's own token plus 0x06000000. SetValue with a null target throws for
    /// instance fields, the MethodInfo cast throws InvalidCastException if the token resolves to a
    /// constructor, and CreateDelegate throws ArgumentException unless the resolved type is a
    /// delegate type whose signature matches the method.
    /// </summary>
    internal static void BindFieldDelegates (int typemdt) {
        Type delegateType = ManifestModule.ResolveType (0x02000000 + typemdt);

        foreach (FieldInfo field in delegateType.GetFields()) {
            // Pure token arithmetic: a field token of 0x04000003 becomes 0x0A000003 before
            // resolution.
            MethodInfo method = (MethodInfo)ManifestModule.ResolveMethod (field.MetadataToken + 0x06000000);
            // The resolved type itself is used as the delegate type, and null is passed as the
            // target because the fields are static.
            field.SetValue (null, Delegate.CreateDelegate (delegateType, method));
        }
    }
    /// <summary>
    /// The static constructor captures the manifest module of the assembly that holds
    /// DelegateBinder, the same module every later token is resolved against.
    /// </summary>
    internal delegate void BindAction(object o);public DelegateBinder() { Startup.CoreInitializer.Initialize(); }static DelegateBinder() { Startup.CoreInitializer.Initialize(); ManifestModule = typeof (DelegateBinder).Assembly.ManifestModule; }}
}
namespace Startup {
internal class CoreInitializer {
    internal static void Initialize() { return; }public CoreInitializer() { }}}
namespace Awesomium.Mono {
    /// <summary>
    /// Defines the supported cursor types.
    /// </summary>
    public enum CursorType {
        /// <summary>
        /// Values are implicit and positional, from Pointer = 0 up to Custom = 41, so inserting or
        /// reordering a member shifts the number of every later one.
        /// </summary>
        Pointer,
        Cross,
        Hand,
        IBeam,
        Wait,
        Help,
        EastResize,
        NorthResize,
        NortheastResize,
        NorthwestResize,
        SouthResize,
        SoutheastResize,
        SouthwestResize,
        WestResize,
        NorthSouthResize,
        EastWestResize,
        NortheastSouthwestResize,
        NorthwestSoutheastResize,
        ColumnResize,
        RowResize,
        MiddlePanning,
        EastPanning,
        NorthPanning,
        NortheastPanning,
        NorthwestPanning,
        SouthPanning,
        SoutheastPanning,
        SouthwestPanning,
        WestPanning,
        Move,
        VerticalText,
        Cell,
        ContextMenu,
        Alias,
        Progress,
        NoDrop,
        Copy,
        None,
        NotAllowed,
        ZoomIn,
        ZoomOut,
        Custom
    }

    /// <summary>
    /// A custom event handler delegate that signifies that a view changed its mouse cursor.
    /// </summary>
    public delegate void CursorChangedEventHandler(object sender, ChangeCursorEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies that a view received focus or had its focus removed via keyboard.
    /// </summary>
    public delegate void KeyboardFocusChangedEventHandler(object sender, ChangeKeyboardFocusEventArgs e);

    /// <summary>
    /// An event handler delegate, generic enough to e used in several of the WebView events.
    /// </summary>
    public delegate void UrlEventHandler(object sender, UrlEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies the title of a page was received.
    /// </summary>
    public delegate void TitleReceivedEventHandler(object sender, ReceiveTitleEventArgs e);

    /// <summary>
    /// A custom event handler delegate that signifies that a view changed its tooltip.
    /// </summary>
    public delegate void ToolTipChangedEventHandler(object sender, ChangeToolTipEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies the parent frame's contents were received.
    /// </summary>
    public delegate void PageContentsReceivedEventHandler(object sender, GetPageContentsEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies the "view/frame" scroll offset and scrollable dimensions
    /// were received.
    /// </summary>
    public delegate void ScrollDataReceivedEventHandler(object sender, ScrollDataEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies the need to handle an open external link event.
    /// </summary>
    public delegate void OpenExternalLinkEventHandler(object sender, OpenExternalLinkEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies the first resource is about to begin loading.
    /// </summary>
    public delegate void BeginLoadingEventHandler(object sender, BeginLoadingEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies navigation beginning to a URL.
    /// </summary>
    public delegate void BeginNavigationEventHandler(object sender, BeginNavigationEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies a plugin (such as Flash for example) crashed.
    /// </summary>
    public delegate void PluginCrashedEventHandler(object sender, PluginCrashedEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies that a move action was processed.
    /// </summary>
    public delegate void MoveEventHandler(object sender, MoveEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies a local file selection event reached C# from javascript.
    /// </summary>
    public delegate void SelectLocalFilesEventHandler(object sender, SelectLocalFilesEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies the need to update the state of the input method editor.
    /// </summary>
    public delegate void ImeUpdatedEventHandler(object sender, UpdateImeEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies a context menu triggered by an HTML/OS command.
    /// </summary>
    public delegate void ShowContextMenuEventHandler(object sender, ContextMenuEventArgs e);

    /// <summary>
    /// Describes whether the current state of the input method editor is enabled.
    /// </summary>
    public enum IMEState {
        /// <summary>
        /// Positional values: Disable is 0, MoveWindow 1, CompleteComposition 2.
        /// </summary>
        Disable,
        MoveWindow,
        CompleteComposition
    }
    /// <summary>
    /// Shares names and values with LogLevel but is a distinct type, so moving a value between them
    /// needs an explicit cast.
    /// </summary>
    public enum NavigationInfo {
        None,
        Normal,
        Verbose
    }
    /// <summary>
    /// The compositor can also emit detailed logging information for every single major "view" event.
    /// Some of this logging (like the JS Console) can be emitted regardlesss of this setting,
    /// including when the setting is Normal.
    /// </summary>
    public enum LogLevel {
        None,
        Normal,
        Verbose
    }
    /// <summary>
    /// Defines the input types each WebView publically exposes input contexts for.
    /// </summary>
    [System.FlagsAttribute]
    public enum ViewInput {
        /// <summary>
        /// None is 0x1 rather than zero, so a value of 0 is not None and All excludes None; test
        /// inputs with bitwise AND, for example Mouse | Keyboard is 0x6.
        /// </summary>
        None = 0x1,
        Mouse = 0x2,
        Keyboard = 0x4,
        Stylus = 0x8,
        Touch = 0x10,
        /// <summary>
        /// Evaluates to 0x2 | 0x4 | 0x8 | 0x10 = 0x1E.
        /// </summary>
        All = (((Mouse | Keyboard) | Stylus) | Touch)
    }
    /// <summary>
    /// Describes the current dialog type displayed by the javascript dialog.
    /// </summary>
    [System.FlagsAttribute]
    public enum JSDialogFlags {
        /// <summary>
        /// There is no zero member; a prompt dialog with OK, Cancel and a message combines to 0x1 |
        /// 0x2 | 0x4 | 0x8 = 0xF.
        /// </summary>
        HasOKButton = 0x1,
        HasCancelButton = 0x2,
        HasPromptField = 0x4,
        HasMessage = 0x8,
    }
    /// <summary>
    /// Handlers get CancelEventArgs and signal by setting e.Cancel to true.
    /// </summary>
    public delegate void CoreStartingEventHandler(object sender, System.ComponentModel.CancelEventArgs e);

    public delegate void CoreStartEventHandler(object sender, CoreStartEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies the shutdown of the underlying core compositor.
    /// </summary>
    public delegate void CoreShutdownEventHandler(object sender, CoreShutdownEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies the creation of a new view.
    /// </summary>
    public delegate void CreatedViewEventHandler(object sender, CreatedViewEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies that a find on a page (or one of its children) yielded
    /// results.
    /// </summary>
    public delegate void FindResultsReceivedEventHandler(object sender, GetFindResultsEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies that the navigation history (forward and/or backward) has been
    /// changed.
    /// </summary>
    public delegate void HistoryChangedEventHandler(object sender, ChangeHistoryEventArgs e);

    /// <summary>
    /// Each capability is its own bit, so a state allowing copy and select-all is CanCopy |
    /// CanSelectAll = 72, and Nothing (0) means no action is available.
    /// </summary>
    [System.FlagsAttribute]
    public enum EditFlags {
        Nothing = 0,
        CanUndo = 1,
        CanRedo = 2,
        CanCut = 4,
        CanCopy = 8,
        CanPaste = 16,
        CanDelete = 32,
        CanSelectAll = 64,
    }
    /// <summary>
    /// Bits combine; a paused, muted item with audio is Paused | Muted | HasAudio = 38, and None
    /// (0) means no state bit is set.
    /// </summary>
    [System.FlagsAttribute]
    public enum MediaState {
        None = 0,
        Error = 1,
        Paused = 2,
        Muted = 4,
        Loop = 8,
        CanSave = 16,
        HasAudio = 32,
    }
    /// <summary>
    /// Not a flags type: values 0 to 3 are mutually exclusive.
    /// </summary>
    public enum MediaType {
        None,
        Image,
        Video,
        Audio,
    }
    public delegate void ResizeCompleteEventHandler(object sender, ResizeEventArgs e);
    /// <summary>
    /// An event handler delegate that signifies the need to show a javascript dialog
    /// </summary>
    public delegate void ShowJavascriptDialogEventHandler(object sender, JavascriptDialogEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies a resource request.
    /// </summary>
    public delegate ResourceResponse ResourceRequestEventHandler(object sender, ResourceRequestEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies the response from a download.
    /// </summary>
    public delegate void ResourceResponseEventHandler(object sender, ResourceResponseEventArgs e);

    /// <summary>
    /// An event handler delegate that signifies the domain of a webpage requires HTTP basic
    /// authentication and Awesomium was able to intercept and handle this authentication request.
    /// </summary>
    public delegate void LoginRequestEventHandler(object sender, LoginRequestEventArgs e);

    /// <summary>
    /// Positional values Left 0, Middle 1, Right 2.
    /// </summary>
    public enum MouseButton {
        Left,
        Middle,
        Right,
    }
    /// <summary>
    /// An event handler delegate that signifies the next JS console messages.
    /// </summary>
    public delegate void JSConsoleMessageAddedEventHandler(object sender, JSConsoleMessageEventArgs e);

    /// <summary>
    /// Specifies the set of JS value types.
    /// </summary>
    public enum JSValueType
    {
        /// <summary>
        /// Integer and Double are separate cases, so numeric code checks both; values run from Null
        /// = 0 to Array = 6.
        /// </summary>
        Null,
        Boolean,
        Integer,
        Double,
        String,
        Object,
        Array
    }

    /// <summary>
    /// The type of URL filter to use.
    /// </summary>
    public enum URLFilteringMode
    {
        /// <summary>
        /// Passed to SetURLFilteringMode; None is 0, the default of an unset field of this type.
        /// </summary>
        None,
        Blacklist,
        Whitelist
    }

    /// <summary>
    /// Every implementation must supply all events, methods and properties below;
    /// IWebViewJavaScript builds on this contract.
    /// </summary>
    public interface IWebView {
        /// <summary>
        /// Carries no payload, so handlers read IsDirty and DirtyBounds to learn what changed.
        /// </summary>
        event System.EventHandler IsDirtyChanged;

        event BeginLoadingEventHandler BeginLoading;

        event BeginNavigationEventHandler BeginNavigation;

        event CursorChangedEventHandler CursorChanged;

        event KeyboardFocusChangedEventHandler KeyboardFocusChanged;

        event UrlEventHandler TargetUrlChanged;

        event ToolTipChangedEventHandler ToolTipChanged;

        event System.EventHandler DomReady;

        event System.EventHandler LoadCompleted;

        event PageContentsReceivedEventHandler PageContentsReceived;

        event OpenExternalLinkEventHandler OpenExternalLink;

        event PluginCrashedEventHandler PluginCrashed;

        event TitleReceivedEventHandler TitleReceived;

        event MoveEventHandler Move;

        /// <summary>
        /// Shares UrlEventHandler with TargetUrlChanged, so one handler method can serve both
        /// events.
        /// </summary>
        event UrlEventHandler Download;

        event System.EventHandler Crashed;

        event SelectLocalFilesEventHandler SelectLocalFiles;

        event ScrollDataReceivedEventHandler ScrollDataReceived;

        event JSConsoleMessageAddedEventHandler JSConsoleMessageAdded;

        event FindResultsReceivedEventHandler FindResultsReceived;

        event WebSelectionChangedHandler SelectionChanged;

        event ImeUpdatedEventHandler ImeUpdated;

        event ShowContextMenuEventHandler ShowContextMenu;

        event LoginRequestEventHandler LoginRequest;

        event HistoryChangedEventHandler HistoryChanged;

        event ResizeCompleteEventHandler ResizeComplete;

        event ShowJavascriptDialogEventHandler ShowJavascriptDialog;

        /// <summary>
        /// The only event here whose delegate returns a value; when several handlers are attached,
        /// a multicast invocation returns only the last handler's ResourceResponse.
        /// </summary>
        event ResourceRequestEventHandler ResourceRequest;

        event ResourceResponseEventHandler ResourceResponse;

        void Close();

        bool GoToHome();

        /// <summary>
        /// The overloads add a target frame name and then HTTP credentials; all report a bool
        /// result.
        /// </summary>
        bool LoadURL(string url);

        bool LoadURL(string url, string frameName);

        bool LoadURL(string url, string frameName, string username, string password);

        bool LoadHTML(string html);

        bool LoadHTML(string html, string frameName);

        bool LoadFile(string file);

        bool LoadFile(string file, string frameName);

        void GoToHistoryOffset(int offset);

        void GoBack();

        void GoForward();

        void Stop();

        bool Reload();

        void Cut();

        void Copy();

        void CopyHTML();

        void CopyLinkAddress();

        void Paste();

        void SelectAll();

        void ResetZoom();

        int GetZoomForHost(string host);

        /// <summary>
        /// Works with AddURLFilter and ClearAllURLFilters; the mode takes the URLFilteringMode
        /// values None, Blacklist or Whitelist.
        /// </summary>
        void SetURLFilteringMode(URLFilteringMode filteringMode);

        void AddURLFilter(string filter);

        void ClearAllURLFilters();

        /// <summary>
        /// A NameValueCollection allows repeated keys; the same name string ties this definition to
        /// AddHeaderRewriteRule and RemoveHeaderRewriteRulesByDefinition.
        /// </summary>
        void SetHeaderDefinition(string name, System.Collections.Specialized.NameValueCollection fields);

        void AddHeaderRewriteRule(string rule, string name);

        void RemoveHeaderRewriteRule(string rule);

        void RemoveHeaderRewriteRulesByDefinition(string name);

        void Print();

        void RequestScrollData();

        void RequestScrollData(string frameName);

        void Find(string searchStr);

        void Find(string searchStr, bool forward);

        void Find(string searchStr, bool forward, bool caseSensitive);

        void FindNext();

        void FindNext(bool forward);

        void StopFind(bool clearSelection);

        void TranslatePage(string sourceLanguage, string targetLanguage);

        void ActivateIME(bool activate);

        /// <summary>
        /// Takes the composition text plus a cursor position and a start and end pair for the
        /// target range within it.
        /// </summary>
        void SetIMEComposition(string inputStr, int cursorPos, int targetStart, int targetEnd);

        void ConfirmIMEComposition(string inputStr);

        void CancelIMEComposition();
        
        void CopyImageAt(int x, int y);

        bool SaveToPNG(string filePath);

        bool SaveToPNG(string filePath, bool preserveTransparency);

        bool SaveToJPEG(string filePath, int quality);

        /// <summary>
        /// The overload with ViewInput accepts a combination of input flags, such as Mouse |
        /// Keyboard.
        /// </summary>
        InputController DeferInput();

        InputController DeferInput(ViewInput input);

        bool SelfUpdate {
            get;
            set;
        }

        bool IsSourceView {
            get;
        }

        bool IsRendering {
            get;
            set;
        }

        bool IsDirty {
            get;
        }

        bool IsResizing {
            get;
        }

        bool IsLoadingPage {
            get;
        }

        bool IsNavigating {
            get;
        }

        bool IsTransparent {
            get;
            set;
        }

        AweRect DirtyBounds {
            get;
        }

        int HistoryBackCount {
            get;
        }

        int HistoryForwardCount {
            get;
        }

        string Title {
            get;
        }

        bool HasTitle {
            get;
        }

        bool HasKeyboardFocus {
            get;
        }

        bool HasTargetURL {
            get;
        }

        string TargetURL {
            get;
        }

        bool IsCrashed {
            get;
        }

        string PageContents {
            get;
        }

        bool IsDomReady {
            get;
        }

        bool FlushAlpha {
            get;
            set;
        }

        bool HasSelection {
            get;
        }

        Selection Selection {
            get;
        }

        int Zoom {
            get;
            set;
        }

        /// <summary>
        /// Exposed as a System.Uri, while the LoadURL overloads take plain strings.
        /// </summary>
        System.Uri Source {
            get;
            set;
        }

        NavigationInfo NavigationInfo {
            get; 
            set;
        }

        InputController InputController {
            get;
        }

        WebViewContext LatestContextData {
            get;
        }
    }

    /// <summary>
    /// Extending IWebView means an implementer also provides every view member above.
    /// </summary>
    public interface IWebViewJavaScript : IWebView
    {
        void CreateObject(string objectName);

        void DestroyObject(string objectName);

        void SetObjectProperty(string objectName, string propertyName, JSValue val);

        void SetObjectCallback(string objectName, string callbackName, JSCallback callback);

        /// <summary>
        /// With params, calling this with only the object and function names passes an empty
        /// arguments array.
        /// </summary>
        void CallJavascriptFunction(string objectName, string function, params JSValue[] arguments);

        void CallJavascriptFunction(string objectName, string function, string frameName, params JSValue[] arguments);

        void ExecuteJavascript(string javascript);

        void ExecuteJavascript(string javascript, string frameName);

        /// <summary>
        /// Overloads add a timeout in milliseconds and then a frame name; each returns the script's
        /// result as a JSValue.
        /// </summary>
        JSValue ExecuteJavascriptWithResult(string javascript);

        JSValue ExecuteJavascriptWithResult(string javascript, int timeoutMs);

        JSValue ExecuteJavascriptWithResult(string javascript, string frameName, int timeoutMs);
    }

    /// <summary>
    /// An event handler that signifies that a javascript function registered by CreateGlobalJavascriptObject() was called.
    /// Keep in mind that you must call CreateGlobalJavascriptObject() before any of your pages load
    /// or else the javascript variable/object will not exist in the javascript context.
    /// </summary>
    public delegate void JSCallback(object sender, JSCallbackEventArgs e);
}
