using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Text;
using NAppUpdate.Updater;
using Xunit;

namespace NAppUpdate.Tests
{
    public class UpdaterTests
    {
        // Starts a program of the test's own folder with mono, stdin closed, and returns all it printed.
        internal static string Run(string exe, string arguments)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    StandardOutputEncoding = Encoding.UTF8
                };
            info.EnvironmentVariables["LANG"] = "C.UTF-8";
            using (var process = Process.Start(info))
            {
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void WithoutArgumentsPrintsTheUsageNotice()
        {
            var output = Run("NAppUpdate.Updater.exe", "");

            Assert.Contains(Strings.Usage, output);
            Assert.Contains(Strings.PressAnyKey, output);
        }

        // MulitLangHelper reads these with XamlReader, so they must be built as plain xaml, not baml.
        [Fact]
        public void TheWindowsLanguageDictionariesAreEmbeddedAsXaml()
        {
            var assembly = typeof(ArgsDictionary).Assembly;
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("NAppUpdate.Updater.g.resources")))
            {
                foreach (var lang in new[] {"en", "bn", "hi", "ar"})
                {
                    string type;
                    byte[] data;
                    reader.GetResourceData("resources/stringrresource." + lang + ".xaml", out type, out data);
                    Assert.Contains("x:Key=\"UpdateUI_Title\"", Encoding.UTF8.GetString(data));
                }
            }
        }
    }
}
