/*
 * Unity glue for WebTexture: which mouse button an event concerns, a Unity key event as a page
 * keyboard event, and copying a rendered page into the texture (page rows run from the top,
 * texture rows from the bottom).
 */
using System;
using System.Runtime.InteropServices;
using Awesomium.Mono;
using UnityEngine;

namespace Awesomium.Unity {
    internal static class Utilities {
        internal static MouseButton GetMouseButton() {
            if (Input.GetMouseButton(1) || Input.GetMouseButtonUp(1))
                return MouseButton.Right;
            if (Input.GetMouseButton(2) || Input.GetMouseButtonUp(2))
                return MouseButton.Middle;
            return MouseButton.Left;
        }

        /// <summary>
        /// A key-down event carrying a character becomes a Char event with that text; other key
        /// events keep their virtual key code.
        /// </summary>
        internal static WebKeyboardEvent GetKeyboardEvent(UnityEngine.Event e) {
            WebKeyboardEvent keyEvent = new WebKeyboardEvent();
            keyEvent.Text = new ushort[4];
            keyEvent.UnmodifiedText = new ushort[4];
            keyEvent.NativeKeyCode = (int)e.keyCode;
            keyEvent.VirtualKeyCode = GetVirtualKey(e.keyCode);
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                keyEvent.Modifiers |= WebKeyModifiers.ShiftKey;
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                keyEvent.Modifiers |= WebKeyModifiers.ControlKey;
            if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
                keyEvent.Modifiers |= WebKeyModifiers.AltKey;
            if (e.keyCode >= KeyCode.Keypad0 && e.keyCode <= KeyCode.KeypadEquals)
                keyEvent.Modifiers |= WebKeyModifiers.IsKeypad;

            if (e.type == EventType.KeyUp) {
                keyEvent.Type = WebKeyType.KeyUp;
            } else if (e.character != '\0') {
                keyEvent.Type = WebKeyType.Char;
                keyEvent.Text[0] = e.character;
                keyEvent.UnmodifiedText[0] = char.ToLowerInvariant(e.character);
            } else {
                keyEvent.Type = WebKeyType.KeyDown;
            }
            return keyEvent;
        }

        static VirtualKey GetVirtualKey(KeyCode key) {
            if (key >= KeyCode.A && key <= KeyCode.Z)
                return VirtualKey.A + (key - KeyCode.A);
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9)
                return VirtualKey.D0 + (key - KeyCode.Alpha0);
            if (key >= KeyCode.Keypad0 && key <= KeyCode.Keypad9)
                return VirtualKey.Numpad0 + (key - KeyCode.Keypad0);
            if (key >= KeyCode.F1 && key <= KeyCode.F15)
                return VirtualKey.F1 + (key - KeyCode.F1);
            switch (key) {
                case KeyCode.Backspace: return VirtualKey.Back;
                case KeyCode.Tab: return VirtualKey.Tab;
                case KeyCode.Return: case KeyCode.KeypadEnter: return VirtualKey.Return;
                case KeyCode.Escape: return VirtualKey.Escape;
                case KeyCode.Space: return VirtualKey.Space;
                case KeyCode.Delete: return VirtualKey.Delete;
                case KeyCode.Insert: return VirtualKey.Insert;
                case KeyCode.Home: return VirtualKey.Home;
                case KeyCode.End: return VirtualKey.End;
                case KeyCode.PageUp: return VirtualKey.Prior;
                case KeyCode.PageDown: return VirtualKey.Next;
                case KeyCode.LeftArrow: return VirtualKey.Left;
                case KeyCode.RightArrow: return VirtualKey.Right;
                case KeyCode.UpArrow: return VirtualKey.Up;
                case KeyCode.DownArrow: return VirtualKey.Down;
                case KeyCode.LeftShift: case KeyCode.RightShift: return VirtualKey.Shift;
                case KeyCode.LeftControl: case KeyCode.RightControl: return VirtualKey.Control;
                case KeyCode.LeftAlt: case KeyCode.RightAlt: return VirtualKey.Menu;
                case KeyCode.Comma: return VirtualKey.OemComma;
                case KeyCode.Period: return VirtualKey.OemPeriod;
                case KeyCode.Minus: return VirtualKey.OemMinus;
                case KeyCode.Equals: return VirtualKey.OemPlus;
                case KeyCode.Semicolon: return VirtualKey.Oem1;
                case KeyCode.Slash: return VirtualKey.Oem2;
                case KeyCode.BackQuote: return VirtualKey.Oem3;
                case KeyCode.LeftBracket: return VirtualKey.Oem4;
                case KeyCode.Backslash: return VirtualKey.Oem5;
                case KeyCode.RightBracket: return VirtualKey.Oem6;
                case KeyCode.Quote: return VirtualKey.Oem7;
            }
            return VirtualKey.Unknown;
        }

        /// <summary>
        /// Copies the page into the pinned pixel array and the texture. A page of another size
        /// gets a new texture, array and pin.
        /// </summary>
        internal static void DrawBuffer(RenderBuffer renderBuffer, ref Texture2D texture, ref Color32[] buffer, ref GCHandle bufferPin) {
            int width = renderBuffer.Width, height = renderBuffer.Height;
            if (texture.width != width || texture.height != height) {
                if (bufferPin.IsAllocated)
                    bufferPin.Free();
                texture = new Texture2D(width, height, TextureFormat.RGBA32, false);
                buffer = texture.GetPixels32();
                bufferPin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            }

            byte[] rgba = renderBuffer.GetRGBA(true);
            for (int y = 0; y < height; y++) {
                int source = (height - 1 - y) * width * 4, target = y * width;
                for (int x = 0; x < width; x++, source += 4)
                    buffer[target + x] = new Color32(rgba[source], rgba[source + 1], rgba[source + 2], rgba[source + 3]);
            }
            texture.SetPixels32(buffer);
            texture.Apply();
        }
    }
}
