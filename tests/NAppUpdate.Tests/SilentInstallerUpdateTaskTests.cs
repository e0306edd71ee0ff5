/*
 * Tests SilentInstallerUpdateTask's Prepare and its warm Execute against a fake source that
 * records each requested name and writes that name into the file it saves. Each test gets a fresh
 * random temp folder, set as the TempFolder of a new shared configuration. Prepare's destination
 * and the configuration state each test checks therefore start empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Garsalix.NAppUpdate;
using NAppUpdate.Framework;
using NAppUpdate.Framework.Sources;
using NAppUpdate.Framework.Tasks;
using Xunit;

namespace NAppUpdate.Tests
{
    public class SilentInstallerUpdateTaskTests
    {
        /// <summary>
        /// The name is random for each instance, and xUnit creates a new instance for each test, so
        /// no two tests use the same folder.
        /// </summary>
        private readonly string tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SilentInstallerUpdateTaskTests()
        {
            Directory.CreateDirectory(tempFolder);
            // Replacing the whole configuration also resets DependenciesForColdUpdate to null,
            // which PrepareWithoutLocalPathDoesNothing relies on.
            UpdateManager.Instance.Config = new NauConfiguration {TempFolder = tempFolder};
        }

        // Writes the name that it was asked for at tempLocation.
        private class Source : IUpdateSource
        {
            public bool Saves = true;
            public List<string> Asked = new List<string>();

            public bool GetData(string filePath, string basePath, Action<int> onProgress, ref string tempLocation)
            {
                Asked.Add(filePath);
                if (Saves)
                    File.WriteAllText(tempLocation, filePath);
                return Saves;
            }
        }

        [Fact]
        public void PrepareFetchesUpdateToIntoTheTempFolder()
        {
            new SilentInstallerUpdateTask {LocalPath = "setup.msi", UpdateTo = "remote.msi"}.Prepare(new Source());

            // UpdateTo names the file at the source and LocalPath names the file in the temp
            // folder: the source is asked for "remote.msi", and the result lands at
            // tempFolder/setup.msi.
            Assert.Equal("remote.msi", File.ReadAllText(Path.Combine(tempFolder, "setup.msi")));
            // Prepare also records the library's dll as a file the cold update needs.
            Assert.Equal(new List<string> {"Garsalix.NAppUpdate.dll"}, UpdateManager.Instance.Config.DependenciesForColdUpdate);
        }

        [Fact]
        public void PrepareFailsOnAPathOutsideTheTempFolderOrAFailingSource()
        {
            var source = new Source();
            Assert.Throws<UpdateProcessFailedException>(() => new SilentInstallerUpdateTask {LocalPath = "../setup.msi"}.Prepare(source));
            // A LocalPath that climbs out of the temp folder is refused before the source is asked
            // for anything.
            Assert.Empty(source.Asked);

            source.Saves = false;
            // A source that reports false counts as a failure too.
            Assert.Throws<UpdateProcessFailedException>(() => new SilentInstallerUpdateTask {LocalPath = "setup.msi"}.Prepare(source));
        }

        [Fact]
        public void PrepareWithoutLocalPathDoesNothing()
        {
            var source = new Source();
            new SilentInstallerUpdateTask().Prepare(source);

            Assert.Empty(source.Asked);
            // Without a LocalPath, Prepare neither fetches a file nor touches the dependency list.
            Assert.Null(UpdateManager.Instance.Config.DependenciesForColdUpdate);
        }

        [Fact]
        public void WarmExecuteAsksForAPrivilegedRestart()
        {
            // A warm run, even of a task that was never prepared, returns
            // RequiresPrivilegedAppRestart.
            Assert.Equal(TaskExecutionStatus.RequiresPrivilegedAppRestart, new SilentInstallerUpdateTask().Execute(false));
        }
    }
}
