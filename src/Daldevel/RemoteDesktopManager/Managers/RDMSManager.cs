/*
 * Delivers two-factor validation codes by SMTP email or, given Twilio settings, by SMS. Both email
 * methods format the code into a body and pass it to SendEmailPrivately, which builds a message
 * with a fixed subject and uses the default sender when fromEmail is null; SendEmail then sends it
 * over SMTP. SMTP failures surface as exceptions from Send, not as false.
 */
using Daldevel.RemoteDesktopManager.Business;
using Daldevel.RemoteDesktopManager.Business.Twilio.Model;
using System.Net.Mail;

namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class RDMSManager
    {
        private const string EMAIL_FROM = "info@vendor.example";
        // Two factor authentication via SMS
        public static bool SendTwoFactorSmsCode(string host, int port, bool emailEnableSSL, string userName, string password, string twoFactorValidationCode,
            string specificEmail, string fromEmail)
        {
            string smsCodeMessage = string.Format(Properties.MsgResources.YourValidationCodeIsX, twoFactorValidationCode);

            // Sends the code as plain text, because isBodyHtml is false.
            return SendEmailPrivately(host, port, emailEnableSSL, userName, password, specificEmail, smsCodeMessage, false, fromEmail);
        }
        public static Message SendTwoFactorSmsTwilio(string twilioAccountSid, string twilioAuthToken, string twilioFrom, TwoFactorInfo twoFactorInfo)
        {
            // All three Twilio settings must be non-empty; otherwise nothing is sent and the
            // returned Message only carries an error text.
            if (!string.IsNullOrEmpty(twilioAccountSid) && !string.IsNullOrEmpty(twilioAuthToken) && !string.IsNullOrEmpty(twilioFrom))
            {
                return (SmsManager.SendSms(twilioAccountSid, twilioAuthToken, twilioFrom, twoFactorInfo));
            }
            return (new Message { ErrorMessage = "Missing information in Twilio configuration" });
        }

        // Two factor authentication via Email (simple and plaintext)
        public static bool SendTwoFactorValidationCode(string host, int port, bool emailEnableSSL, string userName, string password, string twoFactorValidationCode,
            string specificEmail, string fromEmail, bool isPlainText)
        {
            string twoFactorEmail = "<img src=\"http://web.vendor.example/images/emails/gateway/logo.png?v1\" style=\"height: 100px; float: left; width: 400px; \" /><br /><br /><br /><br /><br /><br />{0}";
            string twoFactorEmailPlainText = "Your validation code is : {0}";

            // isPlainText picks the template; for code "123456" the HTML body ends with 123456
            // after the image and breaks.
            string body = string.Format(isPlainText ? twoFactorEmailPlainText : twoFactorEmail, twoFactorValidationCode);

            // Passing !isPlainText keeps IsBodyHtml matched to the chosen template.
            return SendEmailPrivately(host, port, emailEnableSSL, userName, password, specificEmail, body, !isPlainText, fromEmail);
        }

        private static bool SendEmailPrivately(string host, int port, bool emailEnableSSL, string userName, string password, string toEmail, string body, bool isBodyHtml, string fromEmail)
        {
            // A null or empty recipient returns false before any message or connection is made.
            if (string.IsNullOrEmpty(toEmail))
                return false;

            MailMessage mailMsg = new MailMessage();
            mailMsg.From = new MailAddress(fromEmail ?? EMAIL_FROM);

            if (!string.IsNullOrEmpty(toEmail))
                mailMsg.To.Add(new MailAddress(toEmail));

            mailMsg.Subject = "RDM emailing";
            mailMsg.IsBodyHtml = isBodyHtml;
            mailMsg.Body = body;

            return SendEmail(mailMsg, host, port, emailEnableSSL, userName, password);
        }

        private static bool SendEmail(MailMessage mail, string host, int port, bool emailEnableSSL, string userName, string password)
        {
            using SmtpClient smtpClient = new SmtpClient(host, port);
            // With default credentials off and no userName, the client connects without
            // credentials.
            smtpClient.UseDefaultCredentials = false;
            smtpClient.EnableSsl = emailEnableSSL;

            if (!string.IsNullOrEmpty(userName))
            {
                smtpClient.Credentials = new System.Net.NetworkCredential(userName, password);
            }

            smtpClient.Send(mail);
            // True only means Send returned without throwing.
            return true;
        }
    }
}
