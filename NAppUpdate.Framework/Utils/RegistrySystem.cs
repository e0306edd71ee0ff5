/*
 * Deletes a named value under a current-user subkey opened for writing; a missing subkey or a
 * missing value is ignored without an exception.
 */
using Microsoft.Win32;

namespace NAppUpdate.Framework.Utils
{
    public static class RegistrySystem
    {
        public static void DeleteValue(string subkey, string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(subkey, true))
            {
                if (key != null)
                    key.DeleteValue(name, false);
            }
        }
    }
}
