/*
 * Declares the data for one keyboard input: the kind of key event, the modifier bits held, the key
 * codes, and fixed-size text buffers of UTF-16 code units.
 */
using System;
using System.Runtime.InteropServices;

namespace Awesomium.Mono
{
	public enum WebKeyType
	{
		KeyDown,
		KeyUp,
		Char
	}

	/// <summary>
	/// Each modifier is its own bit, so values combine with bitwise OR; for example, Shift plus
	/// Control is 3.
	/// </summary>
	[Flags]
	public enum WebKeyModifiers
	{
		ShiftKey = 1 << 0,
		ControlKey = 1 << 1,
		AltKey = 1 << 2,
		MetaKey = 1 << 3,
		IsKeypad = 1 << 4,
		IsAutoRepeat = 1 << 5
	}

	public struct WebKeyboardEvent
	{
		public WebKeyType Type;
		public WebKeyModifiers Modifiers;
		public VirtualKey VirtualKeyCode;
		public int NativeKeyCode;

		/// <summary>
		/// Marshaled inline as a fixed block of four ushort values rather than as a pointer to an
		/// array.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public ushort[] Text;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public ushort[] UnmodifiedText;

		public bool IsSystemKey;
	}
}
