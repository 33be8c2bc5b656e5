using System;

namespace Daldevel.RemoteDesktopManager.Business;

public class Connection
{
    /// <summary>
    /// Favourite folders find a connection by this ID.
    /// </summary>
    public Guid ID { get; set; }
}
