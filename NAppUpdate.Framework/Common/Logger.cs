/*
 * Writes log lines to System.Diagnostics.Trace, each prefixed with its severity in brackets; the
 * overload without a severity logs at Info.
 */
using System.Diagnostics;

namespace NAppUpdate.Framework.Common
{
    public class Logger
    {
        public enum SeverityLevel
        {
            Info,
            Warning
        }

        public void Log(string format, params object[] args)
        {
            Log(SeverityLevel.Info, format, args);
        }

        public void Log(SeverityLevel severity, string format, params object[] args)
        {
            // The message is formatted first and then wrapped, so Log(SeverityLevel.Warning, "{0}
            // left", 3) writes "[Warning] 3 left"; a format holding braces that are not a valid
            // item throws FormatException.
            Trace.WriteLine(string.Format("[{0}] {1}", severity, string.Format(format, args)));
        }
    }
}
