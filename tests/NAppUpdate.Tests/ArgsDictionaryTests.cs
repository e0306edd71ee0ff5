/*
 * Checks that ArgsDictionary reads names prefixed with "-", "--" or "/", takes values given after
 * a space, "=" or ":", and strips the quotes around a value. Test parallelization is disabled for
 * the whole assembly, which keeps tests that share the UpdateManager singleton, fixed temp folders
 * and a registry key from overlapping.
 */
using NAppUpdate.Updater;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NAppUpdate.Tests
{
    public class ArgsDictionaryTests
    {
        [Fact]
        public void ReadsEveryArgumentForm()
        {
            var args = new ArgsDictionary(new[] {"-server", ".", "-pipe=p1", "/connectTimeout:10", "--shutdownTimeout", "\"20\""});

            Assert.Equal(".", args["server"]);
            Assert.Equal("p1", args["pipe"]);
            Assert.Equal("10", args["connectTimeout"]);
            Assert.Equal("20", args["shutdownTimeout"]);
        }
    }
}
