using System;
using System.IO;
using System.Linq;
using Daldevel.RemoteDesktopManager.Business;
using Daldevel.RemoteDesktopManager.Managers;
using Xunit;

namespace RemoteDesktopManager.Tests
{
    public class FavoriteCustomFolderManagerTests
    {
        [Fact]
        public void FindsAddsAndDeletesFoldersInTheFavouritesFile()
        {
            var connection = new Connection { ID = Guid.NewGuid() };
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            // The ID is written in upper case, so Find must not depend on the case of the stored
            // ID text.
            File.WriteAllText(path, $"[{{\"Name\":\"Servers\",\"Group\":\"\",\"IDs\":[\"{connection.ID.ToString().ToUpperInvariant()}\"]}}]");
            FavoriteManager.FilePath = path;
            var manager = new FavoriteCustomFolderManager();

            Assert.Equal("Servers", manager.Find(connection).Name);
            Assert.Null(manager.Find(null));
            Assert.Null(manager.Find(new Connection { ID = Guid.NewGuid() }));

            manager.AddFolder("Production", "Databases");
            // Resetting the path drops the cached list, so the next read comes from the file and
            // shows that AddFolder saved it.
            FavoriteManager.FilePath = path;
            Assert.Equal(new[] { "Servers", "Databases" }, manager.Folders.Select(folder => folder.Name));

            manager.DeleteFolder("Servers");
            FavoriteManager.FilePath = path;
            Assert.Equal(new[] { "Databases" }, manager.Folders.Select(folder => folder.Name));
            Assert.Null(manager.Find(connection));
            File.Delete(path);
        }
    }
}
