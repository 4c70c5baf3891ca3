/*
 * Wraps a native JavaScript value handle. ownsInstance marks a value this wrapper owns, which it
 * frees when it is finalized; values read out of arrays and objects stay owned by their container.
 */
using System;
using System.Runtime.InteropServices;
using Native;

namespace Awesomium.Mono {
    public class JSValue {
        const string Library = "@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium";

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        static extern void awe_jsvalue_destroy(IntPtr jsvalue);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr awe_jsvalue_to_string(IntPtr jsvalue);

        IntPtr instance;
        internal bool ownsInstance;

        internal JSValue(IntPtr instance) {
            this.instance = instance;
        }

        ~JSValue() {
            if (ownsInstance && instance != IntPtr.Zero)
                awe_jsvalue_destroy(instance);
        }

        internal IntPtr GetHandle() {
            return instance;
        }

        public override string ToString() {
            return NativeString.ReadAndRelease(awe_jsvalue_to_string(instance), true);
        }
    }
}
