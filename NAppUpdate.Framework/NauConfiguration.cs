/*
 * Holds the update settings: product identity, the working folders, the updater's file name and
 * the files a cold update depends on. The class is [Serializable], which binary serialization of a
 * NauDto holding it requires.
 */
using System;
using System.Collections.Generic;

namespace NAppUpdate.Framework
{
    [Serializable]
    public class NauConfiguration
    {
        public string Manufacturer { get; set; }
        public string ProductName { get; set; }
        public string AppDataFolder { get; set; }
        public string CommonAppDataFolder { get; set; }
        public string TempFolder { get; set; }
        public string BackupFolder { get; set; }
        public string UpdaterFileName { get; set; }
        public List<string> DependenciesForColdUpdate { get; set; }
    }
}
