/*
 * End-to-end tests in which each test runs the application, which prepares tasks, starts the
 * updater and sends it the order. Each test then reads back the printed output, the fixed temp and
 * backup folders and the feedUnc registry value. Stubs() finds the stubs folder from this source
 * file's path; putting that folder first on PATH decides which msiexec the updater finds, and
 * passing null leaves PATH unchanged. A successful run must install every installer, remove both
 * folders and delete feedUnc. A failed run must roll back, remove the backup folder and leave
 * feedUnc as the application set it.
 */
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using NAppUpdate.Updater;
using Xunit;

namespace NAppUpdate.Tests
{
    // Runs UpdatingApp.exe, which starts the updater beside it, on a source folder of two installers.
    public class UpdateRunTests
    {
        /// <summary>
        /// These paths must match the folders UpdatingApp derives from Path.GetTempPath() and its
        /// product name; the tests only check the folders and never create them.
        /// </summary>
        private static readonly string TempFolder = Path.Combine(Path.GetTempPath(), "UpdatingApp", "Temp");
        private static readonly string BackupFolder = Path.Combine(Path.GetTempPath(), "UpdatingApp", "Backup");
        private readonly string source = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public UpdateRunTests()
        {
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "setup.msi"), "1");
            File.WriteAllText(Path.Combine(source, "other.msi"), "2");
            File.WriteAllText(Path.Combine(source, "{empty}.msi"), "");
        }

        private static string Stubs([CallerFilePath] string file = "")
        {
            // CallerFilePath supplies this file's path at build time,
            // tests/NAppUpdate.Tests/UpdateRunTests.cs, so going two levels up from its folder
            // reaches the root that holds stubs.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "stubs"));
        }

        private static object FeedUnc()
        {
            // The key is opened read-only, and a missing key gives null instead of an exception.
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\UpdatingAppMaker\UpdatingApp"))
                return key == null ? null : key.GetValue("feedUnc");
        }

        [Fact]
        public void AnUpdateInstallsEveryInstallerAndCleansUp()
        {
            // Arguments are the source folder, setup.msi fetched under its own name, and
            // second.msi fetched from other.msi at the source, which become task1 and task2.
            var output = UpdaterTests.Run("UpdatingApp.exe", source + " setup.msi second.msi:other.msi", Stubs());

            Assert.Contains("msiexec: installed " + Path.Combine(TempFolder, "setup.msi"), output);
            Assert.Contains("msiexec: installed " + Path.Combine(TempFolder, "second.msi"), output);
            Assert.Contains(Strings.Info11, output);
            Assert.False(Directory.Exists(TempFolder));
            Assert.False(Directory.Exists(BackupFolder));
            // A completed update deletes the feedUnc value that UpdatingApp wrote.
            Assert.Null(FeedUnc());
        }

        // msiexec.exe not found, or an installer that it refuses (its name a format string's braces)
        [Theory]
        [InlineData("setup.msi", false)]
        [InlineData("{empty}.msi", true)]
        public void AFailedTaskIsRolledBack(string installer, bool withMsiexec)
        {
            var output = UpdaterTests.Run("UpdatingApp.exe", source + " " + installer, withMsiexec ? Stubs() : null);

            // The line must appear, and before Strings.Info10; IndexOf returns -1 when the line is
            // missing, which InRange rejects.
            var rolledBack = output.IndexOf("task1[" + installer + "] - ОК");
            Assert.InRange(rolledBack, 0, output.IndexOf(Strings.Info10));
            Assert.False(Directory.Exists(BackupFolder));
            // After a rollback, feedUnc still holds the source folder that UpdatingApp stored.
            Assert.Equal(source, FeedUnc());
        }

        [Fact]
        public void AnOrderWithoutTasksIsRefused()
        {
            // With only the source folder given, the order carries an empty task list, and the
            // test expects the Strings.Err03 message.
            Assert.Contains(Strings.Err03, UpdaterTests.Run("UpdatingApp.exe", source));
        }
    }
}
