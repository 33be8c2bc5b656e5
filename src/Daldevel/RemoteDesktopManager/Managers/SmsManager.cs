using Daldevel.RemoteDesktopManager.Business;
using Daldevel.RemoteDesktopManager.Business.Twilio.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Daldevel.RemoteDesktopManager.Managers
{
    /// <summary>
    /// Sends text messages through Twilio's REST API.
    /// </summary>
    public static class SmsManager
    {
        /// <summary>
        /// The address of Twilio's REST API.
        /// </summary>
        public static string BaseAddress { get; set; } = "https://api.twilio.com";

        /// <summary>
        /// Texts the validation code to the user's phone number. An error answer comes back as a
        /// Message whose ErrorMessage is the service's message.
        /// </summary>
        public static Message SendSms(string accountSid, string authToken, string from, TwoFactorInfo twoFactorInfo)
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(accountSid + ":" + authToken)));
                var content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    ["To"] = twoFactorInfo.PhoneNumber,
                    ["From"] = from,
                    ["Body"] = string.Format(Properties.MsgResources.YourValidationCodeIsX, twoFactorInfo.ValidationCode)
                });
                var response = client.PostAsync($"{BaseAddress.TrimEnd('/')}/2010-04-01/Accounts/{accountSid}/Messages.json", content).Result;
                string json = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    return new Message { ErrorMessage = (string)JObject.Parse(json)["message"] };
                }
                return JsonConvert.DeserializeObject<Message>(json);
            }
        }
    }
}
