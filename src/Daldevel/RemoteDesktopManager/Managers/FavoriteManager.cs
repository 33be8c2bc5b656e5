using Daldevel.RemoteDesktopManager.Business;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace Daldevel.RemoteDesktopManager.Managers
{
    /// <summary>
    /// The favourite folders, read from the favourites file on first use.
    /// </summary>
    public static class FavoriteManager
    {
        private static string _filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RemoteDesktopManager", "Favorites.json");
        private static List<CustomConnectionFolder> _folders;

        /// <summary>
        /// The favourites file; setting it makes the next use read that file afresh.
        /// </summary>
        public static string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                // Dropping the cache makes the next access reload from the new path. Unsaved
                // additions and deletions are lost.
                _folders = null;
            }
        }

        /// <summary>
        /// This is a new array each time, so adding to or replacing items in it leaves the list
        /// unchanged.
        /// </summary>
        public static ICustomConnectionFolder[] Folders => LoadedFolders.ToArray();

        private static List<CustomConnectionFolder> LoadedFolders
        {
            get
            {
                if (_folders == null)
                {
                    // A missing file, or a file holding JSON null, gives an empty list. Malformed
                    // JSON throws from the deserializer.
                    _folders = File.Exists(_filePath)
                        ? JsonConvert.DeserializeObject<List<CustomConnectionFolder>>(File.ReadAllText(_filePath)) ?? new List<CustomConnectionFolder>()
                        : new List<CustomConnectionFolder>();
                }
                return _folders;
            }
        }

        public static void AddFolder(string currentGroup, string name)
        {
            LoadedFolders.Add(new CustomConnectionFolder { Group = currentGroup, Name = name });
        }

        public static void DeleteFolder(string name)
        {
            // This removes every folder with that name, not just the first. If nothing matches,
            // nothing changes.
            LoadedFolders.RemoveAll(folder => folder.Name == name);
        }

        public static void SaveFavoriteFolders()
        {
            // GetFullPath makes a bare file name resolve to the working directory, so
            // GetDirectoryName never yields an empty string for CreateDirectory.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_filePath)));
            File.WriteAllText(_filePath, JsonConvert.SerializeObject(LoadedFolders, Formatting.Indented));
        }
    }
}
