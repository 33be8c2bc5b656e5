using Daldevel.RemoteDesktopManager.Business.BaseClasses;
using Daldevel.RemoteDesktopManager.Business.Connections;
using Daldevel.RemoteDesktopManager.Business.Entities;
using Daldevel.RemoteDesktopManager.Business.Options;
using System;

namespace Daldevel.RemoteDesktopManager.Business.ServiceAPI
{
  /// <summary>
  /// The updates a client sends to the data source's server.
  /// </summary>
  public interface IRDMSClient
  {
    BaseResultEntity UpdateConnectionHandbookPageSummaries(ConnectionHandbookPageSummary[] summaries);

    SaveInfoEntity UpdateLogEntry(ConnectionLogEntity logEntry);

    /// <summary>
    /// This takes only the closing info, not the whole entry. The result's ID is the ID of the
    /// entry being ended.
    /// </summary>
    SaveInfoEntity UpdateLogEntryEnd(LogConnectionClosedInfo closedInfo);

    SaveInfoEntity UpdatePasswordConfiguration(PasswordConfiguration configuration);

    BaseResultEntity UpdateUserName(UserEntity user);

    SaveInfoEntity UploadAttachmentDocument(Guid documentId, byte[] content);
  }
}
