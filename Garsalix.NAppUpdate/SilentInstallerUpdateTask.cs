/*
 * Downloads an installer into the updater's temp folder and, on a cold run, installs it silently
 * with msiexec. Prepare picks the remote name (UpdateTo, else LocalPath), keeps the download
 * target inside the temp folder, fetches the file and stores its path in a field. Execute later
 * reads that field, so Prepare must run first. A warm run of Execute only asks for a privileged
 * restart, and Rollback reports success without undoing anything.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using NAppUpdate.Framework;
using NAppUpdate.Framework.Common;
using NAppUpdate.Framework.Sources;
using NAppUpdate.Framework.Tasks;

namespace Garsalix.NAppUpdate
{
    [Serializable]
    [UpdateTaskAlias("silentInstallerUpdate")]
    public class SilentInstallerUpdateTask : UpdateTask
    {
        /// <summary>
        /// Set only by a successful Prepare; it stays null when Prepare returns early on an empty
        /// LocalPath.
        /// </summary>
        private string _installerDownloadPath;
        private string _localPath;
        private string _updateTo;

        /// <summary>
        /// Relative names are joined to the temp folder, so "setup.msi" becomes
        /// TempFolder\setup.msi.
        /// </summary>
        [NauField("localPath", "The local path of the msi to execute", true)]
        public string LocalPath
        {
            get { return _localPath; }
            set { _localPath = value; }
        }

        [NauField("updateTo", "File name on the remote location; same name as local path will be used if left blank", false)]
        public string UpdateTo
        {
            get { return _updateTo; }
            set { _updateTo = value; }
        }

        public override void Prepare(IUpdateSource source)
        {
            if (string.IsNullOrEmpty(LocalPath))
            {
                UpdateManager.Instance.Logger.Log(Logger.SeverityLevel.Warning,
                    "SilentInstallerUpdateTask: LocalPath is empty, task is a noop");
                return;
            }
            
            var updater = new FileInfo(GetType().Assembly.Location);
            // Replaces any earlier list, naming this task's own assembly file as a dependency of
            // the cold update.
            UpdateManager.Instance.Config.DependenciesForColdUpdate = new List<string> {updater.Name};

            var updateToPath = !string.IsNullOrEmpty(UpdateTo) ? UpdateTo : LocalPath;

            _installerDownloadPath = null;
            // Path.Combine returns LocalPath unchanged when it is rooted, and ".." segments can
            // climb out; the check below rejects both.
            var tmppath = Path.Combine(UpdateManager.Instance.Config.TempFolder, LocalPath);
            if (!IsInsideFolder(UpdateManager.Instance.Config.TempFolder, tmppath))
                throw new UpdateProcessFailedException("SilentInstallerUpdateTask: LocalPath must stay inside the temp folder");
            // GetData may rewrite tmppath through ref; the value it leaves is the path Execute
            // installs.
            if (!source.GetData(updateToPath, string.Empty, OnProgress, ref tmppath))
                throw new UpdateProcessFailedException("SilentInstallerUpdateTask: Failed to get file from source");

            _installerDownloadPath = tmppath;

            if (_installerDownloadPath == null)
                throw new UpdateProcessFailedException("SilentInstallerUpdateTask: Failed to get file from source");

            UpdateManager.Instance.Logger.Log("SilentInstallerUpdateTask: Prepared successfully; installer file: {0}", _installerDownloadPath);
        }

        public override TaskExecutionStatus Execute(bool coldRun)
        {
            if (!coldRun)
                return TaskExecutionStatus.RequiresPrivilegedAppRestart;

            // The path is quoted so spaces in it survive; /quiet shows no UI.
            using (var p = Process.Start("msiexec.exe", "/package \"" + _installerDownloadPath + "\" /quiet /norestart"))
            {
                if (p == null) return TaskExecutionStatus.Failed;

                // Waits 60000 ms, one minute; on timeout the task reports Failed even if msiexec
                // keeps running.
                var completed = p.WaitForExit(60000);
                // 3010: installed, a restart is needed (which /norestart leaves to the user)
                if (completed && (p.ExitCode == 0 || p.ExitCode == 3010)) return TaskExecutionStatus.Successful;

                return TaskExecutionStatus.Failed;
            }
        }

        public override bool Rollback()
        {
            return true;
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // An empty base folder means the current directory. The trailing separator stops
            // "C:\Temp" from matching "C:\TempOther\x", and the match ignores case.
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
