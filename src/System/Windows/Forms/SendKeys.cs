using System;
using System.Linq;
using Daldevel.RemoteDesktopManager;
using Daldevel.RemoteDesktopManager.Managers;
using Daldevel.RemoteDesktopManager.Services;
using RemoteDesktopManager = Daldevel.RemoteDesktopManager;

namespace System.Windows.Forms
{
	/// <summary>
	/// Stands in for the System.Windows.Forms SendKeys call on the Mac, so callers keep using the
	/// Forms namespace and name.
	/// </summary>
	public class SendKeys
	{
		public static void Send(string keys)
		{
			// Every brace is dropped, not just the outer pair, so "{ENTER}", "ENTER" and "{EN}TER"
			// all become "ENTER". A null keys throws here.
			var validKeys = keys.Where(c => !new char[] { '{', '}' }.Contains(c));
			var validKeysString = new string(validKeys.ToArray());
			// Upper-casing makes matching case-insensitive, so "{Enter}" and "{enter}" both match
			// "ENTER".
			var validKeysUpper = validKeysString.ToUpperInvariant();
			RemoteDesktopManager.VirtualKeyCode keyCode = RemoteDesktopManager.VirtualKeyCode.NOOP;
			// Only a whole single key name matches; a string naming two keys, such as
			// "{TAB}{ENTER}", becomes "TABENTER" and falls through to the log.
			switch (validKeysUpper)
			{
				case "BACKSPACE":
					keyCode = RemoteDesktopManager.VirtualKeyCode.BACK;
					break;

				case "CAPSLOCK":
					keyCode = RemoteDesktopManager.VirtualKeyCode.CAPITAL;
					break;

				case "DEL":
					keyCode = RemoteDesktopManager.VirtualKeyCode.DELETE;
					break;

				case "DOWN":
					keyCode = RemoteDesktopManager.VirtualKeyCode.DOWN;
					break;

				case "DELETE":
					keyCode = RemoteDesktopManager.VirtualKeyCode.DELETE;
					break;

				case "END":
					keyCode = RemoteDesktopManager.VirtualKeyCode.END;
					break;

				case "ENTER":
					keyCode = RemoteDesktopManager.VirtualKeyCode.RETURN;
					break;

				case "ESC":
					keyCode = RemoteDesktopManager.VirtualKeyCode.ESCAPE;
					break;

				case "HOME":
					keyCode = RemoteDesktopManager.VirtualKeyCode.HOME;
					break;

				case "INS":
					keyCode = RemoteDesktopManager.VirtualKeyCode.INSERT;
					break;

				case "INSERT":
					keyCode = RemoteDesktopManager.VirtualKeyCode.INSERT;
					break;

				case "LEFT":
					keyCode = RemoteDesktopManager.VirtualKeyCode.LEFT;
					break;

				case "NUMLOCK":
					break;

				case "PGDN":
					break;

				case "PGUP":
					break;

				case "PRTSC":
					break;

				case "PRTSCR":
					break;

				case "RIGHT":
					keyCode = RemoteDesktopManager.VirtualKeyCode.RIGHT;
					break;

				case "SCROLLLOCK":
					break;

				case "TAB":
					keyCode = RemoteDesktopManager.VirtualKeyCode.TAB;
					break;

				case "UP":
					keyCode = RemoteDesktopManager.VirtualKeyCode.UP;
					break;

				case "F1":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F1;
					break;

				case "F2":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F2;
					break;

				case "F3":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F3;
					break;

				case "F4":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F4;
					break;

				case "F5":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F5;
					break;

				case "F6":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F6;
					break;

				case "F7":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F7;
					break;

				case "F8":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F8;
					break;

				case "F9":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F9;
					break;

				case "F10":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F10;
					break;

				case "F11":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F11;
					break;

				case "F12":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F12;
					break;

				case "F13":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F13;
					break;

				case "F14":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F14;
					break;

				case "F15":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F15;
					break;

				case "F16":
					keyCode = RemoteDesktopManager.VirtualKeyCode.F16;
					break;

				case "ADD":
					keyCode = RemoteDesktopManager.VirtualKeyCode.ADD;
					break;

				case "SUBTRACT":
					keyCode = RemoteDesktopManager.VirtualKeyCode.SUBTRACT;
					break;

				case "MULTIPLY":
					keyCode = RemoteDesktopManager.VirtualKeyCode.MULTIPLY;
					break;

				case "DIVIDE":
					keyCode = RemoteDesktopManager.VirtualKeyCode.DIVIDE;
					break;
			}

			// NOOP means either no case matched or the name has no mapping here, such as NUMLOCK,
			// PGDN, PGUP, PRTSC, PRTSCR and SCROLLLOCK, which leave keyCode unset; all of these
			// are logged, never pressed.
			if (keyCode != RemoteDesktopManager.VirtualKeyCode.NOOP)
			{
				// The key is pressed once: a key-down, then its key-up.
				SendKeyManager.KeyboardSimulator.KeyDown(keyCode);
				SendKeyManager.KeyboardSimulator.KeyUp(keyCode);
			}
			else
			{
				// The log shows the raw input with its braces, not the stripped, upper-cased name
				// that was matched.
				Kernel.LogService.LogDebug($"Spechial key `{keys}` was not recognized.", DebugLevel.Low);
			}
		}
	}
}
