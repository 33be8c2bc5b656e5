using Daldevel.RemoteDesktopManager.Business.BaseClasses;
using Daldevel.RemoteDesktopManager.Business.Connections;
using Daldevel.RemoteDesktopManager.Business.DataSources.RDMSWebAPIProxy;
using Daldevel.RemoteDesktopManager.Business.Entities;
using Daldevel.RemoteDesktopManager.Business.Options;
using System;

namespace Daldevel.RemoteDesktopManager.Business.DataSources
{
  public sealed partial class RDMSWebApiClient
  {
    private readonly WebApiProxy _webApiProxy;

    public RDMSWebApiClient(string serverUrl)
    {
      // The logger is static and set only on the first construction. Every later client and its
      // proxy log through that same delegate.
      if (RDMSWebApiClient.DebugLogHolder.DebugLogger == null)
      {
        RDMSWebApiClient.DebugLogHolder.DebugLogger = RDMSWebApiClient.DebugLogHolder.Instance.LogDebugMessage;
      }
      this._webApiProxy = new WebApiProxy(serverUrl, RDMSWebApiClient.DebugLogHolder.DebugLogger);
    }

    public BaseResultEntity UpdateConnectionHandbookPageSummaries(ConnectionHandbookPageSummary[] summaries)
    {
      var closure = new SummariesUpdateClosure { Owner = this, Summaries = summaries };
      return this.RunUpdate(closure.RunUpdateSummaries);
    }

    public SaveInfoEntity UpdateLogEntry(ConnectionLogEntity logEntry)
    {
      var closure = new LogEntryUpdateClosure { Owner = this, LogEntry = logEntry };
      return (SaveInfoEntity)this.RunUpdate(closure.RunUpdateLogEntry);
    }

    public SaveInfoEntity UpdateLogEntryEnd(LogConnectionClosedInfo closedInfo)
    {
      var closure = new LogEntryEndUpdateClosure { Owner = this, ClosedInfo = closedInfo };
      return (SaveInfoEntity)this.RunUpdate(closure.RunUpdateLogEntryEnd);
    }

    public SaveInfoEntity UpdatePasswordConfiguration(PasswordConfiguration configuration)
    {
      var closure = new PasswordConfigUpdateClosure { Owner = this, Configuration = configuration };
      return (SaveInfoEntity)this.RunUpdate(closure.RunUpdatePasswordConfiguration);
    }

    public BaseResultEntity UpdateUserName(UserEntity user)
    {
      var closure = new UserNameUpdateClosure { Owner = this, User = user };
      return this.RunUpdate(closure.RunUpdateUserName);
    }

    public SaveInfoEntity UploadAttachmentDocument(Guid documentId, byte[] content)
    {
      var closure = new AttachmentUploadClosure { Owner = this, DocumentId = documentId, Content = content };
      return (SaveInfoEntity)this.RunUpdate(closure.RunUploadAttachment);
    }

    /// <summary>
    /// This only runs the delegate. Callers that return SaveInfoEntity cast the result back, so
    /// their closures have to produce one.
    /// </summary>
    private BaseResultEntity RunUpdate(ResultFactory<BaseResultEntity> update)
    {
      return update();
    }
  }
}
