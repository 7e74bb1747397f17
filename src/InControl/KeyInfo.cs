using System;
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// Table entry pairing a Key with its display names and the Unity key codes that count as that
	/// key. default(KeyInfo) has null names and a null keyCodes array, so its IsPressed throws; use
	/// the entries in KeyList instead.
	/// </summary>
	public struct KeyInfo
	{
		/// <summary>
		/// The Mac name is the same as name. keyCodes is kept as the same array reference, not
		/// copied. An empty array makes IsPressed always false, and a null array makes it throw.
		/// </summary>
		private KeyInfo(Key key, string name, params UnityEngine.KeyCode[] keyCodes)
		{
			this.key = key;
			this.name = name;
			this.nameOSX = name;
			this.keyCodes = keyCodes;
		}

		/// <summary>
		/// For keys whose Mac name differs, e.g. Alt shown as Option, Backspace as Delete, and
		/// Delete as Forward Delete.
		/// </summary>
		private KeyInfo(Key key, string name, string nameOSX, params UnityEngine.KeyCode[] keyCodes)
		{
			this.key = key;
			this.name = name;
			this.nameOSX = nameOSX;
			this.keyCodes = keyCodes;
		}

		/// <summary>
		/// True if any listed code is held, so a combined entry such as Shift reports true for
		/// either side. It polls Unity's Input on every read and caches nothing.
		/// </summary>
		public bool IsPressed
		{
			get
			{
				// Stops at the first held code. The order within keyCodes changes only how many
				// codes get polled, never the result.
				for (int i = 0; i < this.keyCodes.Length; i++)
				{
					if (Input.GetKey(this.keyCodes[i]))
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Every Mac runtime returns the Mac name, the editor included, so a Mac editor shows the
		/// same names as a Mac build. The platform is checked on each read.
		/// </summary>
		public string Name
		{
			get
			{
				if (Application.platform == RuntimePlatform.OSXDashboardPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
				{
					return this.nameOSX;
				}
				return this.name;
			}
		}

		public Key Key
		{
			get
			{
				return this.key;
			}
		}

		private readonly Key key;

		private readonly string name;

		/// <summary>
		/// Equals name unless the four-argument constructor was used.
		/// </summary>
		private readonly string nameOSX;

		private readonly UnityEngine.KeyCode[] keyCodes;

		/// <summary>
		/// Key.None gets a one-element array holding the default KeyCode value, so its IsPressed
		/// polls that single code rather than returning false outright.
		/// </summary>
		public static readonly KeyInfo[] KeyList = new KeyInfo[]
		{
			new KeyInfo(Key.None, "None", new UnityEngine.KeyCode[1]),
			new KeyInfo(Key.Shift, "Shift", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.LeftShift,
				UnityEngine.KeyCode.RightShift
			}),
			new KeyInfo(Key.Alt, "Alt", "Option", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.LeftAlt,
				UnityEngine.KeyCode.RightAlt
			}),
			new KeyInfo(Key.Command, "Command", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.LeftCommand,
				UnityEngine.KeyCode.RightCommand
			}),
			new KeyInfo(Key.Control, "Control", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.LeftControl,
				UnityEngine.KeyCode.RightControl
			}),
			new KeyInfo(Key.LeftShift, "Left Shift", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.LeftShift
			}),
			new KeyInfo(Key.LeftAlt, "Left Alt", "Left Option", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.LeftAlt
			}),
			new KeyInfo(Key.LeftCommand, "Left Command", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.LeftCommand
			}),
			new KeyInfo(Key.LeftControl, "Left Control", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.LeftControl
			}),
			new KeyInfo(Key.RightShift, "Right Shift", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.RightShift
			}),
			new KeyInfo(Key.RightAlt, "Right Alt", "Right Option", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.RightAlt
			}),
			new KeyInfo(Key.RightCommand, "Right Command", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.RightCommand
			}),
			new KeyInfo(Key.RightControl, "Right Control", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.RightControl
			}),
			new KeyInfo(Key.Escape, "Escape", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Escape
			}),
			new KeyInfo(Key.F1, "F1", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F1
			}),
			new KeyInfo(Key.F2, "F2", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F2
			}),
			new KeyInfo(Key.F3, "F3", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F3
			}),
			new KeyInfo(Key.F4, "F4", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F4
			}),
			new KeyInfo(Key.F5, "F5", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F5
			}),
			new KeyInfo(Key.F6, "F6", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F6
			}),
			new KeyInfo(Key.F7, "F7", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F7
			}),
			new KeyInfo(Key.F8, "F8", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F8
			}),
			new KeyInfo(Key.F9, "F9", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F9
			}),
			new KeyInfo(Key.F10, "F10", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F10
			}),
			new KeyInfo(Key.F11, "F11", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F11
			}),
			new KeyInfo(Key.F12, "F12", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F12
			}),
			new KeyInfo(Key.Key0, "0", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Alpha0
			}),
			new KeyInfo(Key.Key1, "1", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Alpha1
			}),
			new KeyInfo(Key.Key2, "2", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Alpha2
			}),
			new KeyInfo(Key.Key3, "3", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Alpha3
			}),
			new KeyInfo(Key.Key4, "4", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Alpha4
			}),
			new KeyInfo(Key.Key5, "5", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Alpha5
			}),
			new KeyInfo(Key.Key6, "6", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Alpha6
			}),
			new KeyInfo(Key.Key7, "7", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Alpha7
			}),
			new KeyInfo(Key.Key8, "8", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Alpha8
			}),
			new KeyInfo(Key.Key9, "9", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Alpha9
			}),
			new KeyInfo(Key.A, "A", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.A
			}),
			new KeyInfo(Key.B, "B", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.B
			}),
			new KeyInfo(Key.C, "C", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.C
			}),
			new KeyInfo(Key.D, "D", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.D
			}),
			new KeyInfo(Key.E, "E", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.E
			}),
			new KeyInfo(Key.F, "F", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F
			}),
			new KeyInfo(Key.G, "G", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.G
			}),
			new KeyInfo(Key.H, "H", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.H
			}),
			new KeyInfo(Key.I, "I", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.I
			}),
			new KeyInfo(Key.J, "J", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.J
			}),
			new KeyInfo(Key.K, "K", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.K
			}),
			new KeyInfo(Key.L, "L", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.L
			}),
			new KeyInfo(Key.M, "M", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.M
			}),
			new KeyInfo(Key.N, "N", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.N
			}),
			new KeyInfo(Key.O, "O", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.O
			}),
			new KeyInfo(Key.P, "P", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.P
			}),
			new KeyInfo(Key.Q, "Q", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Q
			}),
			new KeyInfo(Key.R, "R", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.R
			}),
			new KeyInfo(Key.S, "S", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.S
			}),
			new KeyInfo(Key.T, "T", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.T
			}),
			new KeyInfo(Key.U, "U", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.U
			}),
			new KeyInfo(Key.V, "V", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.V
			}),
			new KeyInfo(Key.W, "W", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.W
			}),
			new KeyInfo(Key.X, "X", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.X
			}),
			new KeyInfo(Key.Y, "Y", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Y
			}),
			new KeyInfo(Key.Z, "Z", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Z
			}),
			new KeyInfo(Key.Backquote, "Backquote", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.BackQuote
			}),
			new KeyInfo(Key.Minus, "Minus", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Minus
			}),
			new KeyInfo(Key.Equals, "Equals", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Equals
			}),
			new KeyInfo(Key.Backspace, "Backspace", "Delete", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Backspace
			}),
			new KeyInfo(Key.Tab, "Tab", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Tab
			}),
			new KeyInfo(Key.LeftBracket, "Left Bracket", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.LeftBracket
			}),
			new KeyInfo(Key.RightBracket, "Right Bracket", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.RightBracket
			}),
			new KeyInfo(Key.Backslash, "Backslash", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Backslash
			}),
			new KeyInfo(Key.Semicolon, "Semicolon", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Semicolon
			}),
			new KeyInfo(Key.Quote, "Quote", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Quote
			}),
			new KeyInfo(Key.Return, "Return", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Return
			}),
			new KeyInfo(Key.Comma, "Comma", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Comma
			}),
			new KeyInfo(Key.Period, "Period", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Period
			}),
			new KeyInfo(Key.Slash, "Slash", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Slash
			}),
			new KeyInfo(Key.Space, "Space", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Space
			}),
			new KeyInfo(Key.Insert, "Insert", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Insert
			}),
			new KeyInfo(Key.Delete, "Delete", "Forward Delete", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Delete
			}),
			new KeyInfo(Key.Home, "Home", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Home
			}),
			new KeyInfo(Key.End, "End", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.End
			}),
			new KeyInfo(Key.PageUp, "Page Up", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.PageUp
			}),
			new KeyInfo(Key.PageDown, "Page Down", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.PageDown
			}),
			new KeyInfo(Key.LeftArrow, "Left Arrow", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.LeftArrow
			}),
			new KeyInfo(Key.RightArrow, "Right Arrow", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.RightArrow
			}),
			new KeyInfo(Key.UpArrow, "Up Arrow", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.UpArrow
			}),
			new KeyInfo(Key.DownArrow, "Down Arrow", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.DownArrow
			}),
			new KeyInfo(Key.Pad0, "Pad 0", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Keypad0
			}),
			new KeyInfo(Key.Pad1, "Pad 1", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Keypad1
			}),
			new KeyInfo(Key.Pad2, "Pad 2", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Keypad2
			}),
			new KeyInfo(Key.Pad3, "Pad 3", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Keypad3
			}),
			new KeyInfo(Key.Pad4, "Pad 4", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Keypad4
			}),
			new KeyInfo(Key.Pad5, "Pad 5", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Keypad5
			}),
			new KeyInfo(Key.Pad6, "Pad 6", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Keypad6
			}),
			new KeyInfo(Key.Pad7, "Pad 7", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Keypad7
			}),
			new KeyInfo(Key.Pad8, "Pad 8", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Keypad8
			}),
			new KeyInfo(Key.Pad9, "Pad 9", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Keypad9
			}),
			new KeyInfo(Key.Numlock, "Numlock", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Numlock
			}),
			new KeyInfo(Key.PadDivide, "Pad Divide", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.KeypadDivide
			}),
			new KeyInfo(Key.PadMultiply, "Pad Multiply", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.KeypadMultiply
			}),
			new KeyInfo(Key.PadMinus, "Pad Minus", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.KeypadMinus
			}),
			new KeyInfo(Key.PadPlus, "Pad Plus", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.KeypadPlus
			}),
			new KeyInfo(Key.PadEnter, "Pad Enter", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.KeypadEnter
			}),
			new KeyInfo(Key.PadPeriod, "Pad Period", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.KeypadPeriod
			}),
			new KeyInfo(Key.Clear, "Clear", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.Clear
			}),
			new KeyInfo(Key.PadEquals, "Pad Equals", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.KeypadEquals
			}),
			new KeyInfo(Key.F13, "F13", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F13
			}),
			new KeyInfo(Key.F14, "F14", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F14
			}),
			new KeyInfo(Key.F15, "F15", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.F15
			}),
			new KeyInfo(Key.AltGr, "AltGr", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.AltGr
			}),
			new KeyInfo(Key.CapsLock, "CapsLock", new UnityEngine.KeyCode[]
			{
				UnityEngine.KeyCode.CapsLock
			})
		};
	}
}
