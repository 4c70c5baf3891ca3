/*
 * Wraps a native Awesomium web view in a Unity component that paints the page into a Texture2D and
 * forwards Unity input to it. Start builds the texture and a pinned pixel buffer, attaches the
 * texture to the renderer's material or a GUITexture, then creates the native view, registers this
 * object as its event listener and loads the initial URL. Each frame, Update applies any deferred
 * resize and, once loading has begun and the view is dirty, copies a render buffer into the
 * texture. Native events arrive through the IWebViewEventHandler members, which update cached
 * properties, raise PropertyChanged and re-raise the public events.
 */
using UnityEngine;
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using Awesomium.Mono;
using WebViewBridge;
using WebViewEvents;
using WebViewBindings;
using Startup;

namespace Awesomium.Unity {
    /// <summary>
	/// Represents a Unity MonoBehavior component that wraps an Awesomium web view.
	/// </summary>
    [Description("Represents a Unity MonoBehavior component that wraps an Awesomium web view.")]
    public class WebTexture : MonoBehaviour, IWebViewEventHandler, IWebViewJavaScript, INotifyPropertyChanged, IDisposable, IWebView, IWebViewHost {
        #region Fields
        /// <summary>
        /// Mirrors the last FocusView or UnfocusView call. CheckMouseForMesh lets key events
        /// through to the page only while this is true.
        /// </summary>
        private bool isFocused;
        /// <summary>
        /// Set by OnMouseEnter and cleared by OnMouseExit. CheckMouseForMesh forwards scroll-wheel
        /// events only while the pointer is over the object.
        /// </summary>
        private bool isMouseOver;

        // Exposed in the inspector:
        [SerializeField]
        private int width = 512;
        /// <summary>
        /// Width and height are both the page size and the texture size in pixels. Mouse hit
        /// coordinates are scaled by them. Changing them through the Width and Height properties
        /// only flags a resize, which the next Update applies.
        /// </summary>
        [SerializeField]
        private int height = 512;        
        /// <summary>
        /// Start parses this string, and when it yields a Uri, that Uri replaces source and
        /// loadInitialURL later loads it.
        /// </summary>
        [SerializeField]
        private string initialURL = "http://google.com";

        // The texture object that we Paint to:
        private Texture2D texture;
        /// <summary>
        /// Pixel array read from the texture in Start, holding width * height entries (512 x 512
        /// gives 262144). It is pinned through bufferPin and passed by reference, together with the
        /// pin and the texture, to Utilities.DrawBuffer on every dirty frame.
        /// </summary>
        private Color32[] buffer;
        /// <summary>
        /// Pinned GCHandle over buffer, allocated in Start and freed in Dispose(true). Pinning
        /// stops the garbage collector from moving the array while the handle is held.
        /// </summary>
        private System.Runtime.InteropServices.GCHandle bufferPin;

        /// <summary>
        /// Makes initialize run its setup only once per component.
        /// </summary>
        private bool hasInitialized;
        /// <summary>
        /// Set by the Width and Height setters and cleared by Update once the native resize has
        /// been issued. Several size changes within one frame therefore cost only one native
        /// resize.
        /// </summary>
        private bool resizeRequired;
        /// <summary>
        /// Stays false until the first OnBeginLoading event. Update skips pixel copying until then,
        /// so the texture keeps its blank pixels before any page starts loading.
        /// </summary>
        private bool renderingEnabled;

        /// <summary>
        /// Last title the page actually reported. Stop and OnDownload put it back, replacing
        /// placeholder titles such as "Navigating...".
        /// </summary>
        private string titleStore;

        /// <summary>
        /// Managed callbacks keyed as "object.callback". For example, SetObjectCallback("app",
        /// "ready", h) stores h under "app.ready", and OnJSCallback looks it up with the same
        /// format. Created in initializeWebView and cleared and set to null in destroyView.
        /// </summary>
        internal Dictionary<string, JSCallback> jsCallbacks;
        /// <summary>
        /// Created in initialize. Find draws each new search request id from it, so Find relies on
        /// initialize having run.
        /// </summary>
        private System.Random rand;

        /// <summary>
        /// Created and bound in initializeWebView, disposed and set to null in destroyView.
        /// OnDomReady flushes its deferred invokes.
        /// </summary>
        private JavascriptBindings jsBindings;

        /// <summary>
        /// Single controller shared by every DeferInput call and by the InputController property.
        /// Created in the constructor and set to null by destroyView.
        /// </summary>
        private InputController input;
        private IContainer components;

        /// <summary>
        /// Refreshed from each context menu event before ShowContextMenu is raised, and disposed by
        /// destroyView.
        /// </summary>
        private WebViewContext latestContext;

        /// <summary>
        /// Id, search text and case flag of the active search. Null means no search is active, and
        /// FindNext then does nothing.
        /// </summary>
        private FindRequest findRequest;
        /// <summary>
        /// Cached state behind the public properties below. The native event handlers write them
        /// through the property setters, so PropertyChanged fires only when a value actually
        /// changes.
        /// </summary>
        private bool isDirty;
        private bool isNavigating;
        private string title;
        private bool hasTitle;
        private string toolTip;
        private bool keyboardFocus;
        private string targetURL;
        private bool isCrashed;
        private string pageContents;
        private bool isDomReady;
        /// <summary>
        /// Starts as Selection.Empty. HasSelection compares against that value, and destroyView
        /// resets to it.
        /// </summary>
        private Selection selection = Selection.Empty;
        /// <summary>
        /// The IsRendering setter calls native pause or resume only when the requested value
        /// differs from this cache.
        /// </summary>
        private bool isRendering = true;
        /// <summary>
        /// The IsTransparent and FlushAlpha setters keep these two flags from both being true: each
        /// one stores false when the other is already set.
        /// </summary>
        private bool isTransparent;
        private bool flushAlpha = true;
        /// <summary>
        /// Zoom percentage. The setter accepts 10 to 500, and 100 selects the native reset call
        /// instead of a set.
        /// </summary>
        private int zoom = 100;
        /// <summary>
        /// Null until Start parses initialURL or Source is assigned. CreateValidURL turns a null
        /// value into about:blank when it is used.
        /// </summary>
        private Uri source = null;
        /// <summary>
        /// Controls the placeholder titles. Verbose sets "Navigating..." at navigation start, and
        /// Normal or higher sets "Error" or "Crashed!".
        /// </summary>
        private NavigationInfo navigationInfo = NavigationInfo.Verbose;
        #endregion

        #region Events
        public event EventHandler IsDirtyChanged;
        /// <summary>
        /// Every On... raiser below invokes its event only when a handler is attached, passing the
        /// given sender along. The IWebViewEventHandler members call these raisers with this as the
        /// sender.
        /// </summary>
        protected virtual void OnIsDirtyChanged(object sender, EventArgs e) {
            if (IsDirtyChanged != null) IsDirtyChanged(sender, e);
        }

        public event BeginLoadingEventHandler BeginLoading;
        protected virtual void OnBeginLoading(object sender, BeginLoadingEventArgs e) {
            if (BeginLoading != null) BeginLoading(sender, e);
        }

        public event BeginNavigationEventHandler BeginNavigation;
        protected virtual void OnBeginNavigation(object sender, BeginNavigationEventArgs e) {
            if (BeginNavigation != null) BeginNavigation(sender, e);
        }

        public event CursorChangedEventHandler CursorChanged;
        protected virtual void OnCursorChanged(object sender, ChangeCursorEventArgs e) {
            if (CursorChanged != null) CursorChanged(sender, e);
        }

        public event KeyboardFocusChangedEventHandler KeyboardFocusChanged;
        protected virtual void OnKeyboardFocusChanged(object sender, ChangeKeyboardFocusEventArgs e) {
            if (KeyboardFocusChanged != null) KeyboardFocusChanged(sender, e);
        }

        public event UrlEventHandler TargetUrlChanged;
        protected virtual void OnTargetUrlChanged(object sender, UrlEventArgs e) {
            if (TargetUrlChanged != null) TargetUrlChanged(sender, e);
        }

        public event ToolTipChangedEventHandler ToolTipChanged;
        protected virtual void OnToolTipChanged(object sender, ChangeToolTipEventArgs e) {
            if (ToolTipChanged != null) ToolTipChanged(sender, e);
        }

        public event EventHandler DomReady;
        protected virtual void OnDomReady(object sender, EventArgs e) {
            if (DomReady != null) DomReady(sender, e);
        }

        public event EventHandler LoadCompleted;
        protected virtual void OnLoadCompleted(object sender, EventArgs e) {
            if (LoadCompleted != null) LoadCompleted(sender, e);
        }

        public event PageContentsReceivedEventHandler PageContentsReceived;
        protected virtual void OnPageContentsReceived(object sender, GetPageContentsEventArgs e) {
            if (PageContentsReceived != null) PageContentsReceived(sender, e);
        }

        public event OpenExternalLinkEventHandler OpenExternalLink;
        protected virtual void OnOpenExternalLink(object sender, OpenExternalLinkEventArgs e) {
            if (OpenExternalLink != null) OpenExternalLink(sender, e);
        }

        public event PluginCrashedEventHandler PluginCrashed;
        protected virtual void OnPluginCrashed(object sender, PluginCrashedEventArgs e) {
            if (PluginCrashed != null) PluginCrashed(sender, e);
        }

        public event TitleReceivedEventHandler TitleReceived;
        protected virtual void OnTitleReceived(object sender, ReceiveTitleEventArgs e) {
            if (TitleReceived != null) TitleReceived(sender, e);
        }

        public event MoveEventHandler Move;
        protected virtual void OnMove(object sender, MoveEventArgs e) {
            if (Move != null) Move(sender, e);
        }

        public event UrlEventHandler Download;
        protected virtual void OnDownload(object sender, UrlEventArgs e) {
            if (Download != null) Download(sender, e);
        }

        public event EventHandler Crashed;
        protected virtual void OnCrashed(object sender, EventArgs e) {
            if (Crashed != null) Crashed(sender, e);
        }

        public event SelectLocalFilesEventHandler SelectLocalFiles;
        protected virtual void OnSelectLocalFiles(object sender, SelectLocalFilesEventArgs e) {
            if (SelectLocalFiles != null) SelectLocalFiles(sender, e);
        }

        public event ScrollDataReceivedEventHandler ScrollDataReceived;
        protected virtual void OnScrollDataReceived(object sender, ScrollDataEventArgs e) {
            if (ScrollDataReceived != null) ScrollDataReceived(sender, e);
        }

        public event JSConsoleMessageAddedEventHandler JSConsoleMessageAdded;
        protected virtual void OnJSConsoleMessageAdded(object sender, JSConsoleMessageEventArgs e) {
            if (JSConsoleMessageAdded != null) JSConsoleMessageAdded(sender, e);
        }

        public event FindResultsReceivedEventHandler FindResultsReceived;
        protected virtual void OnFindResultsReceived(object sender, GetFindResultsEventArgs e) {
            if (FindResultsReceived != null) FindResultsReceived(sender, e);
        }

        public event WebSelectionChangedHandler SelectionChanged;
        protected virtual void OnSelectionChanged(object sender, WebSelectionEventArgs e) {
            if (SelectionChanged != null) SelectionChanged(sender, e);
        }

        public event ImeUpdatedEventHandler ImeUpdated;
        protected virtual void OnImeUpdated(object sender, UpdateImeEventArgs e) {
            if (ImeUpdated != null) ImeUpdated(sender, e);
        }

        public event ShowContextMenuEventHandler ShowContextMenu;
        protected virtual void OnContextMenu(object sender, ContextMenuEventArgs e) {
            if (ShowContextMenu != null) ShowContextMenu(sender, e);
        }

        public event LoginRequestEventHandler LoginRequest;
        protected virtual void OnLoginRequest(object sender, LoginRequestEventArgs e) {
            if (LoginRequest != null) LoginRequest(sender, e);
        }

        public event HistoryChangedEventHandler HistoryChanged;
        protected virtual void OnHistoryChanged(object sender, ChangeHistoryEventArgs e) {
            if (HistoryChanged != null) HistoryChanged(sender, e);
        }

        public event ResizeCompleteEventHandler ResizeComplete;
        protected virtual void OnResizeComplete(object sender, ResizeEventArgs e) {
            if (ResizeComplete != null) ResizeComplete(sender, e);
        }

        public event ShowJavascriptDialogEventHandler ShowJavascriptDialog;
        protected virtual void OnJavascriptDialog(object sender, JavascriptDialogEventArgs e) {
            if (ShowJavascriptDialog != null) ShowJavascriptDialog(sender, e);
        }

        public event ResourceRequestEventHandler ResourceRequest;
        /// <summary>
        /// Returns the handler's response, or null when nobody subscribed. With several
        /// subscribers, a multicast delegate call returns the value from the last subscriber only.
        /// </summary>
        protected virtual ResourceResponse OnResourceRequest(object sender, ResourceRequestEventArgs e) {
            if (ResourceRequest != null) {
                return ResourceRequest(sender, e);
            } else {
                return null;
            }
        }

        public event ResourceResponseEventHandler ResourceResponse;
        protected virtual void OnResourceResponse(object sender, ResourceResponseEventArgs e) {
            if (ResourceResponse != null) ResourceResponse(sender, e);
        }
        #endregion

		/// <summary>
		/// Initializes the core before anything else touches it, resets the field defaults and
		/// creates the input controller and context store. The native view is not created here:
		/// Start does that through initialize, so until then webview stays IntPtr.Zero and IsLive
		/// is false.
		/// </summary>
		public WebTexture()
		{
            CoreInitializer.Initialize();

            this.width = 512;
            this.height = 512;
            this.initialURL = "http://google.com";

            this.selection = Selection.Empty;

            this.makeEventHandlers();

            this.input = new InputController();

            this.latestContext = new WebViewContext();
		}

        /// <summary>
        /// Reads the native dirty flag directly from the framework library, which is located
        /// relative to the executable inside a macOS application bundle. The return value is
        /// marshalled as a one-byte bool. The IsDirty getter polls this only when WebCore
        /// auto-update is off.
        /// </summary>
        [DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", EntryPoint = "awe_webview_is_dirty", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool awe_webview_is_dirty(IntPtr webview);

        [DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl)]
        private static extern void awe_webview_copy_html(IntPtr webview);

        [DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl)]
        private static extern void awe_webview_copy_link_address(IntPtr webview);

        #region Methods

        /// <summary>
        /// Closes the WebView, disposing all resources used. Any attempts to use the
        /// WebView after calling this will throw an exception.
        /// </summary>
        public void Close()
        {
            // Tears the view down first and then notifies listeners that Enabled changed. Later
            // public calls fail in ValidateLive or return false from EnsureLive.
            Dispose(true);
            RaisePropertyChanged("Enabled");
        }

        /// <summary>
        /// A zero webview handle doubles as the "already disposed" flag, so repeated calls from
        /// Close, OnDestroy and IDisposable return at once. The finalizer path (disposing false)
        /// only clears the handle and touches no managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
			if(webview == IntPtr.Zero) {
                // We've already been disposed.
                return;
            }
			if(disposing) {
                // Detaches the listener and bindings before WebCore forgets the view, so no native
                // callback reaches half-released state.
                destroyView();
			
                WebCore.DestroyingView(this);

                webview = IntPtr.Zero;
				
                // When the core is not updating itself, or when running in the editor, one
                // WebCore.Update is run here so the destruction is processed right away.
                if(!WebCore.IsAutoUpdateEnabled || Application.isEditor) {
                    WebCore.Update();
                }
                
                // Free our pixel buffer pin.
                bufferPin.Free();

                Debug.Log("Destroyed WebTexture");

                // The managed resources are already released, so finalization would only repeat
                // the handle reset.
                GC.SuppressFinalize(this);
            }

            webview = IntPtr.Zero;
		}

        /// <summary>
        /// Runs only when Dispose(true) never ran. It clears the native handle without calling into
        /// other objects.
        /// </summary>
        ~WebTexture() {
            Dispose(false);
        }

        /// <summary>
        /// Start is called just before any of the
        /// Update methods is called the first time.
        /// </summary>
        void Start() {
            // Try to determine if the user passed in a valid URL
            // and if they did, then we will assume this is the initial
            // URL for the Web-Page we represent
            Uri testURI;
            Uri.TryCreate(initialURL, UriKind.RelativeOrAbsolute, out testURI);
            if (testURI != null)
                source = testURI;


            // Create our new texture
            texture = new Texture2D(width, height, TextureFormat.RGBA32, false);
            // Takes a pixel array of width * height entries from the new texture. The pin taken
            // next keeps that array at a fixed address.
            buffer = texture.GetPixels32();

            // Create our handle for the buffer group
            bufferPin = GCHandle.Alloc(buffer, GCHandleType.Pinned);

            // See if we applied the web references to a 3d object
            if (renderer) {
                // Hook this material up
                renderer.material.mainTexture = texture;
            // See if we applied the web references to a GUI texture object
            } else if (GetComponent(typeof(GUITexture))) {
                GUITexture gui = GetComponent(typeof(GUITexture)) as GUITexture;
                gui.texture = texture;
                
            } else {
                // With no renderer and no GUITexture, nothing displays the texture, but the view
                // below is still created and keeps loading.
                Debug.Log("Game Object has no Material or GUI Texture, we cannot render a web-page to this object!"); 
            }

            // Prepare our webview now, allocate all needed resources            
            initialize();
        }

        void OnDestroy() {
            // Just clean-up our memory references 
            Dispose(true);
        }

        /// <summary>
        /// Decides whether a Unity GUI event belongs to this page. For mouse events it raycasts,
        /// and a miss or a hit on another object returns false. Key events pass only while focused,
        /// and scroll-wheel events only while the pointer is over the object. Every other event
        /// type returns false.
        /// </summary>
        bool CheckMouseForMesh(UnityEngine.Event e, out UnityEngine.RaycastHit hit) {
            if(e.isMouse) {
                // if the mouse is not over the game object
                // we are controlling then return false
                if (CheckMouse(out hit) != gameObject) {

                    // If the button was released outside of our object,
                    // release it in the view as well.
                    if (e.type == EventType.MouseUp) {
                        // Sends the release into the page even though the pointer is elsewhere, so
                        // a press that began on the page does not stay held there.
                        WebViewNative.AweWebViewInjectMouseUp(webview, Utilities.GetMouseButton());
                    }

                    UnfocusView();
                    return false;
                }
                // otherwise, we want to return true
                return true;
            }
            // The out parameter must be assigned on every path. Non-mouse events carry no hit, so
            // an empty one is returned.
            hit = new RaycastHit();
            return (e.isKey && isFocused) || (e.type == EventType.ScrollWheel && isMouseOver);
        }

        /// <summary>
        /// Forwards keyboard, click and wheel input to the page after CheckMouseForMesh has
        /// filtered it. Click positions come from the raycast hit's texture coordinate, so the
        /// mapping follows the mesh UVs.
        /// </summary>
        void OnGUI() {
            if (!IsLive)
                return;

            // Grab the current event data
            UnityEngine.Event cEvent = UnityEngine.Event.current;

            // Create a raycast hit
            RaycastHit hit;

            // Check our mouse data
            if (!CheckMouseForMesh(cEvent, out hit)) {
                return;
            }            

            switch (cEvent.type) {
                // Inject keypress events
                case EventType.KeyDown:
                case EventType.KeyUp:
                    // Inject our key input
                    WebViewNative.AweWebViewInjectKeyboardEvent(webview, Utilities.GetKeyboardEvent(cEvent));
                    return;
                // Inject mouse click events
                case EventType.MouseDown:
                    FocusView();

                    // textureCoord runs from 0 to 1 with its origin at the bottom, while page y
                    // runs downward, hence height - y. At 512 x 512, UV (0.25, 0.75) gives x 128
                    // and y 384, and the injected y is 512 - 384 = 128. The move is injected first
                    // so the press lands at that point.
                    int mouseXPos = (int)(hit.textureCoord.x * width);
                    int mouseYPos = (int)(hit.textureCoord.y * height);
                    WebViewNative.AweWebViewInjectMouseMove(webview, mouseXPos, height - mouseYPos);

                    WebViewNative.AweWebViewInjectMouseDown(webview, Utilities.GetMouseButton());
                    break;

                case EventType.MouseUp:
                    // Same UV-to-page mapping as for MouseDown, so the release is reported where
                    // the pointer is.
                    mouseXPos = (int)(hit.textureCoord.x * width);
                    mouseYPos = (int)(hit.textureCoord.y * height);
                    WebViewNative.AweWebViewInjectMouseMove(webview, mouseXPos, height - mouseYPos);

                    WebViewNative.AweWebViewInjectMouseUp(webview, Utilities.GetMouseButton());
                    break;
                // Inject mouse scroll events
                case EventType.ScrollWheel:
                    // The delta is truncated to an int before scaling and its sign is inverted. A
                    // delta.y of 3 becomes -30, while 0.5 becomes 0 and is sent as a zero scroll.
                    WebViewNative.AweWebViewInjectMouseWheel(webview, (int)cEvent.delta.y * -10, 0);
                    break;
            }     
        }

        /// <summary>
        /// Casts a ray from the main camera through the mouse position and returns the object of
        /// the first collider hit, or null when nothing is hit.
        /// </summary>
        static GameObject CheckMouse(out RaycastHit hit) {
            Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            // If we didn't hit anything
            if (!Physics.Raycast(mouseRay, out hit)) {
                return null;
            } else {
                return hit.transform.gameObject;
            }
        }

        /// <summary>
        /// The resize check and the render check are separate statements, so both can run in the
        /// same frame. The resize is issued without waiting for a repaint (timeout 0).
        /// </summary>
        void Update() {
            if (!IsLive) return;

            // Do resize request if our resize required flag is true (deferred).
            if (resizeRequired) {
                WebViewNative.AweWebViewResize(webview, width, height, false, 0);
                resizeRequired = false;
            } if (renderingEnabled) {
                // When auto-update is off, IsDirty polls the native flag, so every frame's check
                // goes to the view.
                if (IsDirty) {
                    Awesomium.Mono.RenderBuffer buffer = Render();
                    if (buffer != null) {
                        // The texture, array and pin are passed by reference, so DrawBuffer may
                        // replace any of them, and the fields then follow.
                        Utilities.DrawBuffer(buffer, ref texture, ref this.buffer, ref bufferPin);
                    }
                }
            }
        }

        /// <summary>
        /// Unity calls this every frame while the pointer is over the object, and it keeps the
        /// page's hover position current. A mesh hit is mapped through its UV the same way OnGUI
        /// does it.
        /// </summary>
        void OnMouseOver() {
            if (!IsLive) return;

            RaycastHit hit;

            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
                int xPos = (int)(hit.textureCoord.x * width);
                int yPos = (int)(hit.textureCoord.y * height);
                WebViewNative.AweWebViewInjectMouseMove(webview, xPos, height - yPos);
            } else {
                // The user didn't hit a polly object, chances are they hit
                // a GUI Texture object so lets check that and get the coords
                GUITexture gui = GetComponent(typeof(GUITexture)) as GUITexture;
                if (gui != null) {
                    // For a GUITexture, transform.position x and y are screen fractions, and the
                    // texture's rect starts at that point plus pixelInset. On a 1024 x 768 screen
                    // with position (0.5, 0.5), inset (-256, -256) and mouse (612, 500): x = 612 -
                    // 256 = 356 and y = 500 - 128 = 372, so the injected y is 512 - 372 = 140.
                    int xPos = (int)(Input.mousePosition.x - (gui.pixelInset.x + Screen.width * transform.position.x));
                    int yPos = (int)(Input.mousePosition.y - (gui.pixelInset.y + Screen.height * transform.position.y));
                    WebViewNative.AweWebViewInjectMouseMove(webview, xPos, height - yPos);
                    return;
                }
            }
        }

        /// <summary>
        /// Always focuses the view. A press is injected here only for a GUITexture, because mesh
        /// clicks are injected from OnGUI using the raycast hit. The button is always reported as
        /// left.
        /// </summary>
        void OnMouseDown() {
            if (!IsLive) return;

            FocusView();

            // We need to check if we got a GUITexture was clicked, if not then we do nothing
            GUITexture gui = GetComponent(typeof(GUITexture)) as GUITexture;

            if (gui != null) {
                int xPos = (int)(Input.mousePosition.x - (gui.pixelInset.x + Screen.width * transform.position.x));
                int yPos = (int)(Input.mousePosition.y - (gui.pixelInset.y + Screen.height * transform.position.y));
                WebViewNative.AweWebViewInjectMouseMove(webview, xPos, height - yPos);
                WebViewNative.AweWebViewInjectMouseDown(webview, MouseButton.Left);

                Debug.Log("Texture MouseDown");
            }
        }

        void OnMouseUp() {
            if (!IsLive) return;

            // We need to check if we got a GUITexture was clicked, if not then we do nothing
            GUITexture gui = GetComponent(typeof(GUITexture)) as GUITexture;

            if (gui != null) {
                // Same GUITexture rect mapping as OnMouseOver, so the release is reported where
                // the pointer is.
                int xPos = (int)(Input.mousePosition.x - (gui.pixelInset.x + Screen.width * transform.position.x));
                int yPos = (int)(Input.mousePosition.y - (gui.pixelInset.y + Screen.height * transform.position.y));
                WebViewNative.AweWebViewInjectMouseMove(webview, xPos, height - yPos);
                WebViewNative.AweWebViewInjectMouseUp(webview, MouseButton.Left);

                Debug.Log("Texture MouseUp");
            }
        }

        void OnMouseEnter() {
            isMouseOver = true;
        }

        /// <summary>
        /// Moving the page's pointer to (-1, -1) clears hover effects once the pointer leaves. This
        /// is skipped in the frame the left button goes down.
        /// </summary>
        void OnMouseExit() {
            isMouseOver = false;
            // reset the mouse if the user left the tex
            if(IsLive ) {
                if (!Input.GetMouseButtonDown(0))
                    WebViewNative.AweWebViewInjectMouseMove(webview, -1, -1);
            }
        }

        /// <summary>
        /// Guard used by most public calls. In the editor it never throws; outside it, a destroyed,
        /// disabled, never-created or crashed view raises InvalidOperationException.
        /// </summary>
        private void ValidateLive()
        {
            if (IsDesignerHosted)
                return;
            if (!IsLive)
                throw new InvalidOperationException("This WebView instance is invalid. It has either"
                    + " been destroyed or it was never properly instantiated.");
        }

        /// <summary>
        /// Used by the Load methods. A view that is live returns true at once. A crashed view that
        /// still has a handle is rebuilt: torn down, released from WebCore, recreated and rebound.
        /// A disabled or destroyed component is left alone and returns false.
        /// </summary>
        private bool EnsureLive()
        {
            if (IsLive)
                return true;

            if (IsCrashedView()) {
                // Try to re-initialize the view

                // Destroy our view 
                destroyView();

                // Just re-apply our webview and pass in a null value as it is gone
                try {
                    // Release errors are swallowed so a failure here does not stop the rebuild,
                    // and the finally block still clears the handle.
                    WebCore.DestroyingView(this);
                } catch {
                } finally {
                    webview = IntPtr.Zero;
                }

                // Create the web view so we have our surface data
                createView();

                // Reset the initial state of the object
                IsCrashed = false;

                // Begin initialization of the view
                initializeWebView(webview);

                // Recreate the input controller and context store released by destroyView
                input = new InputController();
                latestContext = new WebViewContext();
            }

            return IsLive;
        }

        /// <summary>
        /// The order matters. createView supplies the handle that initializeWebView and
        /// loadInitialURL need, and the listener must be registered before the first load so
        /// OnBeginLoading can enable rendering.
        /// </summary>
        private void initialize() {
            if (hasInitialized) return;

            rand = new System.Random();
            createView();
            initializeWebView(webview);
            attemptInstantiation();
            loadInitialURL();
            hasInitialized = true;
        }

        /// <summary>
        /// WebCore returns the native handle for a view of the current size, with this object
        /// registered as its host.
        /// </summary>
        private void createView() {
            // Request our surface (net effect is we get our webview pointer back from the WebCore)
            webview = WebCore.CreateWebView(width, height, this, IsSourceView);
            
            Debug.Log("Created WebView!");
            WebCore.OnNewWebView(new CreatedViewEventArgs(this));

            // Focus our webview
            FocusView();
        }

        /// <summary>
        /// Registers this object to receive native events, then creates a fresh callback store and
        /// JavaScript bindings. EnsureLive calls it again after a crash rebuild.
        /// </summary>
        private void initializeWebView(IntPtr surface) {
            // Hook into webview event listener
            WebViewNative.AddListener(this);

            // Create our JavaScript object callback store
            jsCallbacks = new Dictionary<string, JSCallback>();

            // Create and attach our JavaScript bindings
            jsBindings = new JavascriptBindings(this);
            jsBindings.Bind();
        }

        private void makeEventHandlers() {
            components = new Container();
        }

        /// <summary>
        /// Loads source only when it differs from the view's current normalized URL; Uri's ==
        /// compares by value. The Source setter normalizes again and loads because the view is live
        /// by now. The transparency flag cached before the view existed is applied afterwards.
        /// </summary>
        private void loadInitialURL() {
            if (source != CreateValidURL(new Uri(WebViewNative.GetUrl(webview)))) {
                Source = source;
                Debug.Log(string.Format("Loading :{0}", source));
            }
            WebViewNative.AweWebViewSetTransparent(webview, isTransparent);
        }

        /// <summary>
        /// The listener is removed first, so native events no longer reach this object while the
        /// state below is being released.
        /// </summary>
        private void destroyView() {
            // Stop listening to view events
            WebViewNative.RemoveListener(this);

            // Release our JavaScript bindings
            jsBindings.Dispose(); jsBindings = null;

            // Reset our selection information
            selection = Selection.Empty;

            // Release our input controller as it only serves for delayed input
            // injection through ReleaseInput()
            input = null;

            // Destroy our LatestContextData
            ((IDisposable)latestContext).Dispose(); latestContext = null;

            // Clear our object callback list, no JS callbacks are dispatched after the view is destroyed
            if (jsCallbacks != null) {
                jsCallbacks.Clear();
                jsCallbacks = null;
            }
        }

        /// <summary>
        /// Liveness rule used by IsLive: the component is enabled, a native handle exists and the
        /// view has not crashed. Disabling the component therefore makes most public calls throw or
        /// return false.
        /// </summary>
        private bool attemptInstantiation() {
            bool instantiated = enabled             // true if we're enabled.
                        && this.webview != IntPtr.Zero;

            return instantiated && !IsCrashed;
        }

        /// <summary>
        /// Renders the WebView and returns its result.
        /// </summary>
        /// <returns>A new <see cref="Awesomium.Mono.RenderBuffer"/>, the caller is responsible
        /// for freeing this buffer when finished.</returns>
        protected Awesomium.Mono.RenderBuffer Render()
        {
            // Used by Update on dirty frames and by the save methods, which read the same kind of
            // buffer.
            return WebViewNative.GetRenderBuffer(webview);
        }

        /// <summary>
        /// Injects mouse move event.
        /// </summary>
        /// <param name="x">An absolute X position.</param>
        /// <param name="y">An absolute Y position.</param>
        protected void InjectMouseMove(int x, int y)
        {
            // These protected injectors, like Resize and the focus helpers, call the native view
            // directly without ValidateLive, so callers must know the view is live.
            WebViewNative.AweWebViewInjectMouseMove(webview, x, y);
        }

        /// <summary>
        /// Injects left mouse button down event.
        /// </summary>
        protected void InjectMouseDown(MouseButton mouseButton)
        {
            WebViewNative.AweWebViewInjectMouseDown(webview, mouseButton);
        }

        /// <summary>
        /// Injects left mouse button up event.
        /// </summary>
        protected void InjectMouseUp(MouseButton mouseButton)
        {
            WebViewNative.AweWebViewInjectMouseUp(webview, mouseButton);
        }

        /// <summary>
        /// Injects a vertical mouse scroll wheel event.
        /// </summary>
        protected void InjectMouseWheel(int scrollAmountVert)
        {
            InjectMouseWheel(scrollAmountVert, 0);
        }

        /// <summary>
        /// Injects horizontal and vertical mouse scroll wheel events.
        /// </summary>
        protected void InjectMouseWheel(int scrollAmountVert, int scrollAmountHorz)
        {
            WebViewNative.AweWebViewInjectMouseWheel(webview, scrollAmountVert, scrollAmountHorz);
        }

        /// <summary>
        /// Injects a WebKeyboardEvent.
        /// </summary>
        protected void InjectKeyboardEvent(WebKeyboardEvent keyEvent)
        {
            WebViewNative.AweWebViewInjectKeyboardEvent(webview, keyEvent);
        }

        /// <summary>
        /// Injects keyboard events through Win32 message (experimental).
        /// </summary>
        protected void InjectKeyboardEventWin(int msg, int wparam, int lparam)
        {
            WebViewNative.AweWebViewInjectKeyboardEventWin(webview, msg, wparam, lparam);
        }

        /// <summary>
        /// Resizes the WebView, the view will be resized asynchronously
        /// and a resize event can signal when this is complete.
        /// </summary>
        protected bool Resize(int width, int height, bool waitForRepaint = true, int repaintTimeoutMs = 300)
        {
            // Goes straight to native and leaves the width and height fields unchanged. The Width
            // and Height setters take the deferred route through Update instead.
            return WebViewNative.AweWebViewResize(webview, width, height, waitForRepaint, repaintTimeoutMs);
        }

        /// <summary>
        /// Injects a window blur event (the view will stop actively listening
        /// to input events).
        /// </summary>
        protected void UnfocusView()
        {
            WebViewNative.AweWebViewUnfocus(webview);
            // The IsFocused setter raises PropertyChanged only when the value actually flips.
            IsFocused = false;
        }

        /// <summary>
        /// Injects a window focus event (the view will begin actively listening 
        /// and responding to input events).
        /// </summary>
        protected void FocusView()
        {
            WebViewNative.AweWebViewFocus(webview);
            IsFocused = true;
        }

        /// <summary>
        /// Go the the homepage (loads HomeURL).
        /// </summary>
        /// <returns>True on success or False on failure.</returns>
        public bool GoToHome()
        {
            // Goes through LoadURL, so a crashed view is rebuilt before the home page is
            // requested.
            return LoadURL(WebCore.HomeURL);
        }

        /// <summary>
        /// Requests a webpage from a URL.
        /// </summary>
        /// <param name="url">The URL to navigate to.</param>
        /// <returns>True on success or False on failure.</returns>
        /// <seealso cref="LoadHTML(String)"/>
        /// <seealso cref="LoadFile(String)"/>
        public bool LoadURL(string url) => LoadURL(url, string.Empty, string.Empty, string.Empty);

        /// <summary>
        /// Requests a webpage from a URL.
        /// </summary>
        /// <param name="url">The URL to navigate to.</param>
        /// <param name="frameName">The name of the target frame to request the page to, this can be an empty string to indicate the main frame.</param>
        /// <returns>True on success or False on failure.</returns>
        /// <seealso cref="LoadHTML(String)"/>
        /// <seealso cref="LoadFile(String)"/>
        public bool LoadURL(string url, string frameName) => LoadURL(url, frameName, string.Empty, string.Empty);

        /// <summary>
        /// Requests a webpage from a URL.
        /// </summary>
        /// <param name="url">The URL to navigate to.</param>
        /// <param name="frameName">The name of the target frame to request the page to, this can be an empty string to indicate the main frame.</param>
        /// <param name="username">The username to use if the URL requires HTTP authentication (can be an empty string).</param>
        /// <param name="password">The password to use if the URL requires HTTP authentication (can be an empty string).</param>
        /// <returns>True on success or False on failure.</returns>
        /// <seealso cref="LoadHTML(String)"/>
        /// <seealso cref="LoadFile(String)"/>
        public bool LoadURL(string url, string frameName, string username, string password)
        {
            // EnsureLive may rebuild a crashed view first. False means the component is disabled
            // or has no view. True means only that the request was handed to the view, not that
            // the page loaded.
            if (!EnsureLive())
                return false;
            WebViewNative.LoadUrl(webview, url, frameName, username, password);
            return true;
        }

        /// <summary>
        /// Requests a webpage from raw HTML data.
        /// </summary>
        /// <param name="html">The raw HTML to navigate to.</param>
        /// <returns>True on success or False on failure.</returns>
        /// <seealso cref="LoadURL(String)"/>
        /// <seealso cref="LoadFile(String)"/>
        public bool LoadHTML(string html) => LoadHTML(html, string.Empty);

        /// <summary>
        /// Requests a webpage from raw HTML data.
        /// </summary>
        /// <param name="html">The raw HTML to navigate to.</param>
        /// <param name="frameName">The name of the target frame to request the page to, this can be an empty string to indicate the main frame.</param>
        /// <returns>True on success or False on failure.</returns>
        /// <seealso cref="LoadURL(String)"/>
        /// <seealso cref="LoadFile(String)"/>
        public bool LoadHTML(string html, string frameName)
        {
            if (!EnsureLive())
                return false;
            WebViewNative.LoadHtml(webview, html, frameName);
            return true;
        }

        /// <summary>
        /// Requests a webpage from a local file.
        /// </summary>
        /// <param name="file">The name of the file to load, absolute paths and
        /// relative paths will both work.</param>
        /// <returns>True on success or False on failure.</returns>
        /// <seealso cref="LoadURL(String)"/>
        /// <seealso cref="LoadHTML(String)"/>
        public bool LoadFile(string file) => LoadFile(file, string.Empty);

        /// <summary>
        /// Requests a webpage from a local file.
        /// </summary>
        /// <param name="file">The name of the file to load, absolute paths and
        /// relative paths will both work.</param>
        /// <param name="frameName">The name of the target frame to request the page to, this can be an empty string to indicate the main frame.</param>
        /// <returns>True on success or False on failure.</returns>
        /// <seealso cref="LoadURL(String)"/>
        /// <seealso cref="LoadHTML(String)"/>
        public bool LoadFile(string file, string frameName)
        {
            if (!EnsureLive())
                return false;
            WebViewNative.LoadFile(webview, file, frameName);
            return true;
        }

        /// <summary>
        /// Navigate back or forward in history by the specified offset.
        /// </summary>
        /// <param name="offset">The offset (positive or negative) by which to
        /// go backwards or forwards in session history.</param>
        public void GoToHistoryOffset(int offset)
        {
            // Negative offsets go back and positive ones go forward, as GoBack (-1) and GoForward
            // (1) show.
            ValidateLive();
            WebViewNative.AweWebViewGoToHistoryOffset(webview, offset);
        }

        /// <summary>
        /// Navigate backwards in history.
        /// </summary>
        public void GoBack() => GoToHistoryOffset(-1);

        /// <summary>
        /// Navigate forwards in history.
        /// </summary>
        public void GoForward() => GoToHistoryOffset(1);

        /// <summary>
        /// Stops loading the current page.
        /// </summary>
        public void Stop()
        {
            ValidateLive();
            WebViewNative.AweWebViewStop(webview);
            // Puts back the last reported title, replacing the "Navigating..." placeholder that an
            // aborted navigation would otherwise leave.
            Title = titleStore;
        }

        /// <summary>
        /// Reloads the current page.
        /// </summary>
        /// <returns>True, if successful, or False, if something failed.</returns>
        public bool Reload()
        {
            // When the view is not live, the reload falls back to LoadURL with the cached Source,
            // and LoadURL's EnsureLive can rebuild a crashed view before loading.
            if (IsLive)
                WebViewNative.AweWebViewReload(webview);
            else
                return LoadURL(Source.ToString());
            return true;
        }

        /// <summary>
        /// Executes JavaScript code in the context of the current page (ignores any return values).
        /// </summary>
        /// <param name="javascript">The JavaScript code to execute.</param>
        /// <seealso cref="ExecuteJavascriptWithResult(String)"/>
        /// <seealso cref="ExecuteJavascriptWithResult(String, Int32)"/>
        public void ExecuteJavascript(string javascript) => ExecuteJavascript(javascript, string.Empty);

        /// <summary>
        /// Executes JavaScript code in the context of the target frame (ignores any return values).
        /// </summary>
        /// <param name="frameName">The name of the target frame to execute script, this can be an empty string to indicate the main frame.</param>
        /// <param name="javascript">The JavaScript code to execute.</param>
        /// <seealso cref="ExecuteJavascriptWithResult(String)"/>
        /// <seealso cref="ExecuteJavascriptWithResult(String, Int32)"/>
        public void ExecuteJavascript(string javascript, string frameName)
        {
            ValidateLive();
            WebViewNative.ExecuteJavascript(webview, javascript, frameName);
        }

        /// <summary>
        /// Execute JavaScript and return result (may throw a <see cref="System.TimeoutException"/>
        /// if the default 3 second timeout elapses without a response).
        /// </summary>
        /// <param name="javascript">The JavaScript code to execute.</param>
        /// <returns>The return value of the script, or JSValue.Undefined if no valid return value.</returns>
        /// <remarks>This method will return when the WebView receives a result (1-3ms) or timeout occurs (3 secs).</remarks>
        /// <seealso cref="ExecuteJavascript(String)"/>
        /// <seealso cref="ExecuteJavascript(String, String)"/>
        public JSValue ExecuteJavascriptWithResult(string javascript) =>
            ExecuteJavascriptWithResult(javascript, 0);

        /// <summary>
        /// Execute JavaScript and return result with a specific timeout (may throw a
        /// <see cref="System.TimeoutException"/> if the timeout elapses without a response).
        /// </summary>
        /// <param name="javascript">The JavaScript code to execute.</param>
        /// <param name="timeoutMs">The maximum amount of time (in milliseconds) to wait for a result.</param>
        /// <returns>The return value of the script, or JSValue.Undefined if no valid return value.</returns>
        /// <remarks>This method will return when the WebView receives a result or timeout occurs.</remarks>
        /// <seealso cref="ExecuteJavascript(String)"/>
        /// <seealso cref="ExecuteJavascript(String, String)"/>
        public JSValue ExecuteJavascriptWithResult(string javascript, int timeoutMs) =>
            ExecuteJavascriptWithResult(javascript, string.Empty, timeoutMs);

        /// <summary>
        /// Execute JavaScript and return result in a specific frame and with a specific timeout
        /// (may throw a <see cref="System.TimeoutException"/> if the timeout elapses
        /// without a response).
        /// </summary>
        /// <param name="javascript">The JavaScript code to execute.</param>
        /// <param name="frameName">The name of the target frame to execute script, this can be an empty string to indicate the main frame.</param>
        /// <param name="timeoutMs">The maximum amount of time (in milliseconds) to wait for a result.</param>
        /// <returns>The return value of the script, or JSValue.Undefined if no valid return value.</returns>
        /// <remarks>This method will return when the WebView receives a result (1-3ms) or timeout occurs (3 secs).</remarks>
        public JSValue ExecuteJavascriptWithResult(string javascript, string frameName, int timeoutMs)
        {
            ValidateLive();
            // The one- and two-argument overloads pass the main frame (empty name) and, for the
            // one-argument form, a timeout of 0.
            return WebViewNative.ExecuteJavascriptWithResult(webview, javascript, frameName, timeoutMs);
        }

        /// <summary>
        /// Call a JavaScript function (ignores any return values, see
        /// <see cref="SetObjectCallback(String, String, JSCallback)"/> for 
        /// return-value-capable callbacks).
        /// </summary>
        /// <param name="objectName">The target object (under the main-frame's Window object).</param>
        /// <param name="function">The target function name to call.</param>
        /// <param name="arguments">The arguments to pass to the function (can be empty).</param>
        /// <seealso cref="SetObjectCallback(String, String, JSCallback)"/>
        public void CallJavascriptFunction(string objectName, string function, params JSValue[] arguments) =>
            CallJavascriptFunction(objectName, function, string.Empty, arguments);

        /// <summary>
        /// Call a JavaScript function (ignores any return values,
        /// see <see cref="SetObjectCallback(String, String, JSCallback)"/> for
        /// return-value-capable callbacks).
        /// </summary>
        /// <param name="objectName">The target object (under the target frame's Window object).</param>
        /// <param name="function">The target function name to call.</param>
        /// <param name="frameName">The name of the target frame to call the function, this can be an empty string to indicate the main frame.</param>
        /// <param name="arguments">The arguments to pass to the function (can be empty).</param>
        /// <seealso cref="SetObjectCallback(String, String, JSCallback)"/>
        public void CallJavascriptFunction(string objectName, string function, string frameName, params JSValue[] arguments)
        {
            ValidateLive();
            // The arguments array is passed as given; an empty params list sends none.
            WebViewNative.CallJavascriptFunction(webview, objectName, function, frameName, arguments);
        }

        /// <summary>
        /// Create a JS object in the global window.
        /// </summary>
        /// <param name="objectName">The name of the object to create (must only contain alphanumeric characters
        /// or underscores).</param>
        public void CreateObject(string objectName)
        {
            ValidateLive();
            WebViewNative.CreateObject(webview, objectName);
        }

        /// <summary>
        /// Destroy a JS object in the global window.
        /// </summary>
        /// <param name="objectName">The name of the target object to destroy.</param>
        public void DestroyObject(string objectName)
        {
            ValidateLive();
            WebViewNative.DestroyObject(webview, objectName);
        }

        /// <summary>
        /// Set a JS object property.
        /// </summary>
        /// <param name="objectName">The name of the target object.</param>
        /// <param name="propertyName">The name of the target property
        /// (must only contain alphanumeric characters or underscores).</param>
        /// <param name="val">The new property value.</param>
        public void SetObjectProperty(string objectName, string propertyName, JSValue val)
        {
            ValidateLive();
            WebViewNative.SetObjectProperty(webview, objectName, propertyName, val);
        }

        /// <summary>
        /// Set a JS object callback.
        /// </summary>
        /// <param name="objectName">The name of the target object.</param>
        /// <param name="callbackName">The name of the target callback
        /// (must only contain alphanumeric characters or underscores).</param>
        /// <param name="callback">The callback handler, None to reset the callback handler to unset.</param>
        public void SetObjectCallback(string objectName, string callbackName, JSCallback callback)
        {
            // Registers with the native view first, then mirrors the handler under the
            // "object.callback" key used by OnJSCallback. Passing a handler again replaces the old
            // entry, and passing null only removes it.
            ValidateLive();
            WebViewNative.SetObjectCallback(webview, objectName, callbackName, callback);

            var callbackFullName = string.Format("{0}.{1}", objectName, callbackName);
            if (jsCallbacks.ContainsKey(callbackFullName))
                jsCallbacks.Remove(callbackFullName);
            if (callback != null)
                jsCallbacks.Add(callbackFullName, callback);
        }

        /// <summary>
        /// Cuts the current selection and copies it to the clipboard.
        /// </summary>
        public void Cut()
        {
            ValidateLive();
            WebViewNative.AweWebViewCut(webview);
        }

        /// <summary>
        /// Copies the current selection to the clipboard.
        /// </summary>
        public void Copy()
        {
            ValidateLive();
            WebViewNative.AweWebViewCopy(webview);
        }

        /// <summary>
        /// Copies the page's HTML to the clipboard.
        /// </summary>
        public void CopyHTML()
        {
            ValidateLive();
            awe_webview_copy_html(webview);
        }

        /// <summary>
        /// Copies the address of the link under the pointer to the clipboard.
        /// </summary>
        public void CopyLinkAddress()
        {
            ValidateLive();
            awe_webview_copy_link_address(webview);
        }

        /// <summary>
        /// Pastes the clipboard's contents into the webpage.
        /// </summary>
        public void Paste()
        {
            ValidateLive();
            WebViewNative.AweWebViewPaste(webview);
        }

        /// <summary>
        /// Selects all contents within the webpage.
        /// </summary>
        public void SelectAll()
        {
            ValidateLive();
            WebViewNative.AweWebViewSelectAll(webview);
        }

        /// <summary>
        /// Resets the <see cref="Zoom"/> property to 100%.
        /// </summary>
        /// <seealso cref="Zoom"/>
        public void ResetZoom() { ValidateLive(); Zoom = 100; }

        /// <summary>
        /// Retrieves the current zoom level for a particular site
        /// (zoom level may be linger after page is destroyed under specific circumstances).
        /// </summary>
        /// <param name="host">The host string.</param>
        /// <returns>The zoom percentage for the host.</returns>
        public int GetZoomForHost(string host)
        {
            ValidateLive();
            return WebViewNative.GetZoomForHost(webview, host);
        }

        /// <summary>
        /// Sets the URL filtering mode (can be used to set black-list or white-list mode).
        /// </summary>
        /// <param name="filteringMode">The URL filtering mode.</param>
        public void SetURLFilteringMode(URLFilteringMode filteringMode)
        {
            ValidateLive();
            // Filters added with AddURLFilter apply only once a mode has been chosen here.
            WebViewNative.AweWebViewSetUrlFilteringMode(webview, filteringMode);
        }

        /// <summary>
        /// Adds a URL filter that will allow us to filter out unwanted content.
        /// You must call <see cref="SetURLFilteringMode"/> to start using them.
        /// This method can be safely re-called with new filters at runtime.
        /// </summary>
        /// <param name="filter">The wildcard URL filter string.</param>
        public void AddURLFilter(string filter)
        {
            ValidateLive();
            WebViewNative.AddUrlFilter(webview, filter);
        }

        /// <summary>
        /// Clears all active URL filters.
        /// </summary>
        public void ClearAllURLFilters()
        {
            ValidateLive();
            WebViewNative.AweWebViewClearAllUrlFilters(webview);
        }

        /// <summary>
        /// Sets a HTTP definition that can be bound using rewrite rules.
        /// </summary>
        /// <param name="name">The name of the definition.</param>
        /// <param name="fields">The fields of the definition.</param>
        public void SetHeaderDefinition(string name, NameValueCollection fields)
        {
            ValidateLive();
            // Definitions are looked up by name. AddHeaderRewriteRule binds one to URLs matching a
            // wildcard rule, and RemoveHeaderRewriteRulesByDefinition removes every rule that uses
            // that name.
            WebViewNative.SetHeaderDefinition(webview, name, fields);
        }

        /// <summary>
        /// Adds a header rewrite rule - this allows us to bind different definitions
        /// to URLs through the use of wildcards.
        /// </summary>
        /// <param name="rule">The wildcard URL rule string.</param>
        /// <param name="name">The name of the target HTTP definition.</param>
        public void AddHeaderRewriteRule(string rule, string name)
        {
            ValidateLive();
            WebViewNative.AddHeaderRewriteRule(webview, rule, name);
        }

        /// <summary>
        /// Removes a rewrite rule by exact name.
        /// </summary>
        /// <param name="rule">The rewrite rule to remove.</param>
        public void RemoveHeaderRewriteRule(string rule)
        {
            ValidateLive();
            WebViewNative.RemoveHeaderRewriteRule(webview, rule);
        }

        /// <summary>
        /// Removes all rewrite rules that use a certain HTTP definition name.
        /// </summary>
        /// <param name="name">The definition name.</param>
        public void RemoveHeaderRewriteRulesByDefinition(string name)
        {
            ValidateLive();
            WebViewNative.RemoveHeaderRewriteRulesByDefinitionName(webview, name);
        }

        /// <summary>
        /// Requests to print the current web-page.
        /// </summary>
        public void Print()
        {
            ValidateLive();
            WebViewNative.AweWebViewPrint(webview);
        }

        /// <summary>
        /// Requests to retrieve information about the scrollable elements in the current
        /// page (such as their size and offset), you can obtain this data by handling the
        /// <see cref="ScrollDataReceived"/> event.
        /// </summary>
        public void RequestScrollData() =>RequestScrollData(string.Empty);

        /// <summary>
        /// Requests to retrieve information about the scrollable elements in the target
        /// frame (such as their size and offset), you can obtain this data by handling the
        /// <see cref="ScrollDataReceived"/> event.
        /// </summary>
        /// <param name="frameName">The name of the target frame, this can be an empty string to indicate the main frame. </param>
        public void RequestScrollData(string frameName)
        {
            ValidateLive();
            WebViewNative.RequestScrollData(webview, frameName);
        }

        /// <summary>
        /// Find the next occurrence of a certain string on the webpage.
        /// </summary>
        /// <param name="searchStr">The string to search for.</param>
        /// <remarks>Searches forward and case-insensitively by default.</remarks>
        public void Find(string searchStr) => Find(searchStr, true);

        /// <summary>
        /// Find the next occurrence of a certain string on the webpage.
        /// </summary>
        /// <param name="searchStr">The string to search for.</param>
        /// <param name="forward">Whether or not to search forward (set this to false to search in reverse).</param>
        public void Find(string searchStr, bool forward) => Find(searchStr, forward, false);

        /// <summary>
        /// Find the next occurrence of a certain string on the webpage.
        /// </summary>
        /// <param name="searchStr">The string to search for.</param>
        /// <param name="forward">Whether or not to search forward (set this to false to search in reverse).</param>
        /// <param name="caseSensitive">Whether or not this search should be case-sensitive.</param>
        public void Find(string searchStr, bool forward, bool caseSensitive)
        {
            // Each call starts a new search. Any active search is stopped with its selection
            // cleared, and a fresh request id from rand.Next() (a non-negative int) is sent with
            // the final flag false to mark a new search.
            ValidateLive();

            // if a search is already active, stop it before
            // we prepare for the new search
            if (findRequest != null) {
                StopFind(true);
            }

            // Find with a fresh search context
            findRequest = new FindRequest(rand.Next(), searchStr, caseSensitive);

            // Only the request id, text and case flag are kept in findRequest. The direction is
            // not stored, so FindNext states its own.
            WebViewNative.Find(webview, findRequest.GetRequestId(), searchStr,
                forward, caseSensitive, false);
        }

        /// <summary>
        /// Jumps to the next result from an active search, searching forward.
        /// </summary>
        public void FindNext() => FindNext(true);

        /// <summary>
        /// Jumps to the next result from an active search.
        /// </summary>
        /// <param name="forward">Whether or not to search forward (set this to false to search in reverse).</param>
        public void FindNext(bool forward)
        {
            ValidateLive();
            if (findRequest == null)
                return; // do nothing with the WebView	
            // Continues the stored search under the same request id with the final flag true, so
            // the view advances within the existing search.
            WebViewNative.Find(
                webview, findRequest.GetRequestId(),
                findRequest.GetSearchString(),
                forward,
                findRequest.IsCaseSensitive(),
                true);
        }

        /// <summary>
        /// Cancels a search in progress and clears the selection if specified.
        /// </summary>
        /// <param name="clearSelection">Whether or not to clear the selection.</param>
        public void StopFind(bool clearSelection)
        {
            // After the native stop, the request is dropped, so a later FindNext does nothing
            // until Find is called again.
            ValidateLive();

            // Stop the search, we cannot workwith the context after Stop find is called
            WebViewNative.AweWebViewStopFind(webview, clearSelection);

            findRequest = null;
        }

        /// <summary>
        /// Translates the current webpage.
        /// </summary>
        /// <param name="sourceLanguage">The source language.</param>
        /// <param name="targetLanguage">The target language.</param>
        /// <remarks>The WebCore needs to be updated during this operation.</remarks>
        public void TranslatePage(string sourceLanguage, string targetLanguage)
        {
            ValidateLive();
            // The translation needs WebCore to keep updating while it runs.
            WebViewNative.TranslatePage(webview, sourceLanguage, targetLanguage);
        }

        /// <summary>
        /// Activate or deactivate IME (Input Method Editor) components (for Panel OSR views).
        /// </summary>
        /// <param name="activate">Whether or not to activate the IME.</param>
        public void ActivateIME(bool activate)
        {
            ValidateLive();
            WebViewNative.AweWebViewActivateIme(webview, activate);
        }

        /// <summary>
        /// Set the IME composition.
        /// </summary>
        /// <param name="inputStr">The input string to use.</param>
        /// <param name="cursorPos">The cursor position.</param>
        /// <param name="targetStart">The start pos of target clause (-1 for no clause).</param>
        /// <param name="targetEnd">The end pos of target clause (-1 for no clause).</param>
        /// <remarks>This is called by the Awesomium plug-in to update
        /// the WebCore with the proper IME composition, it
        /// is usually not needed by users of the Awesomium plug-in
        /// from Unity. In general, this method is more useful for
        /// other backends.</remarks>
        public void SetIMEComposition(string inputStr, int cursorPos, int targetStart, int targetEnd)
        {
            ValidateLive();
            WebViewNative.SetImeComposition(webview, inputStr, cursorPos, targetStart, targetEnd);
        }

        /// <summary>
        /// Confirm the current IME composition.
        /// </summary>
        /// <remarks>This is called by the Awesomium plug-in to update the WebCore with the proper IME composition,
        /// it is usually not needed by users of the Awesomium plug-in from Unity. In general, this method
        /// is more useful for other backends.</remarks>
        /// <param name="inputStr">The input string to use.</param>
        public void ConfirmIMEComposition(string inputStr)
        {
            ValidateLive();
            WebViewNative.ConfirmImeComposition(webview, inputStr);
        }

        /// <summary>
        /// Cancel the current IME composition.
        /// </summary>
        public void CancelIMEComposition()
        {
            ValidateLive();
            WebViewNative.AweWebViewCancelImeComposition(webview);
        }

        /// <summary>
        /// Requests to copy the image at position (x, y) to the clipboard.
        /// </summary>
        /// <param name="x">An absolute X position.</param>
        /// <param name="y">An absolute Y position.</param>
        public void CopyImageAt(int x, int y)
        {
            ValidateLive();
            WebViewNative.AweWebViewCopyImageAt(webview, x, y);
        }

        /// <summary>
        /// Saves the current view to a PNG file. It will not attempt to preserve
        /// transparency.
        /// </summary>
        /// <param name="filePath">The file name (will be overwritten if it exists).</param>
        /// <remarks>The render is trigged by the call to this method, that means two
        /// renders will occur in the pipeline. One for the view and another from the
        /// call to this method. If you don't refresh regularly, please call
        /// <see cref="WebCore.Update()"/>
        /// before saving the image, this will update the view and allow you to capture
        /// any recent changes that may not have reached the image buffers due to
        /// a lack of an update, this will require two update calls to WebCore.</remarks>
        public bool SaveToPNG(string filePath) => SaveToPNG(filePath, false);

        /// <summary>
        /// Saves the current view to a PNG file.
        /// </summary>
        /// <param name="filePath">The file name (will be overwritten if it exists).</param>
        /// <param name="preserveTransparency">Whether or not to save transparency in the PNG.</param>
        /// <remarks>The render is trigged by the call to this method, that means two
        /// renders will occur in the pipeline. One for the view and another from the
        /// call to this method. If you don't refresh regularly, please call
        /// <see cref="WebCore.Update()"/>
        /// before saving the image, this will update the view and allow you to capture
        /// any recent changes that may not have reached the image buffers due to
        /// a lack of an update, this will require two update calls to WebCore.</remarks>
        public bool SaveToPNG(string filePath, bool preserveTransparency)
        {
            // The screenshot is a fresh render taken at call time. A null render buffer makes the
            // method return false instead of throwing.
            ValidateLive();
            Awesomium.Mono.RenderBuffer result = WebViewNative.GetRenderBuffer(webview);
            return result != null && result.SaveToPNG(filePath, preserveTransparency);
        }

        /// <summary>
        /// Saves the current view to a JPEG file.
        /// </summary>
        /// <param name="filePath">The file name (will be overwritten if it exists).</param>
        /// <param name="quality">The quality (between 0 and 100, higher numbers means higher quality).</param>
        /// <remarks>The render is trigged by the call to this method, that means two
        /// renders will occur in the pipeline. One for the view and another from the
        /// call to this method. If you don't refresh regularly, please call
        /// <see cref="WebCore.Update()"/>
        /// before saving the image, this will update the view and allow you to capture
        /// any recent changes that may not have reached the image buffers due to
        /// a lack of an update, this will require two update calls to WebCore.</remarks>
        public bool SaveToJPEG(string filePath, int quality)
        {
            ValidateLive();
            // The range check is inclusive: 0 and 100 are accepted and 101 throws before any
            // render is taken.
            if (quality < 0 || quality > 100)
                throw new ArgumentOutOfRangeException("quality", "Valid range is 0 to 100.");
            Awesomium.Mono.RenderBuffer result = WebViewNative.GetRenderBuffer(webview);
            return result != null && result.SaveToJPEG(filePath, quality);
        }

        /// <summary>
        /// Start blocking input (for all input types).
        /// </summary>
        /// <returns>An InputController that allows you to inject
        /// input events during blocking.</returns>
        public InputController DeferInput() {
            // Blocks all input on the one shared controller and returns that same instance, so
            // repeated calls hand out the same controller.
            ValidateLive();
            input.Block();
            return input;
        }

        /// <summary>
        /// Start blocking specific input (for the specified input types).
        /// </summary>
        /// <param name="input">The flags of the input types to capture.</param>
        /// <returns>An InputController that allows you to inject
        /// input events during blocking.</returns>
        public InputController DeferInput(ViewInput input) {
            ValidateLive();
            // The parameter hides the field here, hence this.input. Only the flagged input kinds
            // are blocked.
            this.input.Block(input);
            return this.input;
        }
        
        /// <summary>
        /// Unfocuses this view - i.e. tells the host that the page does not have user focus.
        /// </summary>
        /// <remarks>Call <see cref="Focus"/> to gain focus.</remarks>
        public void Unfocus() {
            ValidateLive();
            // The public forms add ValidateLive in front of the protected focus helpers.
            UnfocusView();
        }

        /// <summary>
        /// Focuses this control (i.e tells the host that the page has focus.
        /// </summary>
        public void Focus() {
            ValidateLive();
            FocusView();
        }

        #endregion

        #region Private & Protected Properties
        /// <summary>
        /// Native view handle. IntPtr.Zero means no view exists yet or the view was disposed, and
        /// Dispose uses that as its already-done flag.
        /// </summary>
        private IntPtr webview;

        internal IntPtr GetNativeHandle() {
            return webview;
        }

        private void SetNativeHandle(IntPtr value) {
            webview = value;
        }

        /// <summary>
		/// Gets or sets the handle to the native webview.
		/// </summary>        
		IntPtr IWebViewHost.Instance
		{
			// Lets the WebCore side read and replace the native handle through the host interface.
			get { return GetNativeHandle(); }
			set { SetNativeHandle(value); }
		}

        protected bool IsLive {
            // Recomputed on every read from the enabled state, the handle and the crash flag.
            // Nothing caches it.
            get { return attemptInstantiation(); }
        }

        protected static bool IsDesignerHosted {
            // Treated as designer-hosted whenever running in the editor, which turns ValidateLive
            // into a no-op there.
            get { return Application.isEditor; }
        }

        internal bool IsCrashedView() {
            // EnsureLive rebuilds a view only when this is true: a handle still exists and a crash
            // was reported.
            return webview != IntPtr.Zero && IsCrashed;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets whether or not this view is for viewing source code.
        /// </summary>
        public virtual bool IsSourceView {
            // Passed to WebCore.CreateWebView. When true, OnLoadCompleted always titles the view
            // with its URL.
            get { return false; }
        }

        /// <summary>
        /// Gets or sets if this WebTexture is focused and currently
        /// receiving input (used to purposefully focus the input on
        /// only one WebTexture among many). A WebTexture's IsFocused
        /// is in sync with the state of its underlying awe_webview.
        /// </summary>
        public bool IsFocused {
            get { return isFocused; }
            internal set {
                // PropertyChanged is raised only when the value changes, so repeated focus calls
                // stay quiet.
                if (isFocused == value) return;
                isFocused = value;

                RaisePropertyChanged("IsFocused");
            }
        }

        /// <summary>
		/// Gets or sets if bit-blit operations are queued for this view.
		/// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool IsDirty {
            // When the view is not live, the cached flag is returned. With auto-update off it is
            // refreshed from the native flag on each read; with auto-update on it relies on the
            // host pushing changes through SetIsDirty.
            get {
                if (!IsLive) {
                    return isDirty;
                }

                if (!WebCore.IsAutoUpdateEnabled) {
                    isDirty = awe_webview_is_dirty(webview);
                }

                return isDirty;
            }
            internal set {
                // Returns early only when the flag is already false and stays false. Setting true
                // raises IsDirty, DirtyBounds and IsDirtyChanged on every call, even when it was
                // already true.
                if (isDirty == false && isDirty == value)
                    return;

                isDirty = value;

                RaisePropertyChanged("IsDirty");
				RaisePropertyChanged("DirtyBounds");
                OnIsDirtyChanged(this, EventArgs.Empty);
            }
        }
		
		/// <summary>
		/// Sets if the WebView is currently resizing (asynchronously).
		/// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool IsResizing {
            // Reads native state on every access and reports false when no live view exists.
            get { return IsLive ? WebViewNative.AweWebViewIsResizing(webview): false; }
        }

        /// <summary>
		/// Gets if the WebView is loading.
		/// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool IsLoadingPage
        {
            get { return IsLive ? WebViewNative.AweWebViewIsLoadingPage(webview) : false; }
        }

        /// <summary>
		/// Gets if the WebView is currently in the process of navigating to a new URL.
		/// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool IsNavigating
        {
            get { return isNavigating; }
            // The setter raises PropertyChanged only on a real change. OnBeginNavigation sets it
            // and OnLoadCompleted and OnCrashed clear it.
            protected set {
                if (isNavigating == value)
                    return;
                
                isNavigating = value;

                RaisePropertyChanged("IsNavigating");
            }
        }

        /// <summary>
		/// Gets the current title of the WebView.
		/// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        public string Title
        {
            get { return title; }
            protected set {
                // string.Compare with ignoreCase false is a case-sensitive comparison, so a title
                // that differs only in letter case still counts as a change; null equals null.
                if (string.Compare(title, value, false) == 0)
                    return;

                title = value;

                RaisePropertyChanged("Title");
            }
        }

        /// <summary>
        /// Cleared at each navigation start and set when the page reports a title. OnLoadCompleted
        /// falls back to the URL as title when it is still false.
        /// </summary>
        public bool HasTitle {
            get { return hasTitle; }
            private set {
                if (hasTitle == value)
                    return;

                hasTitle = value;

                RaisePropertyChanged("HasTitle");
            }
        }

        /// <summary>
		/// Gets the dirty bounds rectangle (calling this will clear the current bounds rectangle
		/// and reset the dirty state).
		/// </summary>
        [Browsable(false)]
        public AweRect DirtyBounds
        {
            get {
                if (!IsLive)
                    return AweRect.Empty;

                // The native rectangle is copied field by field into a new AweRect. Without a live
                // view, AweRect.Empty is returned and nothing is cleared.
                var result = WebViewNative.AweWebViewGetDirtyBounds(webview);

                var retRect = new AweRect() {
                                X = result.X,
                                Y = result.Y,
                                Width = result.Width,
                                Height = result.Height
                            };
                return retRect;
            }
        }

        /// <summary>
		/// Count of pages available in back history buffer (WebView might need to
		/// finish navigation before this updates).
		/// </summary>
        [DefaultValue(0)]
        [Browsable(false)]
        public int HistoryBackCount
        {
            get {
                // Returns 0 without a live view, and otherwise the native count, which can lag
                // behind navigation.
                return IsLive ? WebViewNative.AweWebViewGetHistoryBackCount(webview) : 0;
            }
        }

        /// <summary>
		/// Count of pages available in forward history buffer (WebView might need to
		/// finish navigation before this updates).
		/// </summary>
        [DefaultValue(0)]
        [Browsable(false)]
        public int HistoryForwardCount
        {
            get {
                return IsLive ? WebViewNative.AweWebViewGetHistoryForwardCount(webview) : 0;
            }
        }

        /// <summary>
		/// Gets the current text (tool-tip string) under the mouse. This string is
		/// usually used to represent the "title" attribute of an anchor link.
		/// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        public string ToolTip
        {
            get { return toolTip; }
            protected set {
                // Same case-sensitive change check as Title. Only a different text raises the
                // notification.
                if (string.Compare(toolTip, value, false) == 0)
                    return;

                toolTip = value;

                RaisePropertyChanged("ToolTip");
            }
        }

        /// <summary>
        /// Gets whether the page has keyboard focus.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool HasKeyboardFocus
        {
            get {
                // Reports false whenever the view is not live, whatever the cached value.
                // OnKeyboardFocusChanged keeps the cache current.
                return IsLive ? keyboardFocus : false;
            }
            protected set {
                if (keyboardFocus == value)
                    return;
                keyboardFocus = value;
                RaisePropertyChanged("HasKeyboardFocus");
            }
        }

        /// <summary>
		/// Gets whether the mouse is hovering over a link on the page.
		/// This will usually be set to false when the link is no-longer
		/// being hovered / the mouse has left the link area.
		/// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool HasTargetURL
        {
            // True only for a live view with a non-empty target URL, so an empty string from the
            // page counts as "no link".
            get { return IsLive && !string.IsNullOrEmpty(targetURL); }
        }

        /// <summary>
        /// Gets the current target URL.
        /// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        public string TargetURL
        {
            get { return targetURL; }
            protected set {
                // A change raises both TargetURL and HasTargetURL, because HasTargetURL is derived
                // from it.
                if (string.Compare(targetURL, value, false) == 0)
                    return;

                targetURL = value;

                RaisePropertyChanged("TargetURL");
                RaisePropertyChanged("HasTargetURL");
            }
        }

        /// <summary>
		/// Gets or sets whether or not this WebView has crashed.
		/// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool IsCrashed {
            get { return isCrashed; }
            // Set by OnCrashed and cleared by EnsureLive after a rebuild. While true, IsLive is
            // false and most calls fail.
            protected set {
                if (isCrashed == value)
                    return;

                isCrashed = value;

                RaisePropertyChanged("IsCrashed");
            }
        }

        /// <summary>
		/// Gets the last page contents sent by the host (for source views, this is the
		/// source code-contents).
		/// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        public string PageContents
        {
            get { return pageContents; }
            protected set {
                // Cleared to an empty string when a page begins loading and filled when contents
                // arrive.
                if (string.Compare(pageContents, value, false) == 0)
                    return;
                pageContents = value;

                RaisePropertyChanged("PageContents");
            }
        }

        /// <summary>
		/// Gets or sets if the DOM is ready to be queried/scripted (only valid for HTML content).
		/// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool IsDomReady
        {
            // Reports false without a live view. Reset when loading begins and set true when the
            // DOM ready event arrives.
            get { return IsLive ? isDomReady : false; }
            protected set {
                if (isDomReady == value)
                    return;

                isDomReady = value;

                RaisePropertyChanged("IsDomReady");
            }
        }

        /// <summary>
		/// Gets if a selection exists within this WebView.
		/// </summary>        
		[DefaultValue(false)]
        [Browsable(false)]
        public bool HasSelection
        {
            // Compares against Selection.Empty, so any other selection value counts as a
            // selection.
            get { return IsLive ? selection != Selection.Empty : false; }
        }

        /// <summary>
		/// Gets selection information (if any exists)
		/// </summary>
        [Browsable(false)]
        public Selection Selection
        {
            get { return selection; }
            internal set {
                // Raises SelectionChanged before the property notifications, and only when the
                // value differs under Selection's equality.
                if (selection == value)
                    return;

                selection = value;
                OnSelectionChanged(this, new WebSelectionEventArgs(value));

                RaisePropertyChanged("Selection");
                RaisePropertyChanged("HasSelection");
            }
        }

        /// <summary>
		/// Gets the InputController for this WebView instance.
		/// </summary>
        [Browsable(false)]
        public InputController InputController {
            // Same instance that DeferInput blocks and returns; null after destroyView.
            get { return input; }
        }

        /// <summary>
		/// Gets the last received context data (from the onShowContextMenu
		/// callback).
		/// </summary>
        [Browsable(false)]
        public WebViewContext LatestContextData
        {
            // Replaced with new data on every context menu event; null after destroyView.
            get { return latestContext; }
        }

        #endregion

        #region IWebControl Properties

        /// <summary>
        /// Stores the size and defers the native resize to Update through resizeRequired. Setting
        /// the same value does nothing.
        /// </summary>
        public int Width
        {
            get { return width; }
            set
            {
                if (width == value)
                    return;

                width = value;
                resizeRequired = true;
                RaisePropertyChanged("Width");
            }
        }

        /// <summary>
        /// Same deferred-resize rule as Width.
        /// </summary>
        public int Height
        {
            get { return height; }
            set
            {
                if (height == value)
                    return;

                height = value;
                resizeRequired = true;
                RaisePropertyChanged("Height");
            }
        }

        /// <summary>
        /// Enables/disables auto-updating of the WebView
        /// and auto-marking it as dirty (only in UI composite
        /// controls; it is forced <code>false</code> and has
        /// no affect for other applications of the WebView).
        /// This is an <c>internal</c> property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool SelfUpdate
        {
            // Always reads false, and assignments are ignored.
            get { return false; }
            set { }
        }

        /// <summary>
		/// Gets or sets whether or not to update the WebView 
		/// object internally (call <see cref="Render"/> to do this manually).
		/// </summary>
        [Browsable(false)]
        public bool IsRendering {
            get { return isRendering; }
            set {
                // Assignments made while no live view exists are dropped, so the property cannot
                // be preset before Start.
                if (!IsLive)
                    return;
                if (isRendering == value)
                    return;

                if (value)
                    WebViewNative.AweWebViewResumeRendering(webview);
                else
                    WebViewNative.AweWebViewPauseRendering(webview);

                isRendering = value;
                RaisePropertyChanged("IsRendering");
            }
        }

        /// <summary>
		/// Gets or sets whether or not to keep the WebView surface background transparent (only works in
		/// conjunction with UI composite controls, has no affect when used
		/// elsewhere).
		/// </summary>
        [Description("Gets or sets if pages should be rendered with transparency preserved.")]
        [DefaultValue(false)]
        [Category("Appearance")]
        public bool IsTransparent {
            // When live, the getter refreshes the cache from the view. Otherwise it returns the
            // cached value, which loadInitialURL applies once the view exists.
            get {
                if (IsLive)
                    isTransparent = WebViewNative.AweWebViewIsTransparent(webview);
                return isTransparent;
            }
            set {
                if (isTransparent == value)
                    return;

                // Stored as value && !flushAlpha. With the default FlushAlpha of true, setting
                // true stores false, so FlushAlpha must be turned off first for transparency to
                // stick.
                isTransparent = value && !flushAlpha;

                RaisePropertyChanged("IsTransparent");

                if (!IsLive)
                    return;

                WebViewNative.AweWebViewSetTransparent(webview, isTransparent);
            }
        }

        /// <summary>
        /// Gets or sets whether the alpha channel is flushed to completely opaque
        /// values during rendering.
        /// </summary>
        [Description("Gets or sets if we should flush the alpha channel to completely opaque values, during rendering.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool FlushAlpha {
            get { return flushAlpha; }
            // Stored as value && !IsTransparent, the mirror of the IsTransparent rule. While the
            // page is transparent, turning this on stores false.
            set {
                if (flushAlpha == value)
                    return;

                flushAlpha = value && !IsTransparent;

                RaisePropertyChanged("FlushAlpha");
            }
        }

        /// <summary>
        /// Gets or sets the current zoom percentage used to render the webpage.
        /// </summary>
        /// <remarks>Some aspects of page presentation do not resize with the
        /// zoom factor. For example, the page's viewport (resolution) will not
        /// change just because a page was zoomed in. An exception to this is
        /// anchor elements, these will properly jump/navigate to their positions
        /// in the zoomed page.</remarks>        
        [Description("Gets or sets the zoom factor (page percentage).")]
        [DefaultValue(100)]
        [Category("Appearance")]
        public int Zoom {
            // When live, the getter refreshes the cache from the view, so the setter's change
            // check below compares against the last value read or written.
            get {
                if (IsLive)
                    zoom = WebViewNative.AweWebViewGetZoom(webview);
                return zoom;
            }
            set {
                if (zoom == value)
                    return;

                // The range is inclusive: 10 and 500 are accepted, and 5 or 501 throws before the
                // cache changes.
                if (value < 10 || value > 500)
                    throw new ArgumentOutOfRangeException("Zoom", "Valid range is from 10 to 500.");

                zoom = value;

                // Without a live view, the value is only cached, and no PropertyChanged is raised
                // on that path.
                if (!IsLive)
                    return;

                if (value == 100)
                    WebViewNative.AweWebViewResetZoom(webview);
                else
                    WebViewNative.AweWebViewSetZoom(webview, value);
                RaisePropertyChanged("Zoom");
            }
        }

        static Uri CreateValidURL(Uri uri) {
            if (uri != null) {
                if (!uri.IsAbsoluteUri)
                    return new Uri("http://" + uri.ToString());
            } else {
                return new Uri("about:blank");
            }
            return uri;
        }

        [Description("Gets or sets the current URL presented by this WebControl.")]
        [DefaultValue((string)null)]
        [Category("Data")]
        public Uri Source {
            // When live, each read fetches and normalizes the view's current URL and caches it.
            // Otherwise the cached source is returned unchanged.
            get {
                if (!IsLive)
                    return source;
                source = CreateValidURL(new Uri(WebViewNative.GetUrl(webview)));
                return source;
            }
            set {
                // The value is normalized first, so null becomes about:blank. It loads at once
                // only when live. Before Start it is just stored, and Start replaces it whenever
                // initialURL parses.
                source = CreateValidURL(value);
                
                if (!IsLive)
                    return;

                LoadURL(source.ToString());
            }
        }

        /// <summary>
		/// Gets or sets the granularity of gathered navigation information.
		/// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the navigation info level.")]
        [DefaultValue(typeof(NavigationInfo), "Verbose")]
        public NavigationInfo NavigationInfo {
            // Read by the navigation and crash handlers. They compare with >=, so the placeholder
            // titles depend on the enum's ordering.
            get { return navigationInfo; }
            set {
                if (navigationInfo == value)
                    return;

                navigationInfo = value;

                RaisePropertyChanged("NavigationInfo");
            }
        }
        #endregion

        private void OnVisibleChanged(object sender, System.EventArgs e) {
            this.RaisePropertyChanged("Enabled");
        }

        #region Interface Implementation

        /// <summary>
        /// Host-side path for dirty notifications. It goes through the IsDirty setter, which raises
        /// IsDirtyChanged.
        /// </summary>
        void IWebViewHost.SetIsDirty(bool isDirty) {
            IsDirty = isDirty;
        }
		#endregion

        #region IWebViewEventHandler Members

        void IWebViewEventHandler.OnIsDirtyChanged(EventArgs e)
        {
            // nothing.
        }

        void IWebViewEventHandler.OnBeginLoading(BeginLoadingEventArgs e)
        {
            // The first load to begin enables pixel copying in Update. DOM state and contents are
            // reset because they belong to the previous page.
            renderingEnabled = true;

            IsDomReady = false;
            PageContents = string.Empty;

            // Loading state, URL and zoom are read from native on demand, so they are announced as
            // changed without a cached value.
            RaisePropertyChanged("IsLoadingPage");
            RaisePropertyChanged("Source");
            RaisePropertyChanged("Zoom");

            OnBeginLoading(this, e);
        }

        void IWebViewEventHandler.OnBeginNavigation(BeginNavigationEventArgs e)
        {
            HasTitle = false;

            // An empty URL only sets the "Error" title (at Normal or higher) and returns.
            // IsNavigating stays unchanged and BeginNavigation is not raised.
            if (string.IsNullOrEmpty(e.Url)) {
                if (NavigationInfo >= NavigationInfo.Normal) {
                    Title = "Error";
                }
                return;
            }

            // The reported URL is cached without CreateValidURL, and the Source getter normalizes
            // later reads.
            source = new Uri(e.Url);

            if (NavigationInfo == NavigationInfo.Verbose) {
                Title = "Navigating...";
            }

            IsNavigating = true;

            RaisePropertyChanged("IsLoadingPage");
            RaisePropertyChanged("Source");

            OnBeginNavigation(this, e);
        }

        void IWebViewEventHandler.OnCursorChanged(ChangeCursorEventArgs e) {
            OnCursorChanged(this, e);
        }

        void IWebViewEventHandler.OnKeyboardFocusChanged(ChangeKeyboardFocusEventArgs e)
        {
            // Updates the cache before the public event, so handlers see the new HasKeyboardFocus
            // value.
            HasKeyboardFocus = e.IsFocused;
            OnKeyboardFocusChanged(this, e);
        }

        void IWebViewEventHandler.OnTargetUrlChanged(UrlEventArgs e)
        {
            TargetURL = e.Url;

            // HasTargetURL is announced even when the target URL did not change and the setter
            // raised nothing.
            RaisePropertyChanged("HasTargetURL");

            OnTargetUrlChanged(this, e);
        }

        void IWebViewEventHandler.OnToolTipChanged(ChangeToolTipEventArgs e)
        {
            ToolTip = e.ToolTip;

            OnToolTipChanged(this, e);
        }

        void IWebViewEventHandler.OnDomReady(System.EventArgs e)
        {
            // The flag is set before DomReady is raised, so handlers see IsDomReady true. Deferred
            // binding invokes run after the public handlers.
            IsDomReady = true;

            OnDomReady(this, EventArgs.Empty);

            jsBindings.FlushDeferredInvokes();
        }

        void IWebViewEventHandler.OnLoadCompleted(System.EventArgs e)
        {
            RaisePropertyChanged("IsLoadingPage");
            RaisePropertyChanged("Source");
            RaisePropertyChanged("Zoom");

            // Navigation ends here. When the page never reported a title, or this is a source
            // view, the title falls back to the absolute URL, read after handlers have run.
            IsNavigating = false;

            OnLoadCompleted(this, EventArgs.Empty);

            if (this.IsSourceView || !HasTitle) {
                this.Title = this.Source.AbsoluteUri;
            }
        }

        void IWebViewEventHandler.OnPageContentsReceived(GetPageContentsEventArgs e)
        {
            // Contents are cached before the event, so handlers can read PageContents.
            PageContents = e.Contents;

            RaisePropertyChanged("Source");

            OnPageContentsReceived(this, e);
        }

        void IWebViewEventHandler.OnOpenExternalLink(OpenExternalLinkEventArgs e)
        {
            OnOpenExternalLink(this, e);
        }

        void IWebViewEventHandler.OnPluginCrashed(PluginCrashedEventArgs e) {
            OnPluginCrashed(this, e);
        }

        void IWebViewEventHandler.OnTitleReceived(ReceiveTitleEventArgs e)
        {
            // titleStore keeps the reported title so Stop and OnDownload can restore it. HasTitle
            // stops OnLoadCompleted from replacing it with the URL.
            titleStore = e.Title;
            Title = e.Title;
            this.HasTitle = true;

            OnTitleReceived(this, e);
        }

        void IWebViewEventHandler.OnMove(MoveEventArgs e)
        {
            OnMove(this, e);
        }

        void IWebViewEventHandler.OnDownload(UrlEventArgs e)
        {
            OnDownload(this, e);
            // Puts back the last reported title after handlers run, replacing any placeholder set
            // when the navigation began.
            Title = titleStore;
        }

        void IWebViewEventHandler.OnCrashed(System.EventArgs e)
        {
            // Once IsCrashed is true, IsLive turns false. The next Load call rebuilds the view
            // through EnsureLive, while ValidateLive calls throw until then.
            if (NavigationInfo >= NavigationInfo.Normal) {
                Title = "Crashed!";
            }
            IsCrashed = true;
            IsNavigating = false;

            OnCrashed(this, EventArgs.Empty);
        }

        void IWebViewEventHandler.OnSelectLocalFiles(SelectLocalFilesEventArgs e)
        {
            // After handlers run, the native chooser is always answered. With multiple selection
            // on, each file is sent in its own call; otherwise only the first is sent.
            OnSelectLocalFiles(this, e);
            // chances are, an empty string will kill the transaction.
            // we need to make sure we got a valid return for this.
            if (!e.Cancel && (e.SelectedFiles != null) && (e.SelectedFiles.Length > 0)) {
                if (e.SelectMultipleFiles) {
                    foreach (string file in e.SelectedFiles) {
                        WebViewNative.ShowFileChooser(webview, file);
                    }
                } else {
                    WebViewNative.ShowFileChooser(webview, e.SelectedFiles[0]);
                }
            } else {
                // A cancelled or empty selection is answered with an empty string, so the chooser
                // still completes.
                WebViewNative.ShowFileChooser(webview, string.Empty);
            }
        }

        void IWebViewEventHandler.OnScrollDataReceived(ScrollDataEventArgs e) {
            OnScrollDataReceived(this, e);
        }

        void IWebViewEventHandler.OnJSConsoleMessageAdded(JSConsoleMessageEventArgs e) {
            OnJSConsoleMessageAdded(this, e);
        }

        void IWebViewEventHandler.OnFindResultsReceived(GetFindResultsEventArgs e) {
            OnFindResultsReceived(this, e);
        }

        void IWebViewEventHandler.OnSelectionChanged(WebSelectionEventArgs e) {
            // Goes through the Selection setter, which raises SelectionChanged only on a real
            // change.
            this.Selection = e.Selection;
        }

        void IWebViewEventHandler.OnImeUpdated(UpdateImeEventArgs e) {
            OnImeUpdated(this, e);
        }

        void IWebViewEventHandler.OnContextMenu(ContextMenuEventArgs e)
        {
            // The context data is refreshed before handlers run, so LatestContextData matches the
            // event they receive.
            latestContext.Update(e);
            OnContextMenu(this, e);
        }

        void IWebViewEventHandler.OnLoginRequest(LoginRequestEventArgs e)
        {
            // After handlers run, the login is answered with the same request id: credentials from
            // the event args, or a cancel when Cancel was set.
            OnLoginRequest(this, e);
            if (!e.Cancel) {
                WebViewNative.Login(webview, e.GetRequestId(), e.Username, e.Password);
            } else {
                WebViewNative.AweWebViewCancelLogin(webview, e.GetRequestId());
            }
        }

        void IWebViewEventHandler.OnHistoryChanged(ChangeHistoryEventArgs e)
        {
            // The counts are read from native on demand, so both are announced before the public
            // event.
            RaisePropertyChanged("HistoryBackCount");
            RaisePropertyChanged("HistoryForwardCount");

            OnHistoryChanged(this, e);
        }

        void IWebViewEventHandler.OnResizeComplete(ResizeEventArgs e)
        {
            OnResizeComplete(this, e);
            // Calls this component's Update directly, so a pending resize and any dirty pixels are
            // handled now instead of on the next frame.
            this.Update();
        }

        void IWebViewEventHandler.OnJavascriptDialog(JavascriptDialogEventArgs e)
        {
            OnJavascriptDialog(this, e);
            // After handlers run, the dialog is closed with their Cancel flag and prompt text, but
            // only while the view is still live.
            if (IsLive) WebViewNative.CloseJavascriptDialog(webview, e.GetDialogId(), e.Cancel, e.Prompt);
        }

        ResourceResponse IWebViewEventHandler.OnResourceRequest(ResourceRequestEventArgs e)
        {
            // Returns the subscribers' response, and null when there are none or they return null.
            if (ResourceRequest != null) {
                ResourceResponse response = OnResourceRequest(this, e);
                if (response != null) {
                    return response;
                }
            }
            return null;
        }

        void IWebViewEventHandler.OnResourceResponse(ResourceResponseEventArgs e)
        {
            OnResourceResponse(this, e);
        }

        void IWebViewEventHandler.OnJSCallback(JSCallbackEventArgs e)
        {
            // Builds the same "object.callback" key that SetObjectCallback stores. Names with no
            // registered handler are ignored.
            var callbackFullName = string.Format("{0}.{1}", e.ObjectName, e.CallbackName);
            if (jsCallbacks.ContainsKey(callbackFullName)) {
                jsCallbacks[callbackFullName](this, e);
            }
        }

        #endregion

        #region IWebControl Implementation
        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event with the provided property name.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Single path for property notifications. Every setter and handler above calls it with
            // the property name.
            OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null) PropertyChanged(sender, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void IDisposable.Dispose() {
            // Goes through Close, so disposing also raises PropertyChanged for Enabled.
            this.Close();
        }
        #endregion
    }
}
