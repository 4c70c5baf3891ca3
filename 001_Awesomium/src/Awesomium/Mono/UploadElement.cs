/*
 * Reads one item of uploaded form data through a handle owned by the native browser library. Each
 * member passes the handle to a C export. First ask whether the item is a file path or raw data,
 * then fetch that content as a managed string. Nothing is cached, so every call goes to native
 * code.
 */
#region Using Directives

using System;
using System.Runtime.InteropServices;
using Native;

#endregion

namespace Awesomium.Mono {
    /// A simple type that houses data sent to a webpage by a file upload element
    public class UploadElement {
        /// <summary>
        /// The library is loaded from the Frameworks folder relative to the executable, so the app
        /// bundle must ship the framework there. I1 marshals the C bool as a single byte.
        /// </summary>
        [DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool awe_upload_element_is_file_path(IntPtr instance);
        [DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool awe_upload_element_is_bytes(IntPtr instance);
        [DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr awe_upload_element_get_bytes(IntPtr instance);
        [DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr awe_upload_element_get_file_path(IntPtr instance);

        /// <summary>
        /// Native handle kept as given; this class never releases it.
        /// </summary>
        IntPtr elementInstance;
    
        /// <summary>
        /// The constructor is internal, so only this assembly wraps native handles.
        /// </summary>
        internal UploadElement(IntPtr instance) {
            elementInstance = instance;
        }
    
        /// Returns whether this upload object is the local file path.
        /// If true, use GetFilePath to retrieve the file path.
        public bool IsFilePath {
            get {
                return awe_upload_element_is_file_path(elementInstance);
            }
        }
    
        /// Returns whether this upload object is binary.
        /// If true, use GetBytes to retrieve the bytes.
        public bool IsBytes {
            get {
                return awe_upload_element_is_bytes(elementInstance);
            }
        }

        /// Retrieves the binary content of this upload element.
        public string GetBytes() {
            // The binary content comes back as a string, not a byte array; check IsBytes before
            // calling.
            return NativeString.ReadAndRelease(awe_upload_element_get_bytes(elementInstance), true);
        }

        /// Retrieves the local file path of this upload element.
        public string GetFilePath() {
            // Check IsFilePath before calling this.
            return NativeString.ReadAndRelease(awe_upload_element_get_file_path(elementInstance), true);
        }
    }
}
