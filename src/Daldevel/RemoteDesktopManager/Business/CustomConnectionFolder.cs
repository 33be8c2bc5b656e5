using System.Collections.Generic;

namespace Daldevel.RemoteDesktopManager.Business;

/// <summary>
/// A custom folder as it is kept in the favourites file, with the group it was added in.
/// </summary>
public class CustomConnectionFolder : ICustomConnectionFolder
{
    public string Name { get; set; }

    public string Group { get; set; }

    public List<string> IDs { get; set; } = new List<string>();
}
