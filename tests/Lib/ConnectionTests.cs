/*
 * Checks DbConnectionConfig and DbConnectionManager. It covers saving a configuration to XML and
 * reading it back, building the connection string for each connection type, and creating the
 * matching provider connection. Only the SQL Server Compact test opens a real connection, on a
 * temporary .sdf file that it deletes afterwards.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Text;
using System.Xml;
using NETCommon.DataAccessLayer;
using Xunit;

namespace Tests.Lib
{
    public class ConnectionTests
    {
        [Fact]
        public void Config_RoundTripsThroughXml()
        {
            DbConnectionConfig c = new DbConnectionConfig(ConnectionType.Oracle, "db1", "orcl", false, "scott", "tiger");
            DbConnectionConfig back = new DbConnectionConfig();
            // Feeding the ToXml output to FromXml restores every field, including the enum value
            // and the password.
            back.FromXml(c.ToXml());
            Assert.Equal(ConnectionType.Oracle, back.ConnectionType);
            Assert.Equal(new object[] { "db1", "orcl", false, "scott", "tiger" },
                new object[] { back.Server, back.Database, back.IntegratedSecurity, back.UserName, back.Password });
            Assert.Contains("<ConnectionType>Oracle</ConnectionType>", c.ToXml());

            // Without its own element, the values go inside the caller's element.
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb))
            {
                w.WriteStartElement("Settings");
                c.WriteToXml(w, false);
                w.WriteEndElement();
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sb.ToString());
            // The XmlElement constructor reads the fields back from inside the Settings element.
            DbConnectionConfig read = new DbConnectionConfig(doc.DocumentElement);
            Assert.Equal("scott", read.UserName);

            doc.DocumentElement.RemoveChild(doc.DocumentElement["Password"]);
            // With the Password element removed, ReadFromXml throws, so every field element is
            // needed when reading.
            Assert.Throws<NullReferenceException>(() => read.ReadFromXml(doc.DocumentElement));
        }

        /// <summary>
        /// Integrated security leaves user and password out of the SQL Server string. For Compact,
        /// only the database value is used, as the Data Source, and the server is ignored.
        /// </summary>
        [Theory]
        [InlineData(ConnectionType.SQLServer, true, "Data Source=srv;Initial Catalog=db;Integrated Security=True")]
        [InlineData(ConnectionType.SQLServer, false, "Data Source=srv;Initial Catalog=db;Integrated Security=False;User ID=u;Password=p")]
        [InlineData(ConnectionType.SQLServerCompact, false, "Data Source=db")]
        public void Config_BuildsConnectionString(ConnectionType type, bool integrated, string expected)
        {
            Assert.Equal(expected, new DbConnectionConfig(type, "srv", "db", integrated, "u", "p").ToConnectionString());
        }

        [Fact]
        public void Config_BuildsOracleDescriptor()
        {
            string s = new DbConnectionConfig(ConnectionType.Oracle, "srv", "svc", true, "u", "p").ToConnectionString();
            Assert.Contains("(HOST=srv)(PORT=1521)", s);
            Assert.Contains("(SERVICE_NAME=svc)", s);
            // The Oracle string names the host, port 1521 and the service, and it ends with user
            // and password even though integrated security is true.
            Assert.EndsWith("User Id=u;Password=p;", s);
        }

        [Fact]
        public void Manager_OpensCompactFileThroughStandIn()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf");
            try
            {
                // The server argument is not used for Compact; the database argument is the file
                // path.
                using (DbConnectionManager m = DbConnectionManager.CreateConnection(ConnectionType.SQLServerCompact, "ignored", path, true, null, null))
                using (DbConnection conn = m.GetConnection(true))
                {
                    Assert.IsType<SqlCeConnection>(conn);
                    // Passing true returns the connection already open.
                    Assert.Equal(ConnectionState.Open, conn.State);
                    Assert.Equal("Data Source=" + path, conn.ConnectionString);
                }
                // The file exists after the manager has been used, and the finally block deletes
                // it.
                Assert.True(File.Exists(path));
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void Manager_BuildsServerConnectionsFromTheirStrings()
        {
            using (DbConnectionManager m = DbConnectionManager.CreateConnection(ConnectionType.SQLServer, "srv", "db", false, "u", "p"))
            {
                // The string is parsed back with SqlConnectionStringBuilder so the check does not
                // depend on key order; MultipleActiveResultSets comes back enabled.
                SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(Assert.IsType<SqlConnection>(m.GetConnection(false)).ConnectionString);
                Assert.Equal(new object[] { "srv", "db", false, "u", "p", true },
                    new object[] { b.DataSource, b.InitialCatalog, b.IntegratedSecurity, b.UserID, b.Password, b.MultipleActiveResultSets });
            }
            DbConnectionConfig cfg = new DbConnectionConfig(ConnectionType.Oracle, "srv", "svc", false, "u", "p");
            // The overload that takes a DbConnectionConfig builds an OracleConnection whose string
            // carries the same host, port and credentials as ToConnectionString.
            using (DbConnectionManager m = DbConnectionManager.CreateConnection(cfg))
            {
                string s = Assert.IsType<OracleConnection>(m.GetConnection(false)).ConnectionString;
                Assert.Contains("(HOST=srv)(PORT=1521)", s);
                Assert.Contains("User Id=u;Password=p;", s);
            }
        }
    }
}
