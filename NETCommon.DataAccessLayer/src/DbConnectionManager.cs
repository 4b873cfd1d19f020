/*
 * Holds one prototype database connection and its provider kind, and hands out new connections
 * built from that prototype's connection string. The static Create methods build a
 * provider-specific connection string for SQL Server, SQL Server Compact or Oracle, wrap it in an
 * unopened connection and return a manager. GetConnection then makes a new connection object of
 * the matching provider and opens it on request. CreateDbExecuteCommand wraps an opened connection
 * in a DbExecuteCommand. Dispose closes and disposes only the prototype held by the manager; each
 * connection handed out is a separate object that the manager keeps no reference to.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Data.SqlServerCe;

namespace NETCommon.DataAccessLayer
{
    public class DbConnectionManager : IDisposable
    {
        /// <summary>
        /// Prototype connection: new connections read only its ConnectionString, and it is the one
        /// object Dispose closes and disposes.
        /// </summary>
        private DbConnection connection = null;
        /// <summary>
        /// Selects which Create* helper GetConnection uses, so it has to match the provider of the
        /// prototype connection.
        /// </summary>
        private ConnectionType connectionType = ConnectionType.SQLServer;

        public DbConnectionManager(DbConnection connection, ConnectionType connectionType)
        {
            this.connection = connection;
            this.connectionType = connectionType;
        }


        /// <summary>
        /// Each helper builds a new, unopened connection of one provider from the prototype's
        /// connection string, so every call returns a distinct object.
        /// </summary>
        private DbConnection CreateSqlServer()
        {
            return new SqlConnection(connection.ConnectionString);
        }
        private DbConnection CreateSqlServerCompact()
        {
            return new SqlCeConnection(connection.ConnectionString);
        }
        private DbConnection CreateOracle()
        {
            return new OracleConnection(connection.ConnectionString);            
        }

        public DbConnection GetConnection(bool open)
        {
            // Without a prototype there is no connection string to copy, so null is returned
            // instead of a connection.
            if (connection == null)
            {
                return null;
            }

            DbConnection conn = null;

            if (connectionType == ConnectionType.SQLServer)
            {
                conn = CreateSqlServer();
            }
            else if (connectionType == ConnectionType.SQLServerCompact)
            {
                conn = CreateSqlServerCompact();
            }
            else if (connectionType == ConnectionType.Oracle)
            {
                conn = CreateOracle();
            }
            
            // With open false the caller receives a closed connection and has to open it itself.
            if (open)
            {
                conn.Open();
            }
            return conn;
        }

        public DbExecuteCommand CreateDbExecuteCommand()
        {
            // The connection is opened before DbExecuteCommand receives it, and this manager keeps
            // no reference to it.
            DbConnection conn = GetConnection(true);
            return new DbExecuteCommand(conn);
        }

        #region IDisposable メンバ

        public void Dispose()
        {
            // Failures while closing are swallowed so that the finally block still disposes the
            // prototype.
            try
            {
                if (connection != null)
                {
                    if (connection.State != ConnectionState.Closed)
                    {
                        connection.Close();
                    }
                }
            }
            catch { }
            finally
            {
                if (connection != null)
                {
                    connection.Dispose();
                }
            }
        }

        #endregion

        /// <summary>
        /// Uses Windows integrated authentication; user name and password are passed as null and
        /// are not written into the string.
        /// </summary>
        public static DbConnectionManager CreateSQLServer(string server, string initialCatalog)
        {
            return CreateSQLServer(server, initialCatalog, true, null, null);
        }

        public static DbConnectionManager CreateSQLServer(string server, string  initialCatalog, string  userName, string  password)
        {
            // Uses a SQL login: integrated security is turned off so that the given credentials
            // are written into the string.
            return CreateSQLServer(server, initialCatalog, false, userName, password);
        }

        public static DbConnectionManager CreateSQLServer(string server, string initialCatalog, bool integratedSecurity, string userName, string password)
        {
                        SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
                        sb.DataSource = server;
                        sb.InitialCatalog = initialCatalog;
                        sb.IntegratedSecurity = integratedSecurity;
                        // Multiple Active Result Sets lets one connection run several commands
                        // while readers are still open.
                        sb.MultipleActiveResultSets = true;
                        // With integrated security the UserID and Password keys are left out of
                        // the connection string.
                        if (!sb.IntegratedSecurity)
                        {
                            sb.UserID = userName;
                            sb.Password = password;
                        }

                        DbConnection conn = new SqlConnection(sb.ToString());
            

            return new DbConnectionManager(conn, ConnectionType.SQLServer);
        }

        public static DbConnectionManager CreateOracle(string server, string initialCatalog, string userName, string password)
        {
            // The Oracle descriptor connects over TCP on port 1521 and uses initialCatalog as
            // SERVICE_NAME. Oracle has no integrated-security branch here.
            DbConnection conn = new OracleConnection(
                                        String.Format(@"Data Source=(DESCRIPTION=
                         (ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT=1521)))
                         (CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME={1})));
                         User Id={2};Password={3};", server, initialCatalog, userName, password));
            return new DbConnectionManager(conn, ConnectionType.Oracle);
        }

        /// <summary>
        /// Dispatches on connectionType. For SQL Server Compact, initialCatalog is taken as the
        /// database file path, and server and the credentials are ignored. An unrecognised type
        /// yields null.
        /// </summary>
        public static DbConnectionManager CreateConnection(ConnectionType connectionType, string server, string initialCatalog,
                                                            bool integratedSecurity, string userName, string password)
        {
            if (connectionType == ConnectionType.SQLServer)
            {
                return CreateSQLServer(server, initialCatalog, integratedSecurity, userName, password);
            }
            else if (connectionType == ConnectionType.Oracle)
            {
                return CreateOracle(server, initialCatalog, userName, password);
            }
            else if (connectionType == ConnectionType.SQLServerCompact)
            {
                return CreateSQLServerCE(initialCatalog);
            }
            return null;
        }
        
        public static DbConnectionManager CreateConnection(DbConnectionConfig connectionConfig)
        {
            // Maps the config object's fields onto the overload above, with Database passed as
            // initialCatalog.
            return CreateConnection(connectionConfig.ConnectionType, connectionConfig.Server, connectionConfig.Database, 
                                    connectionConfig.IntegratedSecurity, connectionConfig.UserName, connectionConfig.Password);
        }

        public static DbConnectionManager CreateSQLServerCE(string databaseFilePath)
        {
            // The file path becomes the Data Source of a SQL Server Compact connection string.
            DbConnection conn = new SqlCeConnection(String.Format("Data Source={0}", databaseFilePath));
            return new DbConnectionManager(conn, ConnectionType.SQLServerCompact);
        }
    }
}
