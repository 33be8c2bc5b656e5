/*
 * Presents the favorite folders held by FavoriteManager as custom connection folders. Folders and
 * Find read FavoriteManager.Folders afresh on each call, so they always see the current list.
 * AddFolder and DeleteFolder change that list and then save it at once.
 */
using System;
using System.Linq;
using Daldevel.RemoteDesktopManager.Managers;
namespace Daldevel.RemoteDesktopManager.Business;

public class FavoriteCustomFolderManager : CustomFolderManager
{
    public FavoriteCustomFolderManager()
    {
    }

    public override ICustomConnectionFolder[] Folders => FavoriteManager.Folders;

    public override ICustomConnectionFolder Find(Connection connection)
    {
        if (connection == null)
        {
            return null;
        }
        ICustomConnectionFolder[] folders = FavoriteManager.Folders;
        // IDs are held as strings, so the Guid-like ID is turned into text and compared ignoring
        // case under the current culture. The first folder holding it wins, and no match gives
        // null.
        string connectionId = connection.ID.ToString();
        foreach (ICustomConnectionFolder folder in folders)
        {
            if (folder.IDs.Contains(connectionId, StringComparer.CurrentCultureIgnoreCase))
            {
                return folder;
            }
        }

        return null;
    }

    public void AddFolder(string currentGroup, string name)
    {
        FavoriteManager.AddFolder(currentGroup, name);
        // Saving right after each change keeps the stored favorite folders in step with the
        // in-memory list.
        FavoriteManager.SaveFavoriteFolders();
    }

    public void DeleteFolder(string customFolderName)
    {
        FavoriteManager.DeleteFolder(customFolderName);
        FavoriteManager.SaveFavoriteFolders();
    }
}
