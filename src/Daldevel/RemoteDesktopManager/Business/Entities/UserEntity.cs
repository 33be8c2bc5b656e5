using System;

namespace Daldevel.RemoteDesktopManager.Business.Entities
{
  public class UserEntity
  {
    public Guid ID { get; set; }

    /// <summary>
    /// This is the value that the user-name update sends to the server.
    /// </summary>
    public string Name { get; set; }
  }
}
