/*
 * Starts, updates and shuts down the native browser core and keeps the views created through it.
 * Initialize adds the WebCoreHelperInstance object whose helper calls Update on a timer; with
 * auto-update on, Update passes each view's native dirty flag to the view.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Awesomium.Mono;
using WebViewBridge;
using UnityEngine;

namespace Awesomium.Unity {
    /// Settings read when the core starts.
    public class WebCoreConfig {
        public bool SaveCacheAndCookies { get; set; }
    }

    public static class WebCore {
        const string Library = "@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium";

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        static extern void awe_webcore_initialize(bool saveCacheAndCookies);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        static extern void awe_webcore_shutdown();

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        static extern void awe_webcore_update();

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr awe_webcore_create_webview(int width, int height, bool viewSource);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        static extern void awe_webview_destroy(IntPtr webview);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool awe_webview_is_dirty(IntPtr webview);

        static readonly List<IWebViewHost> views = new List<IWebViewHost>();

        static WebCore() {
            IsAutoUpdateEnabled = true;
            AutoUpdatePeriod = 20;
            HomeURL = "about:blank";
        }

        public static bool IsRunning { get; private set; }

        public static bool IsAutoUpdateEnabled { get; set; }

        /// Milliseconds between two updates by the helper.
        public static int AutoUpdatePeriod { get; set; }

        public static string HomeURL { get; set; }

        public static event CreatedViewEventHandler CreatedView;

        public static void Initialize(WebCoreConfig config) {
            if (IsRunning)
                return;
            awe_webcore_initialize(config.SaveCacheAndCookies);
            IsRunning = true;

            GameObject helper = new GameObject("WebCoreHelperInstance");
            helper.AddComponent<WebCoreHelper>();
        }

        public static void Shutdown() {
            if (!IsRunning)
                return;
            awe_webcore_shutdown();
            IsRunning = false;
        }

        public static void Update() {
            if (!IsRunning)
                return;
            awe_webcore_update();
            if (IsAutoUpdateEnabled) {
                foreach (IWebViewHost view in views.ToArray())
                    if (view.Instance != IntPtr.Zero)
                        view.SetIsDirty(awe_webview_is_dirty(view.Instance));
            }
        }

        internal static IntPtr CreateWebView(int width, int height, WebTexture host, bool isSourceView) {
            if (!IsRunning)
                Initialize(new WebCoreConfig());
            IntPtr webview = awe_webcore_create_webview(width, height, isSourceView);
            views.Add(host);
            return webview;
        }

        internal static void DestroyingView(WebTexture host) {
            views.Remove(host);
            IntPtr webview = host.GetNativeHandle();
            if (webview != IntPtr.Zero)
                awe_webview_destroy(webview);
        }

        internal static void OnNewWebView(CreatedViewEventArgs e) {
            if (CreatedView != null) CreatedView(null, e);
        }
    }
}
