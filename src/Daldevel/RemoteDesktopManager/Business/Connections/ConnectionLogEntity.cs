using System;

namespace Daldevel.RemoteDesktopManager.Business.Connections
{
  /// <summary>
  /// One entry of a connection's log: when the connection was opened and, once known, closed.
  /// </summary>
  public class ConnectionLogEntity
  {
    public Guid ID { get; set; }

    public Guid ConnectionID { get; set; }

    public DateTime Start { get; set; }

    public DateTime? End { get; set; }
  }
}
