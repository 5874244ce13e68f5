// Part of a plain stand-in for the XNA 3.1 framework (XNA 3.1 cannot be had or run here),
// written for this project; it is not the real framework. This file: storage. A container is a
// folder <root>/<titleName>, root being $XNA_STORAGE_ROOT or ./SavedGames.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        internal static readonly StorageDevice Default = new StorageDevice();

        private StorageDevice() { }

        public bool IsConnected { get { return true; } }

        public StorageContainer OpenContainer(string titleName)
        {
            if (string.IsNullOrEmpty(titleName)) throw new ArgumentNullException("titleName");
            string root = Environment.GetEnvironmentVariable("XNA_STORAGE_ROOT");
            if (string.IsNullOrEmpty(root)) root = System.IO.Path.Combine(Directory.GetCurrentDirectory(), "SavedGames");
            return new StorageContainer(titleName, System.IO.Path.Combine(System.IO.Path.GetFullPath(root), titleName));
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        internal StorageContainer(string titleName, string path)
        {
            TitleName = titleName;
            Path = path;
            Directory.CreateDirectory(path);
        }

        public static string TitleLocation { get { return AppContext.BaseDirectory; } }
        public string Path { get; private set; }
        public string TitleName { get; private set; }
        public bool IsDisposed { get; private set; }

        public void Dispose() { IsDisposed = true; }
    }
}
