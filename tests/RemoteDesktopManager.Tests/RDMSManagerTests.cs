using System;
using Daldevel.RemoteDesktopManager.Business;
using Daldevel.RemoteDesktopManager.Managers;
using netDumbster.smtp;
using Xunit;

namespace RemoteDesktopManager.Tests
{
    public class RDMSManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own free port and SMTP
        /// server.
        /// </summary>
        private readonly int _port = StandIns.FreePort();
        private readonly SimpleSmtpServer _smtp;

        public RDMSManagerTests()
        {
            _smtp = SimpleSmtpServer.Start(_port);
            SmsManager.BaseAddress = StandIns.Address;
        }

        public void Dispose()
        {
            _smtp.Dispose();
        }

        [Fact]
        public void SendsTheValidationCodeByEmailAsHtmlOrPlainText()
        {
            // The last argument picks the body. False sends HTML with an image and the code at the
            // end, and true sends plain text.
            Assert.True(RDMSManager.SendTwoFactorValidationCode("127.0.0.1", _port, false, null, null, "123456", "ada@example.test", "rdm@example.test", false));
            Assert.True(RDMSManager.SendTwoFactorValidationCode("127.0.0.1", _port, false, null, null, "654321", "ada@example.test", "rdm@example.test", true));

            var html = Assert.Single(_smtp.ReceivedEmail, mail => mail.Data.Contains("Content-Type: text/html"));
            Assert.Equal("ada@example.test", html.ToAddresses[0].Address);
            Assert.Contains("<img", html.MessageParts[0].BodyData);
            Assert.EndsWith("123456", html.MessageParts[0].BodyData.Trim());
            var plain = Assert.Single(_smtp.ReceivedEmail, mail => mail.Data.Contains("Content-Type: text/plain"));
            // The email text has a space before the colon and the SMS texts don't, so each
            // assertion pins its own format.
            Assert.Equal("Your validation code is : 654321", plain.MessageParts[0].BodyData.Trim());
        }

        [Fact]
        public void SendsTheSmsCodeByEmail()
        {
            Assert.True(RDMSManager.SendTwoFactorSmsCode("127.0.0.1", _port, false, null, null, "777888", "ada@example.test", null));

            var mail = Assert.Single(_smtp.ReceivedEmail);
            Assert.Equal("info@vendor.example", mail.FromAddress.Address);
            Assert.Contains("Content-Type: text/plain", mail.Data);
            Assert.Equal("Your validation code is: 777888", mail.MessageParts[0].BodyData.Trim());
        }

        [Fact]
        public void SendsTheSmsCodeThroughTwilio()
        {
            var message = RDMSManager.SendTwoFactorSmsTwilio("AC123", "token", "+15550000001", new TwoFactorInfo { PhoneNumber = "+15551234567", ValidationCode = "246810" });

            Assert.Null(message.ErrorMessage);
            Assert.Equal("queued", message.Status);
            var sent = TwilioStandIn.Messages[message.Sid];
            Assert.Equal("+15551234567", sent["To"]);
            Assert.Equal("+15550000001", sent["From"]);
            Assert.Equal("Your validation code is: 246810", sent["Body"]);
        }

        [Fact]
        public void ReportsMissingRecipientsSettingsAndRefusedMessages()
        {
            // Nothing listens on this port, so a send would throw.
            Assert.False(RDMSManager.SendTwoFactorValidationCode("127.0.0.1", StandIns.FreePort(), false, null, null, "1", "", null, false));

            var info = new TwoFactorInfo { PhoneNumber = "+15551234567", ValidationCode = "1" };
            Assert.Equal("Missing information in Twilio configuration", RDMSManager.SendTwoFactorSmsTwilio("AC123", "token", "", info).ErrorMessage);

            var refused = RDMSManager.SendTwoFactorSmsTwilio("AC123", "token", "+15550000001", new TwoFactorInfo { ValidationCode = "1" });
            // A refusal comes back as ErrorMessage with a null Sid, not as an exception.
            Assert.Equal("A 'To' phone number is required.", refused.ErrorMessage);
            Assert.Null(refused.Sid);
        }
    }
}
