/*
 * Process-wide singleton, created by the static initializer, holding the current NauConfiguration
 * and a Logger; Config can be replaced, while Logger is fixed at construction.
 */
using NAppUpdate.Framework.Common;

namespace NAppUpdate.Framework
{
    public class UpdateManager
    {
        private static readonly UpdateManager instance = new UpdateManager();

        private UpdateManager()
        {
            Config = new NauConfiguration();
            Logger = new Logger();
        }

        public static UpdateManager Instance
        {
            get { return instance; }
        }

        public NauConfiguration Config { get; set; }

        public Logger Logger { get; private set; }
    }
}
