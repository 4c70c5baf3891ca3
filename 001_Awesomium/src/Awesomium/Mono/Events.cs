/*
 * Defines the event data for browser view notifications: a URL, a new size, an external link with
 * the page it came from, a login challenge, and core shutdown. Most of these types are immutable
 * and set once in their constructors. The login data is the exception. It inherits cancellation,
 * starts out cancelled, and has writable Username, Password and Handled properties through which a
 * handler returns its answer. The shutdown data carries no values.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

#endregion

namespace Awesomium.Mono {
    /// Event data for events that include an URL (On navigation, load-finished, and so on).
    public class UrlEventArgs : EventArgs {
        string url;
    
        /// Initializes a new instance of UrlEventArgs.
        public UrlEventArgs(string url) {
            // Stored as given; a null or empty URL is not rejected.
            this.url = url;
        }

        /// The associated url.
        public string Url {
            get { return url; }
        }
    }
    
    /// Event data passed on via the on_resize callback.
    public class ResizeEventArgs : EventArgs {
        int width;
        int height;
    
        /// Initializes a new instance of ResizeEventArgs.
        public ResizeEventArgs (int width, int height) {
            this.width = width;
            this.height = height;
        }

        /// The new width of the view.
        public int Width {
            get { return width; }
        }

        /// The new height of the view.
        public int Height {
            get { return height; }
        } 
    }
    
    /// Event data passed on via the on_external_link callback.
    public class OpenExternalLinkEventArgs : UrlEventArgs {
        string source;

        /// Initializes a new instance of OpenExternalLinkEventArgs.
        public OpenExternalLinkEventArgs(string url, string source)
            : base(url) { 
            // The source page is kept alongside the inherited Url, so handlers get both the link
            // target and the page where it was clicked.
            this.source = source; 
        }

        /// The source (url) of the page the link was clicked on.
        public string Source {
            get { return source; }
        }
    }
    
    /// Event data passed on via a cancellable LoginEventHandler event.
    public class LoginRequestEventArgs : CancelEventArgs {
        int requestId;
        string requestUrl;
        bool isProxy;
        string address;
        string scheme;
        string realm;

        /// <summary>
        /// These are response fields filled in by a handler; they start as null, null and false
        /// until set.
        /// </summary>
        string username;
        string password;
        bool handled;
    
        /// Initializes a new instance of LoginRequestEventArgs.
        public LoginRequestEventArgs(int request_id, string request_url, bool is_proxy, string host_and_port, string scheme, string realm)
            : base(true) {
            // base(true) starts the event cancelled, so Cancel reads true until a handler sets it
            // to false.
            this.requestId = request_id;
            this.requestUrl = request_url;
            this.isProxy = is_proxy;
            this.address = host_and_port;
            this.scheme = scheme;
            this.realm = realm;
        }
    

        /// ID of the LoginRequest
        /// (not to be confused with RequestURL)
        internal int GetRequestId() {
            // This is an internal method rather than a property, so the numeric ID is hidden from
            // public handlers while code in this assembly can still read it.
            return requestId;
        }

        /// URL to the resource that is requesting access.
        public string RequestURL {
            get { return requestUrl; }
        }

        /// Whether the request came from a proxy.
        public bool IsProxy {
            get { return isProxy; }
        }

        /// The address and port of the host in the form of host:port.
        public string Address {
            // Format - host:port
            get { return address; }
        }

        /// The scheme is usually the protocol used to access the server.
        public string Scheme {
            get { return scheme; }
        }

        /// The realm of the web page.
        public string Realm {
            get { return realm; }
        }
    
        /// The username as provided by the user, this must be populate.
        public string Username {
            // Stored as given with no validation; it stays null if no handler sets it.
            get { return username; }
            set { username = value; }
        }

        /// The password as provided by the user, this must be populated.
        public string Password {
            get { return password; }
            set { password = value; }
        }

        /// Whether the event has been handled.
        public bool Handled {
            get { return handled; }
            // This is a plain flag with no effect inside this class; it is independent of the
            // inherited Cancel.
            set { handled = value; }
        }
    }

    /// (WebCore.Shutdown) Event data passed on via the OnShutdown callback.
    public class CoreShutdownEventArgs {

        /// Returns an instance of CoreShutdownEventArgs.
        public CoreShutdownEventArgs() { }
    }
}
