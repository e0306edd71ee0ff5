/*
 * Outcomes of UpdateTask.Execute; the cold-run overload throws on any status except Successful.
 */
namespace NAppUpdate.Framework.Tasks
{
    public enum TaskExecutionStatus
    {
        Successful,
        Failed,
        RequiresPrivilegedAppRestart
    }
}
