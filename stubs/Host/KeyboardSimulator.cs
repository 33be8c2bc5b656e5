// Stand-in for the Mac keyboard simulator, which posts keyboard events to the system (a device).
// This one writes each key it is sent to standard output.
using System;

namespace Daldevel.RemoteDesktopManager
{
    public class KeyboardSimulator
    {
        public void KeyDown(VirtualKeyCode keyCode)
        {
            Console.WriteLine($"KeyDown {keyCode}");
        }

        public void KeyUp(VirtualKeyCode keyCode)
        {
            Console.WriteLine($"KeyUp {keyCode}");
        }
    }
}
