// Stand-in for XNA Framework 3.1: storage. There is one storage device, always connected. A
// container is the folder of that name under the storage root, which is the folder named by the
// environment variable XNA_STORAGE (read at each call), or "Storage" in the current folder when
// it is unset; the folder is created when the container is opened.

using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        internal StorageDevice()
        {
        }

        public bool IsConnected
        {
            get { return true; }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            string root = Environment.GetEnvironmentVariable("XNA_STORAGE");
            if (string.IsNullOrEmpty(root))
            {
                root = "Storage";
            }
            string path = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, titleName));
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        private readonly string path;

        internal StorageContainer(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get { return path; }
        }

        public void Dispose()
        {
        }
    }
}
