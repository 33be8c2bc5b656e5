namespace Daldevel.RemoteDesktopManager.Business;

/// <summary>
/// Base of the managers that serve one kind of custom folder.
/// </summary>
public abstract class CustomFolderManager
{
    public abstract ICustomConnectionFolder[] Folders { get; }

    public abstract ICustomConnectionFolder Find(Connection connection);
}
