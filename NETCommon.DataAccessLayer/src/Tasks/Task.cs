/*
 * Represents one row of the TaskScheduler table as a periodic task. It computes when the task is
 * next due from its last run or start date. The IsRunning column is used as a lock shared by every
 * scheduler that reads the table: Started sets the flag only if it is clear, and Finished clears
 * it and stamps LastRun. The database methods need TaskScheduler to be set, which the scheduler's
 * Create, Insert and Update do. Update, Delete and ExecuteNow pass the task to that scheduler.
 */
using System;
using System.Text;
using System.Xml;
using System.Data;

namespace NETCommon.DataAccessLayer.Tasks
{
    public enum TaskPeriod
    {
        Once,
        Minutely,
        Hourly,
        Daily,
        Weekly,
        Monthly
    }

    public class Task : DbDataObject
    {
        private int id;
        private TaskPeriod period;
        private DateTime startDate = DateTime.Now;
        private DateTime? lastRun;
        private string description = "";
        private TaskScheduler scheduler;
        private int periodValue = 1;

        /// <summary>
        /// GetOrdinal throws when a column is missing, so the query must return all six columns.
        /// Period is stored as the enum's int value.
        /// </summary>
        public override void ReadFromDbReader(DbReader r)
        {
            this.id = r.GetInt32("TaskID", 0);
            this.period = (TaskPeriod)r.GetInt32("Period", 0);
            this.description = r.GetString("Description", "");
            this.startDate = r.GetDateTime("StartDate", DateTime.Now);
            this.periodValue = r.GetInt32("PeriodValue", 1);
            // The flag is checked first, so the DateTime.Now default below is never used.
            if (r.IsDBNull("LastRun")) this.lastRun = null;
            else this.lastRun = r.GetDateTime("LastRun", DateTime.Now);
        }

        public override void ReadFromXml(XmlElement el)
        {
            throw new NotSupportedException();
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            throw new NotSupportedException();
        }

        public int TaskID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public TaskPeriod Period
        {
            get
            {
                return this.period;
            }
            set
            {
                this.period = value;
            }
        }

        public DateTime StartDate
        {
            get
            {
                return this.startDate;
            }
            set
            {
                this.startDate = value;
            }
        }

        public DateTime? LastRun
        {
            get
            {
                return this.lastRun;
            }
            set
            {
                this.lastRun = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public TaskScheduler TaskScheduler
        {
            get
            {
                return scheduler;
            }
            set
            {
                scheduler = value;
            }
        }

        public int PeriodValue
        {
            get
            {
                return periodValue;
            }
            set
            {
                periodValue = value;
            }
        }

        /// <summary>
        /// Counting starts from LastRun when it is set and from StartDate otherwise. Because
        /// finishing stamps LastRun with the end time, late or long runs push the schedule back.
        /// For example, Hourly with PeriodValue 2 and LastRun at 10:05 gives 12:05. Monthly uses
        /// AddMonths, so January 31 plus one month gives the last day of February. Once returns
        /// StartDate until the task has run, and null after that.
        /// </summary>
        public DateTime? CalcNextTime()
        {
            DateTime time = (this.LastRun ?? this.startDate);
            switch (this.Period)
            {
                case TaskPeriod.Once:
                    if (this.lastRun != null)
                        return null;
                    break;
                case TaskPeriod.Minutely:
                    time = time.AddMinutes(this.PeriodValue);
                    break;
                case TaskPeriod.Hourly:
                    time = time.AddHours(this.PeriodValue);
                    break;
                case TaskPeriod.Daily:
                    time = time.AddDays(this.PeriodValue);
                    break;
                case TaskPeriod.Weekly:
                    time = time.AddDays(this.PeriodValue * 7);
                    break;
                case TaskPeriod.Monthly:
                    time = time.AddMonths(this.PeriodValue);
                    break;
            }
            return time;
        }

        /// <summary>
        /// A missing row, a NULL flag or any error is reported as not running. On those early
        /// returns the transaction is ended without a commit.
        /// </summary>
        public bool IsRunning()
        {
            if (this.TaskScheduler == null)
                throw new InvalidOperationException();
            using (DbExecuteCommand cmd = this.TaskScheduler.ConnectionManager.CreateDbExecuteCommand() )
            {
                cmd.BeginTransaction();
                try
                {
                    object resValue = cmd.ExecuteScalar("select IsRunning from TaskScheduler where TaskID=@TaskID",
                        CommandType.Text, new string[] { "@TaskID" },
                        new object[] { TaskID });
                    if (resValue == null || resValue == DBNull.Value) return false;
                    cmd.CommitTransaction();
                    return Convert.ToBoolean(resValue);
                }
                catch
                {
                    try { cmd.RollbackTransaction(); }
                    catch { }
                    return false;
                }
                finally { cmd.EndTransaction(); }
            }
        }

        /// <summary>
        /// Only the scheduler's own code can call this. Clearing the flag also stamps LastRun with
        /// the current time, both in this object and in the row, which is what CalcNextTime counts
        /// from next.
        /// </summary>
        internal void SetRunning(bool running)
        {
            if (this.TaskScheduler == null)
                throw new InvalidOperationException();
            using (DbExecuteCommand cmd = this.TaskScheduler.ConnectionManager.CreateDbExecuteCommand())
            {
                cmd.BeginTransaction();
                try
                {
                    if (running)
                    {
                        // Only an idle row is marked, so of two callers that both found the task
                        // idle one starts it and the other gets the error.
                        if (cmd.ExecuteNonQuery("update TaskScheduler set IsRunning=@IsRunning where TaskID=@TaskID and IsRunning<>@IsRunning",
                            new string[] { "@IsRunning", "@TaskID" }, new object[] { running, TaskID }) == 0)
                            throw new InvalidOperationException("The task already running");
                    }
                    else
                    {
                        // The in-memory value is set before the update so that the same timestamp
                        // is written to the row.
                        this.lastRun = DateTime.Now;
                        cmd.ExecuteNonQuery("update TaskScheduler set IsRunning=@IsRunning,LastRun=@LastRun where TaskID=@TaskID",
                            new string[] { "@IsRunning", "@LastRun", "@TaskID" }, new object[] { running, this.lastRun.Value, TaskID });
                    }
                    cmd.CommitTransaction();
                }
                catch
                {
                    // Failures are rolled back and rethrown, so a task whose flag did not change
                    // is not taken as started or finished.
                    cmd.RollbackTransaction();
                    throw;
                }
                finally { cmd.EndTransaction(); }
            }
        }

        /// <summary>
        /// The check and the update run in separate transactions; the update marks only an idle
        /// row, so when two callers both see the task as idle only one of them starts it.
        /// </summary>
        public void Started()
        {
            if (this.IsRunning())
                throw new InvalidOperationException("The task already running");
            SetRunning(true);
        }

        /// <summary>
        /// IsRunning reports errors as false, so a failed query makes this throw "not started" even
        /// when the flag is set.
        /// </summary>
        public void Finished()
        {
            if (!this.IsRunning())
                throw new InvalidOperationException("The task was not started");
            SetRunning(false);
        }

        /// <summary>
        /// The TaskScheduler check here and in Delete and ExecuteNow gives a clear error instead of
        /// a null reference.
        /// </summary>
        public void Update()
        {
            if (this.TaskScheduler == null)
                throw new InvalidOperationException("The TaskScheduler was not set");
            this.TaskScheduler.Update(this);
        }

        public void Delete()
        {
            if (this.TaskScheduler == null)
                throw new InvalidOperationException("The TaskScheduler was not set");
            this.TaskScheduler.Delete(this);
        }

        public void ExecuteNow()
        {
            if (this.TaskScheduler == null)
                throw new InvalidOperationException("The TaskScheduler was not set");
            this.TaskScheduler.ExecuteTask(this);
        }
    }
}
