namespace Daldevel.RemoteDesktopManager.Managers
{
    /// <summary>
    /// Holds the keyboard that SendKeys presses keys on.
    /// </summary>
    public static class SendKeyManager
    {
        public static KeyboardSimulator KeyboardSimulator { get; } = new KeyboardSimulator();
    }
}
