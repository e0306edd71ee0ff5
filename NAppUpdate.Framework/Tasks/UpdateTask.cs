/*
 * Base class for serializable update tasks, where subclasses supply Prepare, Execute and Rollback.
 * The overloads that take a configuration install it on the UpdateManager singleton, run the
 * subclass method, turn a failed result into UpdateProcessFailedException and raise the completion
 * event only when the step succeeds. Every event's delegate field is excluded from serialization,
 * so handlers attached before a task is serialized are not carried with it. Progress reported
 * through OnProgress therefore reaches only handlers attached in the process that runs the task.
 */
using System;
using NAppUpdate.Framework.Sources;

namespace NAppUpdate.Framework.Tasks
{
    [Serializable]
    public abstract class UpdateTask
    {
        public string Id { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// The field target puts NonSerialized on the event's delegate field, so serializing a task
        /// never tries to serialize its subscribers.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ExecuteProgressChangedEventArgs> ExecuteProgressChanged;

        [field: NonSerialized]
        public event EventHandler<ExecuteCompletedEventArgs> ExecuteCompleted;

        [field: NonSerialized]
        public event EventHandler<RollbackProgressChangedEventArgs> RollbackProgressChanged;

        [field: NonSerialized]
        public event EventHandler<RollbackCompletedEventArgs> RollbackCompleted;

        public abstract void Prepare(IUpdateSource source);

        public abstract TaskExecutionStatus Execute(bool coldRun);

        public abstract bool Rollback();

        /// <summary>
        /// The updater's cold run: executes the task under the given configuration and throws
        /// UpdateProcessFailedException unless it succeeds.
        /// </summary>
        public void Execute(NauConfiguration config)
        {
            // Replaces the process-wide configuration before the run, so the subclass reads the
            // passed settings through UpdateManager.Instance.Config.
            UpdateManager.Instance.Config = config;
            var status = Execute(true);
            // Both Failed and RequiresPrivilegedAppRestart throw here; for example, Id "task1",
            // Description "setup.msi" and status Failed give the message "task1[setup.msi] -
            // Failed".
            if (status != TaskExecutionStatus.Successful)
                throw new UpdateProcessFailedException(string.Format("{0}[{1}] - {2}", Id, Description, status));
            // Reached only after success; the null-conditional call skips the event when no
            // handler is attached.
            ExecuteCompleted?.Invoke(this, new ExecuteCompletedEventArgs(this));
        }

        public void Rollback(NauConfiguration config)
        {
            UpdateManager.Instance.Config = config;
            // A false result from the subclass's Rollback becomes an exception, and
            // RollbackCompleted is then not raised.
            if (!Rollback())
                throw new UpdateProcessFailedException(string.Format("{0}[{1}] - rollback failed", Id, Description));
            RollbackCompleted?.Invoke(this, new RollbackCompletedEventArgs(this));
        }

        /// <summary>
        /// Subclasses call this to report progress; the percentage is passed on unchecked, and this
        /// method raises only ExecuteProgressChanged.
        /// </summary>
        protected void OnProgress(int percentage)
        {
            ExecuteProgressChanged?.Invoke(this, new ExecuteProgressChangedEventArgs(this, percentage));
        }

        public abstract class TaskEventArgs : EventArgs
        {
            /// <summary>
            /// Id and Description are copied when the args are created, so later changes to the
            /// task do not show in them; a null task throws NullReferenceException.
            /// </summary>
            protected TaskEventArgs(UpdateTask task)
            {
                Id = task.Id;
                Description = task.Description;
            }

            public string Id { get; private set; }
            public string Description { get; private set; }
        }

        public class ExecuteProgressChangedEventArgs : TaskEventArgs
        {
            public ExecuteProgressChangedEventArgs(UpdateTask task, int progressPercentage)
                : base(task)
            {
                ProgressPercentage = progressPercentage;
            }

            public int ProgressPercentage { get; private set; }
        }

        public class ExecuteCompletedEventArgs : TaskEventArgs
        {
            public ExecuteCompletedEventArgs(UpdateTask task)
                : base(task)
            {
            }
        }

        /// <summary>
        /// Because it derives from the execute progress args, a handler written for those args also
        /// accepts rollback progress.
        /// </summary>
        public class RollbackProgressChangedEventArgs : ExecuteProgressChangedEventArgs
        {
            public RollbackProgressChangedEventArgs(UpdateTask task, int progressPercentage)
                : base(task, progressPercentage)
            {
            }
        }

        public class RollbackCompletedEventArgs : TaskEventArgs
        {
            public RollbackCompletedEventArgs(UpdateTask task)
                : base(task)
            {
            }
        }
    }
}
