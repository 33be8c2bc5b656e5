using System.Collections.Generic;

namespace Daldevel.RemoteDesktopManager.Business;

/// <summary>
/// A custom folder: its name and the IDs, as text, of the connections it lists.
/// </summary>
public interface ICustomConnectionFolder
{
    string Name { get; }

    List<string> IDs { get; }
}
