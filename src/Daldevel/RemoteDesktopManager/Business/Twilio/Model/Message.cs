using Newtonsoft.Json;

namespace Daldevel.RemoteDesktopManager.Business.Twilio.Model
{
    /// <summary>
    /// A message as Twilio's REST API answers it.
    /// </summary>
    public class Message
    {
        [JsonProperty("sid")]
        public string Sid { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("error_message")]
        public string ErrorMessage { get; set; }
    }
}
