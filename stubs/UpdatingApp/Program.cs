// Stand-in for the application being updated: it prepares one SilentInstallerUpdateTask for each
// installer named on its command line, starts the updater from its own folder and hands it the
// update order over a named pipe, as the application does for a cold update, and then exits.
// Usage: UpdatingApp.exe <source folder> <installer>[:<name at the source>] ...
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using Garsalix.NAppUpdate;
using Microsoft.Win32;
using NAppUpdate.Framework;
using NAppUpdate.Framework.Tasks;
using NAppUpdate.Framework.Utils;

namespace UpdatingApp
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var config = UpdateManager.Instance.Config;
            config.Manufacturer = "UpdatingAppMaker";
            config.ProductName = "UpdatingApp";
            var workFolder = Path.Combine(Path.GetTempPath(), config.ProductName);
            config.TempFolder = Path.Combine(workFolder, "Temp");
            config.BackupFolder = Path.Combine(workFolder, "Backup");
            config.AppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), config.ProductName);
            config.CommonAppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), config.ProductName);
            config.UpdaterFileName = "NAppUpdate.Updater.exe";

            using (var key = Registry.CurrentUser.CreateSubKey(string.Format(@"Software\{0}\{1}", config.Manufacturer, config.ProductName)))
            {
                key.SetValue("feedUnc", args[0]);
            }

            var source = new FolderSource(args[0]);
            var tasks = new List<UpdateTask>();
            for (var n = 1; n < args.Length; n++)
            {
                var parts = args[n].Split(new[] {':'}, 2);
                var task = new SilentInstallerUpdateTask
                    {
                        LocalPath = parts[0],
                        UpdateTo = parts.Length > 1 ? parts[1] : null,
                        Id = "task" + n,
                        Description = args[n]
                    };
                try
                {
                    task.Prepare(source);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    return 1;
                }
                tasks.Add(task);
            }

            var processId = Process.GetCurrentProcess().Id;
            var pipe = "UpdatingApp." + processId;
            using (var pipeServer = new NamedPipeServerStream(pipe, PipeDirection.Out))
            {
                // The updater shares this terminal, which the shell takes back once this program
                // exits; its closing "press any key" reads from here instead, and finds nothing.
                Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, config.UpdaterFileName),
                    string.Format("-server . -pipe {0} -connectTimeout 10000 -shutdownTimeout 30000", pipe))
                    {
                        UseShellExecute = false,
                        RedirectStandardInput = true
                    });
                pipeServer.WaitForConnection();
                var dto = new NauDto
                    {
                        ProcessId = processId,
                        NauConfiguration = config,
                        UpdateTasks = tasks
                    };
                new BinaryFormatter().Serialize(pipeServer, dto);
            }
            return 0;
        }
    }
}
