/*
 * Creates a directory and any missing parents; an existing directory is not an error.
 */
using System.IO;

namespace NAppUpdate.Framework.Utils
{
    public static class FileSystem
    {
        public static void CreateDir(string path)
        {
            Directory.CreateDirectory(path);
        }
    }
}
