using Daldevel.RemoteDesktopManager.Business.BaseClasses;
using System;

namespace Daldevel.RemoteDesktopManager.Business.Entities
{
  /// <summary>
  /// The result of a save, with the saved item's ID.
  /// </summary>
  public class SaveInfoEntity : BaseResultEntity
  {
    public Guid ID { get; set; }
  }
}
