// Stand-in for SQL Server Compact's SqlCeConnection (System.Data.SqlServerCe), which no registry
// serves. Its work is handed on to Mono.Data.Sqlite on the same "Data Source" file: commands,
// parameters, readers and transactions are SQLite's, so INFORMATION_SCHEMA queries do not run.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : DbConnection
    {
        private readonly SqliteConnection inner;

        public SqlCeConnection(string connectionString)
        {
            inner = new SqliteConnection(connectionString);
        }

        public override string ConnectionString
        {
            get { return inner.ConnectionString; }
            set { inner.ConnectionString = value; }
        }

        public override string Database { get { return inner.Database; } }
        public override string DataSource { get { return inner.DataSource; } }
        public override string ServerVersion { get { return inner.ServerVersion; } }
        public override ConnectionState State { get { return inner.State; } }

        public override void Open() { inner.Open(); }
        public override void Close() { inner.Close(); }
        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }

        protected override DbCommand CreateDbCommand() { return inner.CreateCommand(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return inner.BeginTransaction(isolationLevel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
