using Daldevel.RemoteDesktopManager.Business.BaseClasses;
using Daldevel.RemoteDesktopManager.Business.Connections;
using Daldevel.RemoteDesktopManager.Business.Entities;
using Daldevel.RemoteDesktopManager.Business.Options;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;

namespace Daldevel.RemoteDesktopManager.Business.DataSources.RDMSWebAPIProxy
{
  /// <summary>
  /// Calls the data source's web API: each call posts its argument as JSON and reads the result
  /// entity back.
  /// </summary>
  public class WebApiProxy
  {
    private readonly HttpClient client;
    private readonly Action<string> debugLogger;

    public WebApiProxy(string serverUrl, Action<string> debugLogger)
    {
      this.client = new HttpClient { BaseAddress = new Uri(serverUrl.TrimEnd('/') + "/") };
      this.debugLogger = debugLogger;
    }

    public BaseResultEntity UpdateConnectionHandbookPageSummaries(ConnectionHandbookPageSummary[] summaries)
    {
      return this.Post<BaseResultEntity>("api/connection-handbook-page-summaries", summaries);
    }

    public SaveInfoEntity UpdateLogEntry(ConnectionLogEntity logEntry)
    {
      return this.Post<SaveInfoEntity>("api/connection-log", logEntry);
    }

    public SaveInfoEntity UpdateLogEntryEnd(ConnectionLogEntity logEntry)
    {
      return this.Post<SaveInfoEntity>("api/connection-log/end", logEntry);
    }

    public SaveInfoEntity UpdatePasswordConfiguration(PasswordConfiguration configuration)
    {
      return this.Post<SaveInfoEntity>("api/password-configuration", configuration);
    }

    public BaseResultEntity UpdateUserName(UserEntity user)
    {
      return this.Post<BaseResultEntity>("api/user-name", user);
    }

    public SaveInfoEntity UploadAttachmentDocument(Guid documentId, byte[] content)
    {
      // The bytes go through the same JSON serializer, which writes a byte array as a Base64
      // string: {1, 2, 3} becomes "AQID".
      return this.Post<SaveInfoEntity>($"api/attachments/{documentId}", content);
    }

    private T Post<T>(string path, object value)
    {
      this.debugLogger($"POST {this.client.BaseAddress}{path}");
      var content = new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");
      // .Result blocks the calling thread until the reply arrives. The status code is not
      // inspected, so whatever body comes back is read as T.
      var response = this.client.PostAsync(path, content).Result;
      return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
    }
  }
}
