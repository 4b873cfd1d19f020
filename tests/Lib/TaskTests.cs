/*
 * Exercises the task scheduler against a temporary SQL Server Compact database built from the
 * first batch of the shipped Schema.sql. It covers next-run arithmetic, loading, updating and
 * deleting rows, the running flag, a race between two starters, and the background loop. Each test
 * gets a fresh database seeded with two rows: a daily "backup" that ran an hour ago and a one-off
 * "report" that is due and has never run. xUnit disposes the database after each test.
 */
using System;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;
using System.Threading;
using NETCommon.DataAccessLayer;
using NETCommon.DataAccessLayer.Tasks;
using Xunit;
using Task = NETCommon.DataAccessLayer.Tasks.Task;

namespace Tests.Lib
{
    public class TaskTests : IDisposable
    {
        /// <summary>
        /// Fixed anchor for the next-time cases: with PeriodValue 3, each expected value is this
        /// start (or a run one day later) moved by three units of the period.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2024, 1, 31, 9, 0, 0);
        private readonly TempDb db;
        private readonly TaskScheduler scheduler;

        public TaskTests()
        {
            // The first batch of the shipped schema creates table TaskScheduler.
            string schema = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(TaskScheduler).Assembly.Location), "Schema.sql"));
            db = new TempDb(DbExecuteCommand.ParseBatch(schema)[0]);
            scheduler = new TaskScheduler(db.Manager);
            // Daily with value 1 and a run an hour ago, so it is not due again for about 23 hours.
            AddRow(1, "backup", TaskPeriod.Daily, 1, DateTime.Now.AddDays(-3), DateTime.Now.AddHours(-1));
            // One-off task that started an hour ago and has no last run, so it is due at once.
            AddRow(2, "report", TaskPeriod.Once, 1, DateTime.Now.AddHours(-1), null);
        }

        public void Dispose() { db.Dispose(); }

        private void AddRow(int id, string description, TaskPeriod period, int value, DateTime start, DateTime? lastRun)
        {
            db.Exec("insert into TaskScheduler(TaskID,Description,Period,PeriodValue,StartDate,LastRun) values(@Id,@D,@P,@V,@S,@L)",
                "@Id", id, "@D", description, "@P", (int)period, "@V", value, "@S", start, "@L", lastRun);
        }

        /// <summary>
        /// Without a run, the period counts from StartDate; with one, it counts from LastRun. For
        /// example, Daily after a run one day past the start adds three days to that run. Monthly
        /// from a month-end start lands on the last day of the shorter month. A Once task that has
        /// run gets no next time.
        /// </summary>
        [Theory]
        [InlineData(TaskPeriod.Once, false, "2024-01-31 09:00")]
        [InlineData(TaskPeriod.Once, true, null)]
        [InlineData(TaskPeriod.Minutely, true, "2024-02-01 09:03")]
        [InlineData(TaskPeriod.Hourly, false, "2024-01-31 12:00")]
        [InlineData(TaskPeriod.Daily, true, "2024-02-04 09:00")]
        [InlineData(TaskPeriod.Weekly, false, "2024-02-21 09:00")]
        [InlineData(TaskPeriod.Monthly, false, "2024-04-30 09:00")]
        public void CalcNextTime_CountsFromLastRunOrStart(TaskPeriod period, bool hasRun, string expected)
        {
            Task t = new Task { Period = period, PeriodValue = 3, StartDate = T0, LastRun = hasRun ? T0.AddDays(1) : (DateTime?)null };
            Assert.Equal(expected == null ? (DateTime?)null : DateTime.Parse(expected), t.CalcNextTime());
        }

        [Fact]
        public void FindUpdateDeleteAndGetByDescription()
        {
            Task backup = scheduler.GetByDescription("backup");
            // Comparing arrays checks four fields in one assertion; the daily row does have a last
            // run.
            Assert.Equal(new object[] { 1, TaskPeriod.Daily, 1, true }, new object[] { backup.TaskID, backup.Period, backup.PeriodValue, backup.LastRun.HasValue });
            // A loaded task keeps a reference to the scheduler that read it.
            Assert.Same(scheduler, backup.TaskScheduler);
            Assert.Null(scheduler.GetByDescription("nothing"));
            // Find takes parallel arrays of column names and values; a null LastRun column reads
            // back as null.
            Assert.Null(scheduler.Find(new[] { "TaskID" }, new object[] { 2 })[0].LastRun);

            backup.Description = "full backup";
            backup.Period = TaskPeriod.Hourly;
            backup.Update();
            // Reloading by the new description shows that Update wrote both changed columns.
            Assert.Equal(TaskPeriod.Hourly, scheduler.GetByDescription("full backup").Period);

            scheduler.GetByDescription("report").Delete();
            Assert.Single(scheduler.Select());
            // A task that was never loaded has no row to delete.
            Assert.Throws<InvalidOperationException>(() => new Task().Delete());
        }

        [Fact]
        public void StartedFinishedAndIsRunning()
        {
            Task report = scheduler.GetByDescription("report");
            Assert.False(report.IsRunning());
            // Finished is refused unless the task was started first.
            Assert.Throws<InvalidOperationException>(() => report.Finished());

            report.Started();
            // Reloading shows the running flag is stored in the table, not only on this instance.
            Assert.True(scheduler.GetByDescription("report").IsRunning());
            // A second start of a running task is refused, which the race test below depends on.
            Assert.Throws<InvalidOperationException>(() => report.Started());

            report.Finished();
            Assert.False(report.IsRunning());
            // Finishing stamps LastRun in the table.
            Assert.NotNull(scheduler.GetByDescription("report").LastRun);
            Assert.Throws<InvalidOperationException>(() => new Task().IsRunning());

            // A flag that cannot be set is reported, and the task is not taken as started.
            db.Exec("drop table TaskScheduler");
            Assert.ThrowsAny<DbException>(() => report.Started());
        }

        /// <summary>Holds each thread's second command (a start's update) until two threads got there.</summary>
        private class GatedConnection : SqlCeConnection
        {
            /// <summary>
            /// Two parties, so the first thread to arrive waits for the other; the 5000 ms timeout
            /// keeps a lone thread from blocking forever.
            /// </summary>
            private readonly Barrier gate = new Barrier(2);
            /// <summary>
            /// Per-thread count of ConnectionString reads, so each thread blocks on its own second
            /// read.
            /// </summary>
            private readonly ThreadLocal<int> reads = new ThreadLocal<int>();
            public GatedConnection(string connectionString) : base(connectionString) { }
            public override string ConnectionString
            {
                get { if (++reads.Value == 2) gate.SignalAndWait(5000); return base.ConnectionString; }
                set { base.ConnectionString = value; }
            }
        }

        [Fact]
        public void Started_LetsOneOfTwoConcurrentStartersWin()
        {
            // As the scheduler loop and ExecuteNow may: both find the due task idle, then both set it running.
            TaskScheduler gated = new TaskScheduler(new DbConnectionManager(
                new GatedConnection(db.Manager.GetConnection(false).ConnectionString), ConnectionType.SQLServerCompact));
            // Counts the starters whose Started call returned; the other is expected to get
            // InvalidOperationException.
            int started = 0;
            Thread[] starters = new Thread[2];
            for (int i = 0; i < starters.Length; i++)
            {
                // Each thread gets its own instance, loaded through the ungated scheduler, then
                // pointed at the gated one so its commands meet the barrier.
                Task report = scheduler.GetByDescription("report");
                report.TaskScheduler = gated;
                starters[i] = new Thread(() => {
                    try { report.Started(); Interlocked.Increment(ref started); }
                    catch (InvalidOperationException) { }
                });
                starters[i].Start();
            }
            foreach (Thread t in starters) t.Join();
            // Exactly one start may succeed even though both threads saw the task idle.
            Assert.Equal(1, started);
        }

        [Fact]
        public void Scheduler_StartsDueTaskAndStops()
        {
            // "backup" ran an hour ago and is not due for a day; "report" runs once, from its start on.
            DateTime? backupRun = scheduler.GetByDescription("backup").LastRun;
            ManualResetEvent started = new ManualResetEvent(false);
            string seen = null;
            // Records which task fired the event and releases the wait below.
            scheduler.TaskStarted += (s, e) => { seen = e.Task.Description; started.Set(); };
            scheduler.StartScheduler();
            try
            {
                // A second start while the loop is running is refused.
                Assert.Throws<InvalidOperationException>(() => scheduler.StartScheduler());
                Assert.True(started.WaitOne(10000));
                Assert.Equal("report", seen);
            }
            finally { scheduler.StopScheduler(); }
            // Stopping an already stopped scheduler is refused as well.
            Assert.Throws<InvalidOperationException>(() => scheduler.StopScheduler());

            // The run may finish after TaskStarted fired, so this polls up to 50 times at 100 ms
            // for LastRun.
            for (int i = 0; i < 50 && scheduler.GetByDescription("report").LastRun == null; i++) Thread.Sleep(100);
            Task report = scheduler.GetByDescription("report");
            Assert.NotNull(report.LastRun);
            Assert.False(report.IsRunning());
            // The backup task was not due, so its LastRun is unchanged.
            Assert.Equal(backupRun, scheduler.GetByDescription("backup").LastRun);
        }
    }
}
