using System;
using NETCommon.DataAccessLayer;
using Xunit;

namespace Tests.Lib
{
    public class SchemaHelperTests
    {
        [Fact]
        public void CreateTableAndAddColumn_OnStandIn()
        {
            using (TempDb db = new TempDb(null))
            {
                SQLServerSchemaHelper h = new SQLServerSchemaHelper(db.Manager);
                h.CreateTable("Items", new[] { "Id int not null", "Name nvarchar(20)" });
                h.AddColumn("Items", "Qty int not null default 4");
                db.Exec("insert into Items(Id,Name) values(1,'a')");
                Assert.Equal(4L, Convert.ToInt64(db.Scalar("select Qty from Items where Id=1")));

                // Errors are swallowed: a second create or add leaves the table as it is.
                h.CreateTable("Items", new[] { "X int" });
                h.AddColumn("Items", "Qty int");
                Assert.Equal(1L, Convert.ToInt64(db.Scalar("select count(*) from Items")));

                // information_schema does not exist on the stand-in, so the checks answer false.
                Assert.False(h.IsTableExists("Items"));
                Assert.False(h.IsColumnExists("Items", "Qty"));
            }
        }
    }
}
