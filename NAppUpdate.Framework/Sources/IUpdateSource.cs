using System;

namespace NAppUpdate.Framework.Sources
{
    public interface IUpdateSource
    {
        /// <summary>
        /// Saves the file at basePath/filePath from the source to tempLocation; true when it was saved.
        /// </summary>
        bool GetData(string filePath, string basePath, Action<int> onProgress, ref string tempLocation);
    }
}
