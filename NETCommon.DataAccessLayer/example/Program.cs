// The library as a caller uses it: a SQL Server Compact file opened through DbConnectionManager,
// a DataObjectManager<T> that inserts, selects, updates and deletes, and an XML round trip.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using NETCommon.DataAccessLayer;

namespace Example
{
    /// <summary>
    /// Product is one row of the Products table and one XML element, and the names "Id", "Name" and
    /// "Price" must match across the reader, XML and parameter code and the table created in Main.
    /// </summary>
    class Product : DbDataObject
    {
        public int Id;
        public string Name;
        public decimal Price;

        public override void ReadFromDbReader(DbReader r)
        {
            Id = r.GetInt32("Id", 0);
            Name = r.GetString("Name", "");
            Price = r.GetDecimal("Price", 0);
        }

        public override void ReadFromXml(XmlElement el)
        {
            ElementRW r = new ElementRW(el);
            Id = r.GetInt32("Id");
            Name = r.GetString("Name");
            Price = r.GetDecimal("Price");
        }

        /// <summary>
        /// When writeElement is false, ElementRW gets an empty element name instead of "Product".
        /// </summary>
        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW w = new ElementRW(writer, writeElement ? "Product" : ""))
            {
                w.WriteInt32("Id", Id);
                w.WriteString("Name", Name);
                w.WriteDecimal("Price", Price);
            }
        }

        /// <summary>
        /// InvariantCulture with the 0.00 format gives the same text on every machine: 4.75m prints
        /// as "2 Coffee 4.75".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.00}", Id, Name, Price);
        }
    }

    class Products : XmlDataObjectsEx<Product>
    {
        /// <summary>
        /// This must equal the name WriteToXml writes, "Product", so that the XML produced by ToXml
        /// in Main can be read back by FromXml.
        /// </summary>
        protected override string ElementName { get { return "Product"; } }
        protected override string CollectionName { get { return "Products"; } }
        public override Product CreateElement() { return new Product(); }
    }

    class ProductManager : DataObjectManager<Product>
    {
        public ProductManager(DbConnectionManager cm) : base(cm) { }

        protected override string RawSelectCommand { get { return "select * from Products"; } }
        protected override string PrimaryKeyColumn { get { return "Id"; } }
        protected override string TableName { get { return "Products"; } }
        public override Product Create() { return new Product(); }
        protected override CommandType GetCommandType(DbOperation operation) { return CommandType.Text; }

        /// <summary>
        /// Each @ placeholder in these commands must match a parameter name that GetParameters
        /// returns for the same operation.
        /// </summary>
        protected override string GetCommand(DbOperation operation)
        {
            switch (operation)
            {
                case DbOperation.Insert: return "insert into Products(Id,Name,Price) values(@Id,@Name,@Price)";
                case DbOperation.Update: return "update Products set Name=@Name,Price=@Price where Id=@Id";
                case DbOperation.Delete: return "delete from Products where Id=@Id";
                // Select and any other operation fall through to this default, which orders the
                // rows by Id.
                default: return "select * from Products order by Id";
            }
        }

        protected override DbParam[] GetParameters(DbOperation operation, Product p)
        {
            switch (operation)
            {
                // Select takes no parameters, and Delete needs only the key.
                case DbOperation.Select: return null;
                case DbOperation.Delete: return new[] { new DbParam("Id", p.Id) };
                // Insert and Update share the full list: for Update, Name and Price set the
                // columns and Id picks the row.
                default: return new[] { new DbParam("Id", p.Id), new DbParam("Name", p.Name), new DbParam("Price", p.Price) };
            }
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            // The first command-line argument replaces the default file in the temp folder.
            string file = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "example.sdf");
            // File.Delete does not throw when the file is missing, and removing a file left by an
            // earlier run keeps "create table" from failing on an existing table.
            File.Delete(file);

            using (DbConnectionManager cm = DbConnectionManager.CreateConnection(new DbConnectionConfig(file)))
            {
                using (DbExecuteCommand cmd = cm.CreateDbExecuteCommand())
                    cmd.ExecuteNonQuery("create table Products(Id int not null primary key, Name nvarchar(50), Price decimal(10,2))", null, null);

                // Ids are supplied by the caller because the Id column in the create statement has
                // no generated value.
                ProductManager manager = new ProductManager(cm);
                manager.Insert(new Product { Id = 1, Name = "Tea", Price = 3.5m });
                manager.Insert(new Product { Id = 2, Name = "Coffee", Price = 4.25m });
                manager.Insert(new Product { Id = 3, Name = "Cocoa", Price = 2m });
                Print("inserted:", manager.Select());

                // Changing Price from 4.25 to 4.75 and calling Update runs the update command with
                // Id 2 as its key.
                Product coffee = manager.GetObjectByID(2);
                coffee.Price = 4.75m;
                manager.Update(coffee);
                // The match on Name "Cocoa" is the product with Id 3, so the delete runs with Id
                // 3, leaving "1 Tea 3.50" and "2 Coffee 4.75" for the second listing.
                manager.Delete(manager.FindFirst(new[] { "Name" }, new object[] { "Cocoa" }));
                Print("updated and deleted:", manager.Select());

                Products read = new Products();
                read.AddRange(manager.Select());
                string xml = read.ToXml(ConformanceLevel.Document, true);
                Console.WriteLine(xml);
                Products back = new Products();
                back.FromXml(xml);
                Print("read back from XML:", back.ToArray());
            }
            // Deleted only after the using block has disposed the connection manager, which still
            // has the file open inside the block.
            File.Delete(file);
        }

        static void Print(string title, Product[] products)
        {
            Console.WriteLine(title);
            foreach (Product p in products) Console.WriteLine("  " + p);
        }
    }
}
