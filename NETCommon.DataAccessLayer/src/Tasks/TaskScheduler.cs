/*
 * Keeps tasks in the TaskScheduler table and runs them when they are due. StartScheduler begins a
 * background thread that polls every two seconds. On each poll it loads the tasks whose IsRunning
 * flag is false, asks each one for its next time, and claims each due task through Task.Started.
 * It then queues Trigger on the thread pool, which raises TaskStarted and afterwards clears the
 * flag. ExecuteTask claims and queues a task in the same way without checking whether it is due.
 * The stop field is the only signal between StopScheduler and the polling loop.
 */
using System;
using System.Threading;
using System.Data;

namespace NETCommon.DataAccessLayer.Tasks
{
    public sealed class TaskSchedulerEventArgs : EventArgs
    {
        private Task task;

        internal TaskSchedulerEventArgs(Task task)
        {
            this.task = task;
        }

        public Task Task
        {
            get
            {
                return task;
            }
        }
    }

    public class TaskScheduler : DataObjectManager<Task>
    {
        private Thread threadScheduler;
        private bool stop;
        private AutoResetEvent endThreadScheduler;
        
        protected override string RawSelectCommand
        {
            get
            {
                return "select * from TaskScheduler";
            }
        }

        protected override string PrimaryKeyColumn
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        protected override string TableName
        {
            get
            {
                return "TaskScheduler";
            }
        }

        /// <summary>
        /// An insert first assigns a new TaskID from GetNextKey to the passed object, so the
        /// caller's task carries its new id after Insert. IsRunning and LastRun are never passed,
        /// so inserts and updates leave those columns to the running-flag methods.
        /// </summary>
        protected override DbParam[] GetParameters(DbOperation operation, Task dataObject)
        {
            switch (operation)
            {
                case DbOperation.Insert:
                    dataObject.TaskID = GetNextKey();
                    return new DbParam[] 
                    {
                        new DbParam("TaskID", dataObject.TaskID),
                        new DbParam("Description", dataObject.Description),
                        new DbParam("Period", ( int ) dataObject.Period ),
                        new DbParam("PeriodValue", dataObject.PeriodValue ),
                        new DbParam("StartDate", dataObject.StartDate)
                    };
                case DbOperation.Update:
                    return new DbParam[]
                    {
                        new DbParam("Description", dataObject.Description),
                        new DbParam("Period", ( int ) dataObject.Period ),
                        new DbParam("PeriodValue", dataObject.PeriodValue ),
                        new DbParam("StartDate", dataObject.StartDate),
                        new DbParam("TaskID", dataObject.TaskID )
                    };
                case DbOperation.Delete:
                    return new DbParam[]
                    {
                        new DbParam("TaskID", dataObject.TaskID )
                    };
                case DbOperation.Select:
                    return new DbParam[0];
            }
            throw new InvalidOperationException("The database operation type is invalid");
        }

        protected override string GetCommand(DbOperation operation)
        {
            switch (operation)
            {
                case DbOperation.Select:
                    return RawSelectCommand;
                case DbOperation.Insert:
                    return "insert into TaskScheduler(TaskId,Description,Period,PeriodValue,StartDate)" +
                        "values(@TaskId,@Description,@Period,@PeriodValue,@StartDate)";
                case DbOperation.Update:
                    return "update TaskScheduler set Description=@Description,Period=@Period,PeriodValue=@PeriodValue," +
                        "StartDate=@StartDate where TaskID=@TaskID";
                case DbOperation.Delete:
                    return "delete from TaskScheduler where TaskID=@TaskID";
                default:
                    throw new InvalidOperationException("The operation is invalid");
            }
        }

        protected override CommandType GetCommandType(DbOperation operation)
        {
            return CommandType.Text;
        }

        /// <summary>
        /// The task is tied to this scheduler, which its IsRunning, Update, Delete and ExecuteNow
        /// need.
        /// </summary>
        public override Task Create()
        {
            return new Task() { TaskScheduler = this };
        }

        /// <summary>
        /// Update and Insert attach the task first, so a task built with its constructor can still
        /// use the database methods afterwards.
        /// </summary>
        public override int Update(Task dataObject)
        {
            dataObject.TaskScheduler = this;
            return base.Update(dataObject);
        }

        public override int Insert(Task dataObject)
        {
            dataObject.TaskScheduler = this;
            return base.Insert(dataObject);
        }

        public TaskScheduler(DbConnectionManager dbConnectionManager)
            : base(dbConnectionManager)
        {
        }

        /// <summary>
        /// Any error gives an empty array, so a failed query only skips this poll.
        /// </summary>
        private Task[] GetNotRunningTasks()
        {
            try
            {
                return this.Find(new string[] { "IsRunning" }, new object[] { false });
            }
            catch
            {
                return new Task[0];
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Handler exceptions are swallowed, and the task is always
        /// marked finished afterwards, which clears its running flag and sets its last run. That
        /// skips Finished's check, which takes a failed flag query for a task that is not running.
        /// </summary>
        private void Trigger(object data)
        {
            Task task = data as Task;
            try
            {
                // Copying the event to a local first means a handler removed on another thread
                // between the null check and the call cannot cause a null reference.
                EventHandler<TaskSchedulerEventArgs> evtStarted = TaskStarted;
                if (evtStarted != null)
                    evtStarted(this, new TaskSchedulerEventArgs(task));
            }
            catch
            {
            }
            finally
            {
                try { task.SetRunning(false); }
                catch { }
            }
        }

        /// <summary>
        /// A task that is already running, or whose claim fails, is skipped silently. The caller
        /// gets no sign that nothing was queued.
        /// </summary>
        public void ExecuteTask(Task task)
        {
            try
            {
                task.Started();
                ThreadPool.QueueUserWorkItem(new WaitCallback(Trigger), task);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each pass works on a snapshot of the idle tasks. A task that another process claims
        /// after the snapshot makes Started throw, and the exception is ignored, so each due task
        /// is handed out at most once per claim. Errors in one pass are swallowed, and the loop
        /// tries again after the sleep.
        /// </summary>
        private void SchedulerProc()
        {
            endThreadScheduler = new AutoResetEvent(false);
            try
            {
                while (true)
                {
                    if (this.stop) break;
                    try
                    {
                        Task[] tasks;
                        DateTime now = DateTime.Now;
                        tasks = this.GetNotRunningTasks();
                        foreach (Task task in tasks)
                        {
                            DateTime? nextTime = task.CalcNextTime();
                            if (nextTime != null)
                            {
                                // A task becomes due once the current time reaches the computed
                                // time, and Once tasks that have already run are skipped because
                                // their next time is null.
                                if (now >= nextTime.Value)
                                {
                                    try
                                    {
                                        task.Started();
                                        ThreadPool.QueueUserWorkItem(new WaitCallback(Trigger), task);
                                    }
                                    catch { }
                                }
                                if (this.stop) break;
                            }
                        }
                    }
                    catch
                    {
                    }
                    if (this.stop) break;
                    // The two-second poll sets how late a task can start, and it is also the
                    // longest StopScheduler may wait for the loop to see the stop flag.
                    Thread.Sleep(2000);
                }
            }
            finally
            {
                try
                {
                    endThreadScheduler.Set();
                }
                catch { }
                finally
                {
                    try
                    {
                        endThreadScheduler.Close();
                    }
                    catch { }
                }
            }
        }

        public event EventHandler<TaskSchedulerEventArgs> TaskStarted;

        /// <summary>
        /// Only one polling thread is allowed at a time. Calling this again before StopScheduler
        /// throws.
        /// </summary>
        public void StartScheduler()
        {
            if (threadScheduler != null)
                throw new InvalidOperationException("The scheduler was already started");
            stop = false;
            this.threadScheduler = new Thread(SchedulerProc);
            threadScheduler.Start();
        }

        /// <summary>
        /// The wait only covers the polling thread. Tasks already queued on the thread pool keep
        /// running after this returns. Resetting both fields lets StartScheduler be called again.
        /// </summary>
        public void StopScheduler()
        {
            if (threadScheduler == null)
                throw new InvalidOperationException("The scheduler was not started");
            stop = true;
            Thread.Sleep(2000);
            threadScheduler.Join();
            threadScheduler = null;
            stop = false;
        }

        public Task GetByDescription(string description)
        {
            return this.FindFirst(new string [] { "Description" }, new object[] { description });
        }
    }
}
