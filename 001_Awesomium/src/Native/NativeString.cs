/*
 * Converts between managed strings and the native Awesomium string type by copying UTF-16 code
 * units. An instance owns one native string built from a managed string and frees it in its
 * finalizer, while GetHandle lends that handle to native calls. The static methods work on bare
 * handles: Create returns a handle the caller must later pass to Destroy, and ReadAndRelease
 * copies a native string into managed memory and can destroy it afterwards.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Native {
    /// <summary>
    /// Represents a string for internal Awesomium use.
    /// </summary>
    internal class NativeString {
        /// <summary>
        /// This native string handle belongs to this instance and is released only by the
        /// finalizer.
        /// </summary>
        private IntPtr instance;

#pragma warning disable 0626
        [System.Runtime.InteropServices.DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr awe_string_empty();

        [System.Runtime.InteropServices.DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr awe_string_create_from_utf16(Byte[] chars, UInt32 len);

        [System.Runtime.InteropServices.DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void awe_string_destroy(IntPtr awe_string);

        [System.Runtime.InteropServices.DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern UInt32 awe_string_get_length(IntPtr awe_string);

        [System.Runtime.InteropServices.DllImport("@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr awe_string_get_utf16(IntPtr awe_string);
#pragma warning restore 0626

        /// <summary>
        /// Initializes a new instance of the <see cref="NativeString"/> class with the specified c-string.
        /// </summary>
        /// <param name="c">The c-string.</param>
        public NativeString(String c) {
            // Null becomes an empty string, so a native string is always created.
            if (c == null) {
                c = String.Empty;
            }

            Byte[] b = Encoding.Unicode.GetBytes(c);

            // The length is given in UTF-16 code units, which matches the byte array: "abc" gives
            // 3 units and 6 bytes.
            instance = awe_string_create_from_utf16(b, (UInt32) c.Length);
        }

        /// <summary>
        /// The class has no Dispose, so the native string lives until the garbage collector
        /// finalizes this object.
        /// </summary>
        ~NativeString() {
            awe_string_destroy(instance);
        }

        #region Statically-accessible methods

        /// <summary>
        /// Destroys the string pointed by the given handle.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public static void Destroy(IntPtr handle) {
            awe_string_destroy(handle);
        }

        /// <summary>
        /// Creates a new Awesomium string.
        /// </summary>
        /// <param name="cs">The string.</param>
        /// <returns>The newly-created Awesomium string.</returns>
        public static IntPtr Create(String cs) {
            // Unlike the constructor, this method does not replace a null cs, so GetBytes throws
            // ArgumentNullException for it.
            Byte[] b = Encoding.Unicode.GetBytes(cs);

            return awe_string_create_from_utf16(b, (UInt32) cs.Length);
        }

        /// <summary>
        /// Converts an Awesomium string to System.String.
        /// </summary>
        /// <param name="handle">The awe_string handle.</param>
        /// <returns>The newly-created System.String</returns>
        public static String Read(IntPtr handle) {
            return ReadAndRelease(handle, false);
        }

        /// <summary>
        /// Converts an Awesomium string to System.String and 
        /// optionally destroys the original.
        /// </summary>
        /// <param name="handle">The awe_string handle.</param>
        /// <param name="destroyOriginal">if set to <c>true</c> [destroy original].</param>
        /// <returns>The newly-created System.String</returns>
        public static String ReadAndRelease(IntPtr handle, Boolean destroyOriginal) {
            // Each UTF-16 code unit takes two bytes, so a native length of 5 gives a 10-byte
            // buffer. The copy happens before the optional destroy, so the handle is still valid
            // while it is read.
            Byte[] bytes = new Byte[awe_string_get_length(handle) * 2];
            Marshal.Copy(awe_string_get_utf16(handle), bytes, 0, (int) awe_string_get_length(handle) * 2);

            if (destroyOriginal)
                awe_string_destroy(handle);

            UnicodeEncoding Encoding = new UnicodeEncoding();
            // Decodes the copied bytes as little-endian UTF-16, the same encoding this class uses
            // to create native strings.
            return Encoding.GetString(bytes, 0, bytes.Length);
        }

        #endregion

        /// <summary>
        /// Gets the handle of the underlying Awesomium string.
        /// </summary>
        /// <returns>The awe_string handle.</returns>
        internal IntPtr GetHandle() {
            return instance;
        }
    }
}
