/*
 * Runs PersonManager's insert, select, update, delete and search calls against a fresh database,
 * which the constructor fills with Ann, Bob and Cy. Bob and Cy share Score 2, and only Bob is
 * inactive. The Find cases use that overlap to show AND against OR and the callback filter.
 */
using System;
using System.Data;
using System.Linq;
using NETCommon.DataAccessLayer;
using Xunit;

namespace Tests.Lib
{
    public class ManagerTests : IDisposable
    {
        private readonly TempDb db = new TempDb();
        private readonly PersonManager people;

        public ManagerTests()
        {
            people = new PersonManager(db.Manager);
            // Each Insert reports one affected row.
            foreach (Person p in new[] { People.P(1, "Ann", 1.5m, "1990-02-03"), People.P(2, "Bob", 2, "1991-01-01", false), People.P(3, "Cy", 2) })
                Assert.Equal(1, people.Insert(p));
        }

        public void Dispose() { db.Dispose(); }

        [Fact]
        public void InsertSelectUpdateDelete()
        {
            Person[] all = people.Select();
            Assert.Equal(new[] { "Ann", "Bob", "Cy" }, all.Select(p => p.Name));
            Assert.Equal(new object[] { 1, 1.5m, new DateTime(1990, 2, 3), true },
                new object[] { all[0].Id, all[0].Score, all[0].Born, all[0].Active });

            all[1].Name = "Robert";
            all[1].Active = true;
            Assert.Equal(1, people.Update(all[1]));
            // GetObjectByID reads the row again, so the updated values come from the database.
            Person bob = people.GetObjectByID(2);
            Assert.Equal("Robert", bob.Name);
            Assert.True(bob.Active);

            Assert.Equal(1, people.Delete(all[0]));
            Assert.Null(people.GetObjectByID(1));
            Assert.Equal(2, people.Select().Length);
        }

        [Fact]
        public void GetObjectByID_NeedsExactlyOneRow()
        {
            people.Insert(People.P(3, "Cy again"));
            // Two rows now have Id 3, and GetObjectByID returns null instead of either of them.
            Assert.Null(people.GetObjectByID(3));
            Assert.Equal("Ann", people.GetObjectByID(1).Name);
        }

        [Fact]
        public void Find_WithAndOrAndCallback()
        {
            // Terms are joined with AND by default: Score 2 and not Active matches only Bob.
            Assert.Equal(new[] { 2 }, people.Find(new[] { "Score", "Active" }, new object[] { 2, false }).Select(p => p.Id));
            // With false the terms are joined with OR: Name Ann or Score 2 matches all three.
            Assert.Equal(new[] { 1, 2, 3 }, people.Find(new[] { "Name", "Score" }, new object[] { "Ann", 2 }, false).Select(p => p.Id));
            // The callback runs on each found Person, and of Bob and Cy only Cy is active.
            Assert.Equal(new[] { 3 }, people.Find(new[] { "Score" }, new object[] { 2 }, true, p => p.Active).Select(p => p.Id));
            // No names and no values means no condition, so every row is returned.
            Assert.Equal(3, people.Find(null, null).Length);
            // No row has a null Name, so nothing matches.
            Assert.Empty(people.Find(new[] { "Name" }, new object[] { null }));

            Assert.Equal("Bob", people.FindFirst(new[] { "Score" }, new object[] { 2 }).Name);
            // The callback skips Bob, so the first match passed back is Cy.
            Assert.Equal("Cy", people.FindFirst(new[] { "Score" }, new object[] { 2 }, true, p => p.Name != "Bob").Name);
            Assert.Null(people.FindFirst(new[] { "Name" }, new object[] { "Zed" }));

            // Names and values of different lengths are rejected.
            Assert.Throws<ArgumentException>(() => people.Find(new[] { "Name", "Score" }, new object[] { "Ann" }));
        }

        private class ProcPersonManager : PersonManager
        {
            public ProcPersonManager(DbConnectionManager cm) : base(cm) { }
            protected override CommandType GetCommandType(DbOperation operation)
            {
                // Only Select is reported as a stored procedure.
                return operation == DbOperation.Select ? CommandType.StoredProcedure : CommandType.Text;
            }
        }

        [Fact]
        public void Find_RunsItsBuiltTextWhenSelectIsAProcedure()
        {
            // Find still runs its own built query text and matches Bob and Cy.
            Assert.Equal(new[] { 2, 3 }, new ProcPersonManager(db.Manager).Find(new[] { "Score" }, new object[] { 2 }).Select(p => p.Id));
        }

        [Fact]
        public void AddColumn_GivesExistingRowsTheDefault()
        {
            people.AddColumn("People", "Rank", "int", "7");
            // AddColumn gives each of the three existing rows the default: 3 × 7 = 21.
            Assert.Equal(21L, Convert.ToInt64(db.Scalar("select sum(Rank) from People")));
        }

        [Fact]
        public void GetNextKey_RefusesNonSqlServerConnection()
        {
            Exception e = Assert.Throws<Exception>(() => people.GetNextKey());
            // TempDb's connection is SQL Server Compact, not SQL Server, so GetNextKey throws a
            // plain Exception with this message.
            Assert.Equal("The connection type is not supported", e.Message);
        }
    }
}
