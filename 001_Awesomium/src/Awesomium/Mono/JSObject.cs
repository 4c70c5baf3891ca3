/*
 * Wraps a native JavaScript object handle from the Awesomium library and forwards property
 * lookups, writes, size and key listing to it through P/Invoke calls. Every call that takes a
 * property name first wraps the name in a temporary NativeString and passes that string's handle.
 * Ownership decides cleanup: an instance built with the public constructor created the native
 * object and destroys it on Dispose or finalization, while an instance wrapping an existing handle
 * never frees it.
 */
using System;

namespace Awesomium.Mono
{
    /// <summary>
    /// Represents a JavaScript Object.
    /// </summary>
    public class JSObject: IDisposable {
        /// <summary>
        /// This handle is the first argument to every native call here; it is internal so other
        /// classes in the assembly can read it.
        /// </summary>
        internal IntPtr nativeHandle;
        /// <summary>
        /// True only when this instance created the native object; Dispose frees the handle only in
        /// that case.
        /// </summary>
        private Boolean owner;
        private Boolean disposed;
        
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public JSObject() {
            this.nativeHandle = awe_jsobject_create();
            this.owner = true;
        }

        /// <summary>
        /// Wraps a handle owned elsewhere, so owner is false and Dispose leaves the native object
        /// alone.
        /// </summary>
        internal JSObject(IntPtr srcInstance) {
            this.nativeHandle = srcInstance;
            this.owner = false;
        }

        ~JSObject() {
            Dispose();
        }

        /// <summary>
        /// Disposes the underlying JSObject.
        /// </summary>
        public void Dispose() {
            // A non-owning wrapper skips this block, so disposed stays false and IsDisposed still
            // reports false after Dispose.
            if(!disposed && owner) {
                if(nativeHandle != IntPtr.Zero)
                    awe_jsobject_destroy(nativeHandle);
                disposed = true;
            }

            // Called on every path, so after one Dispose call the finalizer will not run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Checks to see whether a JS Property with the specified
        /// name exists.
        /// </summary>
        /// <param name="propertyName">The name of the Property 
        /// to check for.
        /// </param>
        /// <returns>True if the property with the name exists,
        /// otherwise false.
        /// </returns>
        public Boolean HasProperty(String propertyName) {
            // The temporary NativeString holds a native copy of the name, and its own finalizer
            // releases that copy later.
            var JSPropName = new Native.NativeString(propertyName);
            return awe_jsobject_has_property(this.nativeHandle, JSPropName.GetHandle());
        }

        /// <summary>
        /// Determines whether of not this JSObject is disposed or not.
        /// </summary>
        public Boolean IsDisposed {
            get { return disposed; }
        }

        /// <summary>
        /// Gets or sets a JSValue for the given name.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Property")]
        public JSValue this[String propertyName] {
            get  {
                Native.NativeString JSPropName = new Native.NativeString(propertyName);
                // Each read wraps the returned native handle in a new JSValue, so two reads give
                // two distinct JSValue instances.
                return new JSValue(awe_jsobject_get_property(this.nativeHandle, JSPropName.GetHandle()));
            }
            set {
                var JSPropName = new Native.NativeString(propertyName);
                // Passes the native library the handle of the assigned JSValue; value must not be
                // null, because GetHandle is called on it.
                awe_jsobject_set_property(this.nativeHandle, JSPropName.GetHandle(), value.GetHandle());
                return;
            }
        }

        /// <summary>
        /// Returns the number of (name, value) pairs in the JSObject.
        /// </summary>
        public UInt32 Size {
            get { return awe_jsobject_get_size(this.nativeHandle); }
        }

        /// <summary>
        /// The key names for the (name, value) pairs in the JSObject.
        /// </summary>
        public String[] Keys {
            get {
                // Keys arrive as a native array of JS values. The getter reads its size, converts
                // each element with ToString into the managed array, and destroys the native array
                // only after the loop, so every element is read before the array is freed. An
                // empty object gives size 0 and an empty array.
                IntPtr keys = awe_jsobject_get_keys(this.nativeHandle);
                UInt32 size = JsArrayInterop.JsValueMarshaller.GetSize(keys);
                String[] jsKeys = new String[size];
                for(UInt32 i = 0; i < size; i++) {
                    JSValue key = JsArrayInterop.JsValueMarshaller.GetElement(keys, i);
                    jsKeys[i] = key.ToString();
                }
                JsArrayInterop.JsValueMarshaller.DestroyArray(keys);
                return jsKeys;
            }
        }

        #region API methods

        [System.Runtime.InteropServices.DllImport(
            "@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", 
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr awe_jsobject_create();

        [System.Runtime.InteropServices.DllImport(
            "@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", 
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void awe_jsobject_destroy(IntPtr awe_jsobject);

        [System.Runtime.InteropServices.DllImport(
            "@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", 
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        private static extern Boolean awe_jsobject_has_property(IntPtr awe_jsobject, 
                            IntPtr awe_string_propName);

        [System.Runtime.InteropServices.DllImport(
            "@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", 
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr awe_jsobject_get_property(IntPtr awe_jsobject, 
                            IntPtr awe_string_propName);

        [System.Runtime.InteropServices.DllImport(
            "@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", 
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void awe_jsobject_set_property(IntPtr awe_jsobject, 
                            IntPtr awe_string_propName, IntPtr awe_jsvalue_val);

        [System.Runtime.InteropServices.DllImport(
            "@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", 
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern UInt32 awe_jsobject_get_size(IntPtr awe_jsobject);

        [System.Runtime.InteropServices.DllImport(
            "@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", 
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr awe_jsobject_get_keys(IntPtr awe_jsobject);
        #endregion

    }
}
