/*
 * Defines a rectangle laid out in order as four 32-bit integers, so it can cross into native code,
 * and gives it value equality over position and size. Equals and != both go through operator ==.
 */
#region Using Directives
using System.Runtime.InteropServices;
#endregion

namespace Awesomium.Mono {
    /// Used to specify a rectangle.
    [StructLayout(LayoutKind.Sequential)]
    public struct AweRect {
    
        /// Represents an empty AweRect.
        public static AweRect Empty;
    
        /// The x-coordinate.
        [MarshalAs(UnmanagedType.I4)]
        public int X;
    
        /// The y-coordinate.
        [MarshalAs(UnmanagedType.I4)]
        public int Y;
    
        /// The width of the rectangle.
        [MarshalAs(UnmanagedType.I4)]
        public int Width;
    
        /// The height of the rectangle.
        [MarshalAs(UnmanagedType.I4)]
        public int Height;


        /// <summary>
        /// Empty is the default value with all four fields zero, so it equals new AweRect().
        /// </summary>
        static AweRect () {
            Empty = new AweRect();
        }
        
    
        /// Returns the hash code for this instance.
        public override int GetHashCode() {
            return base.GetHashCode();
        }
    
        /// Determines whether the specified object is equal to this instance.
        public override bool Equals(object obj) {
            // Any object that is not an AweRect, including null, gives false.
            return (obj is AweRect) ? (this == (AweRect)obj) : false;
        }
    
        /// Determines whether two AweRects are considered equal.
        public static bool operator ==(AweRect ar1, AweRect ar2) {
            if (object.ReferenceEquals(ar1, null))
                return object.ReferenceEquals(ar2, null);
            if (object.ReferenceEquals(ar2, null))
                return object.ReferenceEquals(ar1, null);

            // All four fields must match; e.g. {0,0,10,5} equals {0,0,10,5} but not {0,0,5,10}.
            return ar1.Width == ar2.Width
                && ar1.Height == ar2.Height
                && ar1.X == ar2.X
                && ar1.Y == ar2.Y;
        }
    
        /// Determines whether two AweRects are not considered equal.
        public static bool operator !=(AweRect ar1, AweRect ar2) {
            return !(ar1 == ar2);
        }
    }
}
