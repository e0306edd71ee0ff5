/*
 * Runs the built programs under mono and checks what they print. The updater must show the usage
 * notice when given no arguments. A start without the timeout arguments must print an error but
 * not Info020. A start with the timeouts but no pipe server must print Info020, the error and the
 * key prompt. Run, which UpdateRunTests also uses, closes stdin at once, forces a UTF-8 locale and
 * kills a process still running after a minute. The last test checks that four language
 * dictionaries in the updater's g.resources are stored as readable xaml.
 */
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
        // Starts a program of the test's own folder with mono, stdin closed, and returns all it printed
        // within a minute; pathFolder, when given, goes in front of PATH.
        internal static string Run(string exe, string arguments, string pathFolder = null)
        {
            // The exe path is quoted because the base directory may contain spaces; the arguments
            // follow unquoted, so they split at spaces.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    StandardOutputEncoding = Encoding.UTF8
                };
            // A UTF-8 locale makes mono write the console output as UTF-8, which matches
            // StandardOutputEncoding, so non-ASCII text reads back intact.
            info.EnvironmentVariables["LANG"] = "C.UTF-8";
            if (pathFolder != null)
                info.EnvironmentVariables["PATH"] = pathFolder + Path.PathSeparator + info.EnvironmentVariables["PATH"];
            using (var process = Process.Start(info))
            {
                // Stdin is closed before the output is read, so a read of a key in the child sees
                // end of input instead of blocking.
                process.StandardInput.Close();
                // Reading asynchronously lets the wait below time out instead of blocking on a
                // child that never ends.
                var output = process.StandardOutput.ReadToEndAsync();
                if (!output.Wait(60000))
                    process.Kill(); // a program that waits for an updater that never came
                return output.Result;
            }
        }

        [Fact]
        public void WithoutArgumentsPrintsTheUsageNotice()
        {
            var output = Run("NAppUpdate.Updater.exe", "");

            Assert.Contains(Strings.Usage, output);
            Assert.Contains(Strings.PressAnyKey, output);
        }

        [Fact]
        public void ABadStartPrintsTheErrorAndEnds()
        {
            // This start leaves out connectTimeout and shutdownTimeout, which UpdatingApp always
            // passes.
            var missingArgument = Run("NAppUpdate.Updater.exe", "-server . -pipe nobody");
            // The same start plus both timeouts; no pipe server named "nobody" is running, so no
            // connection is made.
            var noServer = Run("NAppUpdate.Updater.exe", "-server . -pipe nobody -connectTimeout 200 -shutdownTimeout 200");

            // Only the error tag is matched, whatever precedes it on the line.
            Assert.Contains("][Error] ", missingArgument);
            Assert.DoesNotContain(Strings.Info020, missingArgument);
            Assert.Contains(Strings.Info020, noServer);
            Assert.Contains("][Error] ", noServer);
            Assert.Contains(Strings.PressAnyKey, noServer);
        }

        // MulitLangHelper reads these with XamlReader, so they must be built as plain xaml, not baml.
        [Fact]
        public void TheWindowsLanguageDictionariesAreEmbeddedAsXaml()
        {
            var assembly = typeof(ArgsDictionary).Assembly;
            // g.resources is the assembly's embedded WPF resource set, whose entries are keyed by
            // lower-cased path.
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("NAppUpdate.Updater.g.resources")))
            {
                foreach (var lang in new[] {"en", "bn", "hi", "ar"})
                {
                    string type;
                    byte[] data;
                    // GetResourceData throws ArgumentException when no entry has the name, so a
                    // missing dictionary also fails the test.
                    reader.GetResourceData("resources/stringrresource." + lang + ".xaml", out type, out data);
                    Assert.Contains("x:Key=\"UpdateUI_Title\"", Encoding.UTF8.GetString(data));
                }
            }
        }
    }
}
