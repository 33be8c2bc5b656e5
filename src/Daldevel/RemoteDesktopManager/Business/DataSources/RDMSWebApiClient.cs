/*
 * Each nested closure class holds the owning client plus the arguments for one web API call. Its
 * parameterless Run method passes those fields to the owner's _webApiProxy, so the call can be set
 * up now and run later. The ResultFactory delegate describes such a parameterless call that
 * returns a result entity. DebugLogHolder sends verbose debug messages through ProfileService.
 */
using Daldevel.RemoteDesktopManager.Business;
using Daldevel.RemoteDesktopManager.Business.BaseClasses;
using Daldevel.RemoteDesktopManager.Business.Connections;
using Daldevel.RemoteDesktopManager.Business.DataSources.RDMSWebAPIProxy;
using Daldevel.RemoteDesktopManager.Business.Entities;
using Daldevel.RemoteDesktopManager.Business.Options;
using Daldevel.RemoteDesktopManager.Business.ServiceAPI;
using Daldevel.RemoteDesktopManager.Kernel;
using Daldevel.RemoteDesktopManager.Managers;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Daldevel.RemoteDesktopManager.Business.DataSources
{
  public sealed partial class RDMSWebApiClient : IRDMSClient
  {
    /// <summary>
    /// The out variance lets a factory for a derived result type be used where a factory for a base
    /// result type is expected.
    /// </summary>
    private delegate TResult ResultFactory<out TResult>() where TResult : BaseResultEntity;

    private sealed class SummariesUpdateClosure
    {
      public RDMSWebApiClient Owner;
      public ConnectionHandbookPageSummary[] Summaries;

      /// <summary>
      /// Owner must be set before this runs, or reading _webApiProxy throws a
      /// NullReferenceException; the same holds for every closure here.
      /// </summary>
      internal BaseResultEntity RunUpdateSummaries()
      {
        return this.Owner._webApiProxy.UpdateConnectionHandbookPageSummaries(this.Summaries);
      }
    }

    private sealed class LogEntryUpdateClosure
    {
      public RDMSWebApiClient Owner;
      public ConnectionLogEntity LogEntry;

      internal SaveInfoEntity RunUpdateLogEntry()
      {
        return this.Owner._webApiProxy.UpdateLogEntry(this.LogEntry);
      }
    }

    private sealed class LogEntryEndUpdateClosure
    {
      public RDMSWebApiClient Owner;
      public LogConnectionClosedInfo ClosedInfo;

      internal SaveInfoEntity RunUpdateLogEntryEnd()
      {
        // ToEntity is called only when the closure runs, so any changes to ClosedInfo made after
        // it was captured are still sent.
        return this.Owner._webApiProxy.UpdateLogEntryEnd(this.ClosedInfo.ToEntity());
      }
    }

    private sealed class PasswordConfigUpdateClosure
    {
      public RDMSWebApiClient Owner;
      public PasswordConfiguration Configuration;

      internal SaveInfoEntity RunUpdatePasswordConfiguration()
      {
        return this.Owner._webApiProxy.UpdatePasswordConfiguration(this.Configuration);
      }
    }

    private sealed class UserNameUpdateClosure
    {
      public RDMSWebApiClient Owner;
      public UserEntity User;

      internal BaseResultEntity RunUpdateUserName()
      {
        return this.Owner._webApiProxy.UpdateUserName(this.User);
      }
    }

    private sealed class AttachmentUploadClosure
    {
      public RDMSWebApiClient Owner;
      public Guid DocumentId;
      public byte[] Content;

      internal SaveInfoEntity RunUploadAttachment()
      {
        return this.Owner._webApiProxy.UploadAttachmentDocument(this.DocumentId, this.Content);
      }
    }

    [Serializable]
    private sealed class DebugLogHolder
    {
      /// <summary>
      /// The instance is created once with the type and has no instance fields, so every caller can
      /// share it.
      /// </summary>
      public static readonly RDMSWebApiClient.DebugLogHolder Instance = new RDMSWebApiClient.DebugLogHolder();
      /// <summary>
      /// Filled by the first client constructed, unless a caller has set it before.
      /// </summary>
      public static Action<string> DebugLogger;

      internal void LogDebugMessage(string message)
      {
        // The message gets a localized prefix, looked up by its numeric id, and is logged at the
        // Verbose profiler level.
        ProfileService.LogDebug(LocalizedStrings.StringResolver.GetString(229893) + message, ProfilerLevel.Verbose);
      }
    }
  }
}
