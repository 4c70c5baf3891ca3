/*
 * Carries the new window position from a move notification as read-only x and y values that are
 * fixed at construction.
 */
#region Using Directives

using System;
using System.Runtime.CompilerServices;

#endregion

namespace Awesomium.Mono {
    /// Event data passed on via the on_move callback.
    public class MoveEventArgs : EventArgs {

        /// <summary>
        /// Both fields are assigned only in the constructor, so each instance keeps one position.
        /// </summary>
        int x;
        int y;
    
        /// Initializes a new instance of MoveEventArgs.
        public MoveEventArgs (int x, int y) {
            this.x = x;
            this.y = y;
        }

        /// The new x-coordinate of the window.
        public int X {
            get { return x; }
        }

        /// The new y-coordinate of the window.
        public int Y {
            get { return y; }
        }
    }
}
