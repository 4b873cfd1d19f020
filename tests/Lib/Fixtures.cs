/*
 * Holds the shared test types. Person maps one People row from a DbReader and to and from XML.
 * People is its bindable XML-backed collection with a display View. PersonManager supplies the SQL
 * and parameters that DataObjectManager runs for each operation. TempDb creates a throwaway
 * database file, with a People table by default. The other test files build their data through
 * People.P and their databases through TempDb.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using NETCommon.DataAccessLayer;

namespace Tests.Lib
{
    /// <summary>A row of table People, as a caller of the library would write it.</summary>
    public class Person : DbDataObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public decimal Score { get; set; }
        public DateTime Born { get; set; }
        public bool Active { get; set; }

        public override void ReadFromDbReader(DbReader r)
        {
            // Each getter's second argument is the value used when the column is NULL; for Name
            // that fallback is null.
            Id = r.GetInt32("Id", 0);
            Name = r.GetString("Name", null);
            Score = r.GetDecimal("Score", 0);
            Born = r.GetDateTime("Born", DateTime.MinValue);
            Active = r.GetBool("Active", false);
        }

        public override void ReadFromXml(XmlElement el)
        {
            ElementRW r = new ElementRW(el);
            // Id must be present: a Person element without it is rejected before any field is
            // read.
            if (!r.HasValue("Id")) throw new FormatException("Id");
            Id = r.GetInt32("Id");
            Name = r.GetString("Name");
            Score = r.GetDecimal("Score");
            Born = r.GetDateTime("Born");
            Active = r.GetBool("Active");
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // With writeElement false the element name is empty, so the values are written into
            // whatever element the caller has open.
            using (ElementRW w = new ElementRW(writer, writeElement ? "Person" : ""))
            {
                w.WriteInt32("Id", Id);
                w.WriteString("Name", Name);
                w.WriteDecimal("Score", Score);
                w.WriteDateTime("Born", Born);
                w.WriteBool("Active", Active);
            }
        }
    }

    public class People : XmlDataObjectsEx<Person>
    {
        protected override string ElementName { get { return "Person"; } }
        protected override string CollectionName { get { return "People"; } }
        public override Person CreateElement() { return new Person(); }

        public override XmlDataObjectView View
        {
            get
            {
                // BasicDbGrid.Init builds one grid column per entry, in this order, and turns the
                // YesNo entry into a check-box column. Id is given only a name and a width, and
                // DbGrid's search leaves it out.
                return new XmlDataObjectView(new XmlDataObjectViewColumn[] {
                    new XmlDataObjectViewColumn("Id", 40),
                    new XmlDataObjectViewColumn("Name", "Name", 100, DataPropertyType.Text),
                    new XmlDataObjectViewColumn("Score", "Score", 60, DataPropertyType.Numeric),
                    new XmlDataObjectViewColumn("Born", "Born", 80, DataPropertyType.DateTime),
                    new XmlDataObjectViewColumn("Active", "Active", 40, DataPropertyType.YesNo) });
            }
        }

        /// <summary>
        /// Dates are parsed with DateTime.Parse, so a date alone means midnight. 2000-01-01 is the
        /// default birth date.
        /// </summary>
        public static Person P(int id, string name, decimal score = 0, string born = "2000-01-01", bool active = true)
        {
            return new Person { Id = id, Name = name, Score = score, Born = DateTime.Parse(born), Active = active };
        }
    }

    public class PersonManager : DataObjectManager<Person>
    {
        public PersonManager(DbConnectionManager cm) : base(cm) { }

        protected override string RawSelectCommand { get { return "select * from People"; } }
        protected override string PrimaryKeyColumn { get { return "Id"; } }
        protected override string TableName { get { return "People"; } }
        public override Person Create() { return new Person(); }
        protected override CommandType GetCommandType(DbOperation operation) { return CommandType.Text; }

        protected override string GetCommand(DbOperation operation)
        {
            switch (operation)
            {
                case DbOperation.Insert: return "insert into People(Id,Name,Score,Born,Active) values(@Id,@Name,@Score,@Born,@Active)";
                case DbOperation.Update: return "update People set Name=@Name,Score=@Score,Born=@Born,Active=@Active where Id=@Id";
                case DbOperation.Delete: return "delete from People where Id=@Id";
                // Select, and any other operation, use this query ordered by Id; ManagerTests
                // expects results in that order.
                default: return "select * from People order by Id";
            }
        }

        protected override DbParam[] GetParameters(DbOperation operation, Person p)
        {
            // Select passes no parameters, and Delete needs only the key.
            if (operation == DbOperation.Select) return null;
            if (operation == DbOperation.Delete) return new[] { new DbParam("Id", p.Id) };
            // Names without "@" get one from the manager.
            return new[] { new DbParam("Id", p.Id), new DbParam("@Name", p.Name), new DbParam("Score", p.Score),
                           new DbParam("Born", p.Born), new DbParam("Active", p.Active) };
        }
    }

    /// <summary>A fresh SQL Server Compact file (the stand-in) for each test class instance.</summary>
    public class TempDb : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf");
        public readonly DbConnectionManager Manager;

        public TempDb(string createSql = "create table People(Id int, Name nvarchar(50), Score decimal(10,2), Born datetime, Active bit)")
        {
            // The configuration is built from the file path alone.
            Manager = DbConnectionManager.CreateConnection(new DbConnectionConfig(Path));
            // Passing null for createSql skips creating a table.
            if (createSql != null) Exec(createSql);
        }

        public int Exec(string sql, params object[] nameValues)
        {
            // nameValues alternates names and values. With an odd count, the integer division
            // ignores the last item, so five items give two pairs; no arguments give empty arrays.
            string[] names = new string[nameValues.Length / 2];
            object[] values = new object[names.Length];
            for (int i = 0; i < names.Length; i++) { names[i] = (string)nameValues[2 * i]; values[i] = nameValues[2 * i + 1]; }
            // Each call creates its own command and disposes it.
            using (DbExecuteCommand cmd = Manager.CreateDbExecuteCommand())
                return cmd.ExecuteNonQuery(sql, names, values);
        }

        public object Scalar(string sql)
        {
            using (DbExecuteCommand cmd = Manager.CreateDbExecuteCommand())
                return cmd.ExecuteScalar(sql);
        }

        public void Dispose()
        {
            // The manager is disposed before its database file is deleted.
            Manager.Dispose();
            File.Delete(Path);
        }
    }
}
