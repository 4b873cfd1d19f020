/*
 * Runs DbExecuteCommand against a temporary database holding table T. It covers parameterized
 * reads and writes, typed reader getters with defaults for NULL, binary columns, batches split on
 * GO lines, the required order of transaction calls, and the renaming of parameters for an Oracle
 * connection. Each test instance gets its own TempDb, which Dispose removes.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using NETCommon.DataAccessLayer;
using Xunit;

namespace Tests.Lib
{
    public class CommandTests : IDisposable
    {
        /// <summary>
        /// The columns cover every getter the reader tests use: int, text, decimal, datetime, bit
        /// and image.
        /// </summary>
        private readonly TempDb db = new TempDb("create table T(Id int, Name nvarchar(20), Price decimal(10,2), At datetime, Flag bit, Data image)");

        public void Dispose() { db.Dispose(); }

        [Fact]
        public void ReaderScalarNonQuery_WithParameters()
        {
            using (DbExecuteCommand cmd = db.Manager.CreateDbExecuteCommand())
            {
                string[] names = { "@Id", "@Name", "@Price", "@At", "@Flag" };
                Assert.Equal(1, cmd.ExecuteNonQuery("insert into T(Id,Name,Price,At,Flag) values(@Id,@Name,@Price,@At,@Flag)", names,
                    new object[] { 1, "one", 2.5m, new DateTime(2020, 5, 6, 7, 8, 9), true }));
                // Null values are stored as SQL NULL, so afterwards exactly one row has a null
                // Name.
                cmd.ExecuteNonQuery("insert into T(Id,Name,Price,At,Flag) values(@Id,@Name,@Price,@At,@Flag)", names,
                    new object[] { 2, null, null, null, null });
                Assert.Equal(1L, Convert.ToInt64(cmd.ExecuteScalar("select count(*) from T where Name is null", CommandType.Text, null, null)));

                using (DbReader r = cmd.ExecuteReader("select * from T where Id=@Id", new[] { "@Id" }, new object[] { 1 }))
                {
                    Assert.True(r.Read());
                    // Each getter takes a column name and a default. Every column in row 1 has a
                    // value, so no default is used here.
                    Assert.Equal("one", r.GetString("Name", "d"));
                    Assert.Equal(2.5m, r.GetDecimal("Price", 0));
                    Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), r.GetDateTime("At", DateTime.MinValue));
                    Assert.True(r.GetBool("Flag", false));
                    Assert.Equal(1, r.GetInt32("Id", 0));
                    Assert.False(r.Read());
                }
                using (DbReader r = cmd.ExecuteReader("select * from T where Id=2"))
                {
                    Assert.True(r.Read());
                    Assert.True(r.IsDBNull("Name"));
                    // Row 2 has NULL in every column except Id, so each getter returns its own
                    // default and GetBytes returns null.
                    Assert.Equal(new object[] { "d", 7m, DateTime.MaxValue, true, null },
                        new object[] { r.GetString("Name", "d"), r.GetDecimal("Price", 7m), r.GetDateTime("At", DateTime.MaxValue),
                                       r.GetBool("Flag", true), r.GetBytes("Data") });
                }
            }
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1024)]
        [InlineData(2500)]
        public void Reader_GetBytesReadsInChunks(int size)
        {
            byte[] data = new byte[size];
            // Seeding Random with the size makes the bytes the same on every run.
            new Random(size).NextBytes(data);
            db.Exec("insert into T(Id,Data) values(1,@Data)", "@Data", data);
            using (DbExecuteCommand cmd = db.Manager.CreateDbExecuteCommand())
            using (DbReader r = cmd.ExecuteReader("select Data from T"))
            {
                r.Read();
                // For size 0 an empty array comes back rather than null, which keeps an empty
                // value apart from the NULL read in the test above.
                Assert.Equal(data, r.GetBytes("Data"));
            }
        }

        [Fact]
        public void ExecuteBatch_RunsEachPieceBetweenGoLines()
        {
            using (DbExecuteCommand cmd = db.Manager.CreateDbExecuteCommand())
            {
                // Separators are GO lines in either case and with either line ending. The leading
                // GO and the blank piece between GO and go run nothing, and the three inserts give
                // 1+2+3=6.
                cmd.ExecuteBatch("GO\ninsert into T(Id) values(1)\r\n  go  \ninsert into T(Id) values(2)\nGO\n\ngo\ninsert into T(Id) values(3)");
                Assert.Equal(6L, Convert.ToInt64(cmd.ExecuteScalar("select sum(Id) from T")));
            }
        }

        [Fact]
        public void ParseBatch_SplitsOnBareGoAndSkipsEmpty()
        {
            // Only a line that is exactly go, in any case, splits the batch. A leading GO and the
            // empty piece between go and GO produce no entry, the line ' go' with a leading space
            // stays as text, and each kept line ends with \r\n.
            Assert.Equal(new[] { "a\r\n", "b\r\n go\r\nc\r\n" }, DbExecuteCommand.ParseBatch("GO\na\ngo\nGO\nb\n go\nc"));
        }

        [Fact]
        public void Transactions_CommitRollbackAndRules()
        {
            using (DbExecuteCommand cmd = db.Manager.CreateDbExecuteCommand())
            {
                // Commit and rollback both need an open transaction, and a second BeginTransaction
                // while one is open is refused.
                Assert.Throws<InvalidOperationException>(() => cmd.CommitTransaction());
                Assert.Throws<InvalidOperationException>(() => cmd.RollbackTransaction());

                cmd.BeginTransaction();
                Assert.Throws<InvalidOperationException>(() => cmd.BeginTransaction());
                cmd.ExecuteNonQuery("insert into T(Id) values(1)", null, null);
                cmd.RollbackTransaction();
                // EndTransaction follows the rollback or the commit, after which a new
                // BeginTransaction is accepted.
                cmd.EndTransaction();

                cmd.BeginTransaction();
                cmd.ExecuteNonQuery("insert into T(Id) values(2)", null, null);
                cmd.CommitTransaction();
                cmd.EndTransaction();
            }
            // The rolled-back insert of 1 is gone and the committed 2 remains, so the sum is 2.
            Assert.Equal(2L, Convert.ToInt64(db.Scalar("select sum(Id) from T")));
        }

        [Fact]
        public void OracleCommand_GetsRenamedParameters()
        {
            using (DbExecuteCommand cmd = new DbExecuteCommand(new OracleConnection("Data Source=nowhere;User Id=u;Password=p")))
            {
                // Only the prepared command is inspected; it is never executed.
                DbCommand c = cmd.PrepareCommand("select * from T where Id=@Id and Name=@Name", CommandType.Text,
                    new[] { "@Id", "@Name" }, new object[] { 5, null });
                // For Oracle, each @name in the text becomes :par followed by the name, and the
                // parameter is named par followed by the name; a null value becomes DBNull.Value.
                Assert.Equal("select * from T where Id=:parId and Name=:parName", c.CommandText);
                Assert.Equal(new object[] { "parId", 5, "parName", DBNull.Value },
                    new object[] { c.Parameters[0].ParameterName, c.Parameters[0].Value, c.Parameters[1].ParameterName, c.Parameters[1].Value });
            }
        }
    }
}
