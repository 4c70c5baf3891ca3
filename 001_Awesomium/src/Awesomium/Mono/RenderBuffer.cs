/*
 * Reads the pixel buffer a view renders into: width x height pixels of 4 bytes (blue, green, red,
 * alpha), rows from the top, RowSpan bytes apart. The buffer belongs to the view and stays valid
 * until its next render, resize or destruction.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using StbImageWriteSharp;

namespace Awesomium.Mono {
    public class RenderBuffer {
        const string Library = "@executable_path/../Frameworks/Awesomium.framework/Versions/A/Awesomium";

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        static extern int awe_renderbuffer_get_width(IntPtr renderbuffer);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        static extern int awe_renderbuffer_get_height(IntPtr renderbuffer);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        static extern int awe_renderbuffer_get_rowspan(IntPtr renderbuffer);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr awe_renderbuffer_get_buffer(IntPtr renderbuffer);

        IntPtr instance;

        internal RenderBuffer(IntPtr instance) {
            this.instance = instance;
        }

        public int Width {
            get { return awe_renderbuffer_get_width(instance); }
        }

        public int Height {
            get { return awe_renderbuffer_get_height(instance); }
        }

        /// <summary>
        /// Copies the pixels as RGBA bytes, rows from the top. Without keepAlpha every pixel is
        /// made opaque.
        /// </summary>
        internal byte[] GetRGBA(bool keepAlpha) {
            int width = Width, height = Height, rowSpan = awe_renderbuffer_get_rowspan(instance);
            IntPtr pixels = awe_renderbuffer_get_buffer(instance);
            byte[] row = new byte[width * 4];
            byte[] rgba = new byte[width * height * 4];
            for (int y = 0; y < height; y++) {
                Marshal.Copy(pixels + y * rowSpan, row, 0, row.Length);
                for (int x = 0, i = y * row.Length; x < row.Length; x += 4, i += 4) {
                    rgba[i] = row[x + 2];
                    rgba[i + 1] = row[x + 1];
                    rgba[i + 2] = row[x];
                    rgba[i + 3] = keepAlpha ? row[x + 3] : (byte)255;
                }
            }
            return rgba;
        }

        public bool SaveToPNG(string filePath, bool preserveTransparency) {
            return Save(filePath, (writer, stream) => writer.WritePng(GetRGBA(preserveTransparency), Width, Height, ColorComponents.RedGreenBlueAlpha, stream));
        }

        public bool SaveToJPEG(string filePath, int quality) {
            return Save(filePath, (writer, stream) => writer.WriteJpg(GetRGBA(false), Width, Height, ColorComponents.RedGreenBlueAlpha, stream, quality));
        }

        static bool Save(string filePath, Action<ImageWriter, Stream> write) {
            try {
                using (FileStream stream = File.Create(filePath))
                    write(new ImageWriter(), stream);
                return true;
            } catch (IOException) {
                return false;
            } catch (UnauthorizedAccessException) {
                return false;
            }
        }
    }
}
