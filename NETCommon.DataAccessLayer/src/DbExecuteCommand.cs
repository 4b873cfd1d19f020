/*
 * PrepareCommand is the single place where a command is built. It binds parameters, adapts their
 * names for the Oracle provider and attaches the open transaction, if there is one. ExecuteReader,
 * ExecuteScalar and ExecuteNonQuery all build through PrepareCommand, and on a retry they build a
 * fresh command the same way. The tran field is the state shared between the transaction methods
 * and every command. Its order is BeginTransaction, then CommitTransaction or RollbackTransaction,
 * then EndTransaction. The two static settings apply to every instance: the deadlock priority when
 * each instance is created, and the retry delay when each retry happens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Threading;

namespace NETCommon.DataAccessLayer
{
    /// <summary>
    /// Wraps one connection and runs text or stored-procedure commands on it, retrying a SQL Server
    /// call once when it was chosen as a deadlock victim (error 1205) outside a transaction: after
    /// any other error statements may already have taken effect, and inside a transaction the
    /// server has rolled it back. Disposing it also closes and disposes the connection, so the
    /// caller gives up ownership.
    /// </summary>
    public class DbExecuteCommand : IDisposable
    {
        private DbConnection connection;

        /// <summary>
        /// Milliseconds to wait before the single retry after a deadlock. The default of zero
        /// retries at once.
        /// </summary>
        public static int DeadlockResubmitAfter
        {
            get
            {
                return deadlockResubmitAfter;
            }
            set
            {
                deadlockResubmitAfter = value;
            }
        }

        /// <summary>
        /// The value is sent as SET DEADLOCK_PRIORITY when each new instance is created. Changing
        /// it later does not affect instances that already exist.
        /// </summary>
        public static int DeadlockPriority
        {
            get
            {
                return deadlockPriority;
            }
            set
            {
                deadlockPriority = value;
            }
        }

        /// <summary>
        /// The priority statement runs at once, so a SQL Server connection has to be usable at this
        /// point. If it is not, the failure is swallowed by SetDeadlockPriority.
        /// </summary>
        public DbExecuteCommand(DbConnection connection)
        {
            this.connection = connection;
            SetDeadlockPriority(DeadlockPriority);
        }

        /// <summary>
        /// Any error is swallowed, so a rejected priority value or an unopened connection leaves
        /// the session priority unchanged and raises nothing.
        /// </summary>
        public void SetDeadlockPriority(int priority)
        {
            try
            {
                // The exact type is compared, so only the SQL Server provider receives the
                // statement; other providers skip it.
                if (connection.GetType() == typeof(SqlConnection))
                {
                    ExecuteNonQuery("SET DEADLOCK_PRIORITY " + priority.ToString(), null, null);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The names and values are paired by index. If either array is null or the lengths differ,
        /// the command gets no parameters at all and no error is raised.
        /// </summary>
        public DbCommand PrepareCommand(string commandText, CommandType commandType, string[] paramNames, object[] paramValues)
        {
            DbCommand cmd = connection.CreateCommand();
            cmd.CommandText = commandText;
            cmd.CommandType = commandType;
            if (paramNames != null && paramValues != null && paramNames.Length == paramValues.Length)
            {
                for (int i = 0; i < paramNames.Length; i++)
                {
                    DbParameter param = null;
                    string paramName = paramNames[i];
                    // For the Oracle provider a leading '@' is stripped and ":par" is prefixed,
                    // and the new name is substituted into the command text. For example,
                    // "@TaskID" becomes ":parTaskID" in the SQL, and the parameter is named
                    // "parTaskID".
                    if (cmd is System.Data.OracleClient.OracleCommand)
                    {
                        paramName = paramName.TrimStart('@');  // Avoid duplicating
                        paramName = ":par" + paramName;
                        cmd.CommandText = cmd.CommandText.Replace(paramNames[i], paramName);
                        param = new System.Data.OracleClient.OracleParameter(paramName.TrimStart(':'), paramValues[i] == null ? DBNull.Value : paramValues[i]);
                    }
                    else
                    {
                        param = cmd.CreateParameter();
                        param.ParameterName = paramName;
                        // A C# null is sent as DBNull.Value, so null values become SQL NULL.
                        param.Value = paramValues[i] == null ? DBNull.Value : paramValues[i];
                    }
                    cmd.Parameters.Add(param);
                }
            }
            // Every command created while a transaction is open joins that transaction, because
            // ADO.NET rejects commands on a connection with a pending transaction unless they are
            // attached to it.
            if (this.tran != null)
                cmd.Transaction = this.tran;
            return cmd;
        }

        /// <summary>
        /// The returned DbReader owns the data reader, and the caller must dispose it before
        /// running another command on the same connection.
        /// </summary>
        public DbReader ExecuteReader(string commandText, CommandType commandType, CommandBehavior commandBehavior, string[] paramNames, object[] paramValues)
        {
            DbCommand cmd = PrepareCommand(commandText, commandType, paramNames, paramValues);
            try
            {
                return new DbReader(cmd.ExecuteReader(commandBehavior));
            }
            catch (SqlException ex)
            {
                if (ex.Number != 1205 || this.tran != null)
                    throw;
                Thread.Sleep(DeadlockResubmitAfter);
                // A new command is built for the retry. Only one retry is made, so a second
                // deadlock propagates to the caller.
                cmd = PrepareCommand(commandText, commandType, paramNames, paramValues);
                return new DbReader(cmd.ExecuteReader(commandBehavior));
            }
        }

        public DbReader ExecuteReader(string commandText)
        {
            return ExecuteReader(commandText, CommandType.Text, CommandBehavior.Default, null, null);
        }

        public DbReader ExecuteReader(string commandText, string[] paramNames, object[] paramValues)
        {
            return ExecuteReader(commandText, CommandType.Text, CommandBehavior.Default, paramNames, paramValues);
        }

        public object ExecuteScalar(string commandText, CommandType commandType, string[] paramNames, object[] paramValues)
        {
            DbCommand cmd = PrepareCommand(commandText, commandType, paramNames, paramValues);
            try
            {
                return cmd.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                if (ex.Number != 1205 || this.tran != null)
                    throw;
                Thread.Sleep(DeadlockResubmitAfter);
                cmd = PrepareCommand(commandText, commandType, paramNames, paramValues);
                return cmd.ExecuteScalar();
            }
        }

        public object ExecuteScalar(string commandText, CommandType commandType)
        {
            return ExecuteScalar(commandText, commandType, null, null);
        }

        public object ExecuteScalar(string commandText)
        {
            return ExecuteScalar(commandText, CommandType.Text);
        }

        public int ExecuteNonQuery(string commandText, CommandType commandType, string[] paramNames, object[] paramValues)
        {
            DbCommand cmd = PrepareCommand(commandText, commandType, paramNames, paramValues);
            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (ex.Number != 1205 || this.tran != null)
                    throw;
                Thread.Sleep(DeadlockResubmitAfter);
                cmd = PrepareCommand(commandText, commandType, paramNames, paramValues);
                return cmd.ExecuteNonQuery();
            }
        }

        public int ExecuteNonQuery(string commandText, string[] paramNames, object[] paramValues)
        {
            return ExecuteNonQuery(commandText, CommandType.Text, paramNames, paramValues);
        }

        /// <summary>
        /// Splits a script on lines that are just "GO", ignoring case and surrounding whitespace,
        /// and runs each piece in order. A "GO" at the very start or two in a row add no empty
        /// batch.
        /// </summary>
        public void ExecuteBatch(string commandText)
        {
            // Lines are trimmed before they are joined, so leading indentation is not sent. Each
            // kept line ends with "\r\n".
            List<string> batches = new List<string>();
            using (StringReader sr = new StringReader(commandText))
            {
                string line = null;
                string batch = "";
                while ((line = sr.ReadLine()) != null)
                {
                    line = line.Trim().Trim(new char[] { '\n', '\r' }).Trim();
                    // For example, "select 1\nGO\nselect 2" gives two batches, "select 1\r\n" and
                    // "select 2\r\n".
                    if (line.ToLower() == "go")
                    {
                        if (!string.IsNullOrEmpty(batch.Trim()))
                            batches.Add(batch);
                        batch = "";
                    }
                    else
                        batch += line + "\r\n";
                }
                if (!string.IsNullOrEmpty(batch.Trim()))
                    batches.Add(batch);
            }
            // The batches run one after another. If one fails, the earlier ones stay applied
            // unless a transaction is open and is rolled back.
            foreach (string strBatch in batches)
                ExecuteNonQuery(strBatch, null, null);
        }

        /// <summary>
        /// Only one transaction can be open at a time. Because Commit and Rollback leave tran set,
        /// EndTransaction must be called before the next BeginTransaction.
        /// </summary>
        public void BeginTransaction()
        {
            if (this.tran != null)
                throw new System.InvalidOperationException();
            this.tran = this.connection.BeginTransaction();
        }

        /// <summary>
        /// After committing, tran still holds the finished transaction until EndTransaction clears
        /// it.
        /// </summary>
        public void CommitTransaction()
        {
            if (this.tran == null)
                throw new System.InvalidOperationException();
            this.tran.Commit();
        }

        public void RollbackTransaction()
        {
            if (this.tran == null)
                throw new System.InvalidOperationException();
            this.tran.Rollback();
        }

        /// <summary>
        /// Disposing happens in a try block, and tran is cleared in the finally block, so the
        /// object can start a new transaction even if Dispose throws.
        /// </summary>
        public void EndTransaction()
        {
            try
            {
                if (this.tran != null)
                    this.tran.Dispose();
            }
            finally
            {
                this.tran = null;
            }
        }

        /// <summary>
        /// The transaction is ended first, then the connection is closed and disposed with errors
        /// ignored. Setting connection to null makes a second Dispose skip that part.
        /// </summary>
        public void Dispose()
        {
            this.EndTransaction();
            try
            {
                if (this.connection != null)
                {
                    try { if (connection.State == ConnectionState.Open) connection.Close(); }
                    catch { }
                    connection.Dispose();
                }
            }
            catch { }
            finally
            {
                this.connection = null;
            }
        }

        /// <summary>
        /// Unlike ExecuteBatch, this static split does not trim lines. A separator must be exactly
        /// "go" in any case, so " GO" stays inside a batch. A piece made only of blank lines is
        /// still returned, because the check is only against the empty string.
        /// </summary>
        public static string[] ParseBatch(string batch)
        {
            StringReader reader = new StringReader(batch);
            string currentBatch = "";
            string line = null;
            List<string> batches = new List<string>();
            while ((line = reader.ReadLine()) != null)
            {
                // For example, "a\ngo\n\ngo\nb" gives "a\r\n", "\r\n" and "b\r\n".
                if (line.ToLower() == "go")
                {
                    if (currentBatch != "") batches.Add(currentBatch);
                    currentBatch = "";
                    continue;
                }
                currentBatch += line + "\r\n";
            }
            if (currentBatch != "")
                batches.Add(currentBatch);
            return batches.ToArray();
        }

        /// <summary>
        /// This holds the open transaction and is null when there is none. PrepareCommand reads it,
        /// and the retry checks read it to decide whether to retry.
        /// </summary>
        private DbTransaction tran = null;
        private static int deadlockPriority = 3;
        private static int deadlockResubmitAfter = 0;
    }
}
