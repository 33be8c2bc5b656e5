using System;

namespace Daldevel.RemoteDesktopManager.Business.Connections
{
  /// <summary>
  /// The end of a connection log entry.
  /// </summary>
  public class LogConnectionClosedInfo
  {
    public Guid ID { get; set; }

    public DateTime End { get; set; }

    public ConnectionLogEntity ToEntity()
    {
      return new ConnectionLogEntity { ID = this.ID, End = this.End };
    }
  }
}
