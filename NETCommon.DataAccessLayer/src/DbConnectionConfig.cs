/*
 * Holds the settings for one database connection and turns them into a provider connection string.
 * The settings can be saved to and loaded from XML. WriteToXml and ReadFromXml use the same child
 * element names, so text from ToXml can be read back with FromXml or with the XmlElement
 * constructor. ToConnectionString picks the string format from ConnectionType, and only the SQL
 * Server branch uses IntegratedSecurity.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;

namespace NETCommon.DataAccessLayer
{
    public class DbConnectionConfig
    {
        /// <summary>
        /// The default is a SQL Server connection with integrated security and every text field
        /// empty.
        /// </summary>
        public DbConnectionConfig() : this(ConnectionType.SQLServer, "", "", true, "", "") { }

        public DbConnectionConfig(ConnectionType connectionType, string server, string database, bool integratedSecurity, 
            string user, string password)
        {
            this.type = connectionType;
            this.server = server;
            this.database = database;
            this.integratedSecurity = integratedSecurity;
            this.user = user;
            this.password = password;
        }

        /// <summary>
        /// The field initializers run before ReadFromXml, and every field is then overwritten from
        /// the element, which must contain all six children.
        /// </summary>
        public DbConnectionConfig(XmlElement e)
        {
            ReadFromXml(e);
        }

        /// <summary>
        /// For a compact database the file path goes in Database, because ToConnectionString uses
        /// Database as the Data Source there.
        /// </summary>
        public DbConnectionConfig(string sqlCeDatabase)
            : this(ConnectionType.SQLServerCompact, "", sqlCeDatabase, true, "", "")
        {
        }

        private ConnectionType type;
        private string server = "";
        private string database = "";
        private bool integratedSecurity = false;
        private string user = "";
        private string password = "";

        public ConnectionType ConnectionType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public string Server
        {
            get
            {
                return server;
            }
            set
            {
                server = value;
            }
        }

        public string Database
        {
            get
            {
                return database;
            }
            set
            {
                database = value;
            }
        }

        public bool IntegratedSecurity
        {
            get
            {
                return integratedSecurity;
            }
            set
            {
                integratedSecurity = value;
            }
        }

        public string UserName
        {
            get
            {
                return user;
            }
            set
            {
                user = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        /// <summary>
        /// When writeElement is false, the six child elements go into whatever element the caller
        /// has open, so the caller can nest them under its own element name.
        /// </summary>
        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            if (writeElement)
                writer.WriteStartElement("Connection");
            writer.WriteElementString("ConnectionType", type.ToString());
            writer.WriteElementString("Server", server);
            writer.WriteElementString("Database", database);
            writer.WriteElementString("IntegratedSecurity", integratedSecurity.ToString());
            writer.WriteElementString("UserName", user);
            writer.WriteElementString("Password", password);
            if (writeElement)
                writer.WriteEndElement();
            writer.Flush();
        }

        /// <summary>
        /// Each child is looked up by name. A missing child makes the indexer return null, and
        /// reading its InnerText then throws, so all six elements are required.
        /// </summary>
        public void ReadFromXml(XmlElement el)
        {
            // WriteToXml writes the enum name, for example "Oracle", and Enum.Parse turns it back
            // into the value; a numeric string such as "2" is also accepted.
            type = (ConnectionType)Enum.Parse(typeof(ConnectionType), el["ConnectionType"].InnerText);
            server = el["Server"].InnerText;
            database = el["Database"].InnerText;
            // bool.ToString writes "True" or "False", and bool.Parse reads either one regardless
            // of case; any other text throws FormatException.
            integratedSecurity = bool.Parse(el["IntegratedSecurity"].InnerText);
            user = el["UserName"].InnerText;
            password = el["Password"].InnerText;
        }

        /// <summary>
        /// Produces a single &lt;Connection&gt; element with indented children and no XML
        /// declaration, which is the form FromXml expects.
        /// </summary>
        public string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;
            settings.CloseOutput = true;
            XmlWriter writer = XmlWriter.Create(sb, settings);
            WriteToXml(writer, true);
            writer.Flush();
            writer.Close();
            return sb.ToString();
        }

        /// <summary>
        /// The document's root must be the element that directly holds the six children, as in
        /// ToXml's output.
        /// </summary>
        public void FromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            ReadFromXml(doc.DocumentElement);
        }

        /// <summary>
        /// Returns null when the type matches none of the three cases, for example an int cast to
        /// the enum that has no named value.
        /// </summary>
        public string ToConnectionString()
        {
            string ret = null;
            switch (type)
            {
                case ConnectionType.SQLServer:
                    // The builder quotes values that contain separators, so a password with ';'
                    // cannot spill into other keywords.
                    System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder();
                    builder.DataSource = server;
                    builder.InitialCatalog = database;
                    builder.IntegratedSecurity = integratedSecurity;
                    // With integrated security the stored user and password are left out of the
                    // string even if they are set.
                    if (!integratedSecurity) 
                    { 
                        builder.UserID = user;
                        builder.Password = password;
                    }
                    ret = builder.ToString();
                    break;
                case ConnectionType.Oracle:
                    // In the Oracle branch Server is the host, Database is the service name and
                    // the port is fixed. IntegratedSecurity is ignored, and the user and password
                    // are always included without escaping.
                    ret = string.Format("Data Source=(DESCRIPTION=\r\n" +
                         "                         (ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT=1521)))\r\n" +
                         "                         (CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME={1})));\r\n" +
                         "                         User Id={2};Password={3};", server, database, user, password);
                    break;
                case ConnectionType.SQLServerCompact:
                    // For a compact database the string holds only the file path, for example
                    // "Data Source=C:\data\app.sdf".
                    ret = string.Format("Data Source={0}", database);
                    break;
            }
            return ret;
        }
    }
}
