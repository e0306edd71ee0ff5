/*
 * The serializable order an application sends to the updater: its process id, its configuration
 * and the tasks to run.
 */
using System;
using System.Collections.Generic;
using NAppUpdate.Framework.Tasks;

namespace NAppUpdate.Framework.Utils
{
    [Serializable]
    public class NauDto
    {
        public int ProcessId { get; set; }
        public NauConfiguration NauConfiguration { get; set; }
        public List<UpdateTask> UpdateTasks { get; set; }
    }
}
