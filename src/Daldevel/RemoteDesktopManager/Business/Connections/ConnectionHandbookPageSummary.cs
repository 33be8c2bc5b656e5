using System;

namespace Daldevel.RemoteDesktopManager.Business.Connections
{
  public class ConnectionHandbookPageSummary
  {
    public Guid ID { get; set; }

    /// <summary>
    /// ID of the connection whose handbook page this summarizes.
    /// </summary>
    public Guid ConnectionID { get; set; }

    public string Name { get; set; }
  }
}
