using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RemoteDesktopManager.Tests
{
    public class SendKeysTests
    {
        [Fact]
        public void PressesMappedKeysAndLogsTheOthers()
        {
            var (output, error) = StandIns.Capture(() =>
            {
                SendKeys.Send("{Enter}");
                SendKeys.Send("F5");
                SendKeys.Send("{PGDN}");
                // Key names outside VirtualKeyCode, and strings of several keys, press nothing.
                // Each one is reported on the error output in backticks.
                SendKeys.Send("{TAB}{ENTER}");
            });

            Assert.Equal(new[] { "KeyDown RETURN", "KeyUp RETURN", "KeyDown F5", "KeyUp F5" }, output.Split('\n').Where(line => line.StartsWith("Key")).Select(line => line.Trim()));
            Assert.Contains("`{PGDN}`", error);
            Assert.Contains("`{TAB}{ENTER}`", error);
        }
    }
}
