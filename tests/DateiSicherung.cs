using System;
using System.IO;
using System.Linq;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// Moves an existing settings file out of the way and puts it back on Dispose; creates
    /// the file's folder if missing and removes it again if it is then empty.
    /// </summary>
    internal sealed class DateiSicherung : IDisposable
    {
        private readonly string path;
        private readonly string folder;
        private readonly byte[] saved;
        private readonly bool folderCreated;

        public DateiSicherung(string path)
        {
            this.path = path;
            folder = Path.GetDirectoryName(path);
            folderCreated = !Directory.Exists(folder);
            Directory.CreateDirectory(folder);
            if (File.Exists(path))
            {
                saved = File.ReadAllBytes(path);
                File.Delete(path);
            }
        }

        public void Dispose()
        {
            if (saved != null)
            {
                File.WriteAllBytes(path, saved);
            }
            else
            {
                File.Delete(path);
            }

            if (folderCreated && !Directory.EnumerateFileSystemEntries(folder).Any())
            {
                Directory.Delete(folder);
            }
        }
    }
}
