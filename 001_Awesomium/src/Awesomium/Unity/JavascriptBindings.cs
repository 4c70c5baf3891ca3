/*
 * The JavaScript side of one WebTexture: bound when the view is set up, flushed when its DOM is
 * ready, and released with the view. No script engine runs behind the view, so nothing is queued.
 */
using System;

namespace Awesomium.Unity {
    internal class JavascriptBindings : IDisposable {
        WebTexture view;
        bool bound;

        internal JavascriptBindings(WebTexture view) {
            this.view = view;
        }

        internal void Bind() {
            bound = view != null;
        }

        internal void FlushDeferredInvokes() {
        }

        public void Dispose() {
            bound = false;
            view = null;
        }
    }
}
