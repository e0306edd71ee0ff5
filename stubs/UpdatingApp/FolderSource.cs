// Part of the stand-in for the application being updated: the update source it hands to Prepare,
// a folder on this machine.
using System;
using System.IO;
using NAppUpdate.Framework.Sources;

namespace UpdatingApp
{
    public class FolderSource : IUpdateSource
    {
        private readonly string folder;

        public FolderSource(string folder)
        {
            this.folder = folder;
        }

        public bool GetData(string filePath, string basePath, Action<int> onProgress, ref string tempLocation)
        {
            var path = Path.Combine(folder, basePath, filePath);
            if (!File.Exists(path))
                return false;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(tempLocation)));
            File.Copy(path, tempLocation, true);
            onProgress(100);
            return true;
        }
    }
}
