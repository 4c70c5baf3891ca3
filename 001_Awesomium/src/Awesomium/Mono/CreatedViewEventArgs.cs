/*
 * Hands event handlers a newly created web view, which is fixed at construction and read-only.
 */
#region Using Directives

using System;
#endregion

namespace Awesomium.Mono {
    /// Event data passed to a WebViewEventHandler<CreatedViewEventArgs>.
    public class CreatedViewEventArgs : EventArgs {

        IWebView newView;

        /// Used internally to construct the event data.
        internal CreatedViewEventArgs(IWebView v) {
            // The view is stored as given; because the constructor is internal, only this assembly
            // builds these event args.
            this.newView = v;
        }
    
        /// The newly-created WebView instance.
        public IWebView NewView {
            get { return newView; }
        }
    }
}
