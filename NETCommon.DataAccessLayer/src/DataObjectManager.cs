/*
 * Runs insert, update, delete and select operations for one kind of DbDataObject and leaves the
 * SQL text, command type, parameter list and object factory to a derived class. Each operation
 * asks the subclass for its command and DbParam values and turns them into parallel name and value
 * arrays. It then runs them through a DbExecuteCommand built on the DbConnectionManager's
 * connection, which is disposed when the call ends. Reader results pass through ConsumeResult,
 * which makes one object per row with Create, fills it with ReadFromDbReader and can filter it
 * with a callback. Find and GetObjectByID append a where clause to RawSelectCommand instead of
 * using the Select command.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

namespace NETCommon.DataAccessLayer
{
    public abstract class DataObjectManager<T> where T : DbDataObject
    {
        private DbConnectionManager dbConnectionManager;
        public DbConnectionManager ConnectionManager { get { return dbConnectionManager; } }

        #region Abstract Methods

        /// <summary>
        /// Select text without a where clause; GetObjectByID and Find append their own condition to
        /// it.
        /// </summary>
        protected abstract string RawSelectCommand { get; }

        /// <summary>
        /// Used both as the column name and, after "@", as the parameter name in GetObjectByID.
        /// </summary>
        protected abstract string PrimaryKeyColumn { get; }

        protected abstract string TableName { get; }

        /// <summary>
        /// Select calls this with a null object, so implementations must accept null for
        /// DbOperation.Select. May return null or an empty array when the command takes no
        /// parameters.
        /// </summary>
        protected abstract DbParam[] GetParameters( DbOperation operation, T dataObject );

        protected abstract string GetCommand( DbOperation operation );

        protected abstract CommandType GetCommandType( DbOperation operation );

        /// <summary>
        /// Called once per result row by ConsumeResult to get an empty object for ReadFromDbReader
        /// to fill.
        /// </summary>
        public abstract T Create();

        #endregion

        #region Data Manipulation

        /// <summary>
        /// Returns the value ExecuteNonQuery gives back for the Insert command.
        /// </summary>
        public virtual int Insert( T dataObject )
        {
            string commandText = GetCommand( DbOperation.Insert );
            DbParam[] parameters = GetParameters( DbOperation.Insert, dataObject );
            CommandType commandType = GetCommandType( DbOperation.Insert );
            string[] paramNames = null;
            object[] paramVals = null;
            // With no parameters, both arrays stay null and are passed on as null. A name without
            // a leading "@" gets one, so "Id" becomes "@Id", while "@Id" is kept as it is.
            if( parameters != null && parameters.Length > 0 )
            {
                paramNames = new string[ parameters.Length ];
                paramVals = new object[ parameters.Length ];

                for( int i = 0; i < parameters.Length; i++ )
                {
                    string textParam = parameters[ i ].Name;

                    if( !textParam.StartsWith( "@" ) )
                        textParam = "@" + textParam;

                    paramNames[ i ] = textParam;
                    paramVals[ i ] = parameters[ i ].Value;
                }
            }

            // A new command object is made for each call, and the using block disposes it even
            // when execution throws.
            using( DbExecuteCommand dExec = CreateDbExecute() )
            {
                return dExec.ExecuteNonQuery( commandText, commandType, paramNames, paramVals );
            }
        }

        /// <summary>
        /// Uses the same parameter handling as Insert, with the Update operation's own command and
        /// parameters.
        /// </summary>
        public virtual int Update( T dataObject )
        {
            string commandText = GetCommand( DbOperation.Update );
            DbParam[] parameters = GetParameters( DbOperation.Update, dataObject );
            CommandType commandType = GetCommandType( DbOperation.Update );
            string[] paramNames = null;
            object[] paramVals = null;
            if( parameters != null && parameters.Length > 0 )
            {
                paramNames = new string[ parameters.Length ];
                paramVals = new object[ parameters.Length ];

                for( int i = 0; i < parameters.Length; i++ )
                {
                    string textParam = parameters[ i ].Name;

                    if( !textParam.StartsWith( "@" ) )
                        textParam = "@" + textParam;

                    paramNames[ i ] = textParam;
                    paramVals[ i ] = parameters[ i ].Value;
                }
            }

            using( DbExecuteCommand dExec = CreateDbExecute() )
            {
                return dExec.ExecuteNonQuery( commandText, commandType, paramNames, paramVals );
            }
        }

        /// <summary>
        /// Uses the same parameter handling as Insert, with the Delete operation's command and
        /// parameters.
        /// </summary>
        public virtual int Delete( T dataObject )
        {
            string commandText = GetCommand( DbOperation.Delete );
            DbParam[] parameters = GetParameters( DbOperation.Delete, dataObject );
            CommandType commandType = GetCommandType( DbOperation.Delete );
            string[] paramNames = null;
            object[] paramVals = null;
            if( parameters != null && parameters.Length > 0 )
            {
                paramNames = new string[ parameters.Length ];
                paramVals = new object[ parameters.Length ];

                for( int i = 0; i < parameters.Length; i++ )
                {
                    string textParam = parameters[ i ].Name;

                    if( !textParam.StartsWith( "@" ) )
                        textParam = "@" + textParam;

                    paramNames[ i ] = textParam;
                    paramVals[ i ] = parameters[ i ].Value;
                }
            }

            using( DbExecuteCommand dExec = CreateDbExecute() )
            {
                return dExec.ExecuteNonQuery( commandText, commandType, paramNames, paramVals );
            }
        }

        #endregion

        #region Data Retrival

        /// <summary>
        /// Returns every row of the Select command as an object, or an empty array when no row
        /// comes back.
        /// </summary>
        public virtual T[] Select()
        {
            string commandText = GetCommand( DbOperation.Select );
            DbParam[] parameters = GetParameters( DbOperation.Select, null );
            CommandType commandType = GetCommandType( DbOperation.Select );
            string[] paramNames = null;
            object[] paramVals = null;
            if( parameters != null && parameters.Length > 0 )
            {
                paramNames = new string[ parameters.Length ];
                paramVals = new object[ parameters.Length ];

                for( int i = 0; i < parameters.Length; i++ )
                {
                    string textParam = parameters[ i ].Name;

                    if( !textParam.StartsWith( "@" ) )
                        textParam = "@" + textParam;

                    paramNames[ i ] = textParam;
                    paramVals[ i ] = parameters[ i ].Value;
                }
            }

            using( DbExecuteCommand dExec = CreateDbExecute() )
            {
                using( DbReader dRead = dExec.ExecuteReader( commandText, commandType, CommandBehavior.Default, paramNames, paramVals ) )
                {
                    return ConsumeResult( dRead );
                }
            }
        }

        public virtual T GetObjectByID( Object ID )
        {
            string commandText = RawSelectCommand;
            CommandType commandType = CommandType.Text;

            commandText += " where " + PrimaryKeyColumn + "=@" + PrimaryKeyColumn;

            using( DbExecuteCommand dExec = CreateDbExecute() )
            {
                using( DbReader dRead = dExec.ExecuteReader( commandText, commandType, CommandBehavior.Default, new string[] { "@" + PrimaryKeyColumn }, new object[] { ID } ) )
                {
                    T[] Objects = ConsumeResult( dRead );
                    if( Objects.Length == 1 ) return Objects[ 0 ];
                    return null;
                }
            }
        }

        #endregion

        #region Select Helpers

        public virtual T[] Find( string[] columnNames, object[] columnValues, bool and, ConsumeCallback cb )
        {
            string commandText = RawSelectCommand;
            // The text is built here from RawSelectCommand, so it runs as Text whatever the Select
            // operation uses, as in GetObjectByID.
            CommandType commandType = CommandType.Text;

            // Mismatched lengths are rejected only when both arrays are given and columnValues is
            // not empty.
            if( columnNames != null && columnValues != null
                && columnValues.Length != 0 && columnValues.Length != columnNames.Length )
                throw new ArgumentException( "columnNames, columnValues" );

            string[] paramNames = null;
            object[] paramVals = null;

            // Each name becomes "name=@name", joined by " and " or " or ". For {"A","B"} with and
            // set to false, the text gains " where A=@A or B=@B". Null values are sent as
            // DBNull.Value. With no names, every row of RawSelectCommand is read.
            if( columnNames != null && columnNames.Length > 0 )
            {
                commandText += " where ";

                paramNames = new string[ columnNames.Length ];
                paramVals = new object[ columnNames.Length ];

                for( int i = 0; i < paramNames.Length; i++ )
                {
                    paramNames[ i ] = "@" + columnNames[ i ];
                    paramVals[ i ] = columnValues[ i ] == null ? DBNull.Value : columnValues[ i ];

                    commandText += columnNames[ i ] + "=" + paramNames[ i ];
                    if( i < paramNames.Length - 1 )
                        commandText += and ? " and " : " or ";
                }
            }

            using( DbExecuteCommand dExec = CreateDbExecute() )
            {
                using( DbReader dRead = dExec.ExecuteReader( commandText, commandType, CommandBehavior.Default, paramNames, paramVals ) )
                {
                    return ConsumeResult( dRead, cb );
                }
            }
        }

        /// <summary>
        /// No callback is passed, so every row is kept.
        /// </summary>
        public T[] Find( string[] columnNames, object[] columnValues, bool and )
        {
            return Find( columnNames, columnValues, and, null );
        }

        /// <summary>
        /// Joins the conditions with "and".
        /// </summary>
        public T[] Find( string[] columnNames, object[] columnValues )
        {
            return Find( columnNames, columnValues, true );
        }

        /// <summary>
        /// The callback filters rows before the first element is taken, so the result is the first
        /// row it accepts. Returns null when it accepts none.
        /// </summary>
        public T FindFirst( string[] columnNames, object[] columnValues, bool and, ConsumeCallback cb )
        {
            T[] objs = Find( columnNames, columnValues, and, cb );
            if( objs.Length > 0 ) return objs[ 0 ];
            return null;
        }

        public T FindFirst( string[] columnNames, object[] columnValues, bool and )
        {
            return FindFirst( columnNames, columnValues, and, null );
        }

        public T FindFirst( string[] columnNames, object[] columnValues )
        {
            return FindFirst( columnNames, columnValues, true );
        }

        #endregion

        #region Table Alter Helpers

        /// <summary>
        /// Counts the matching rows in information_schema.columns, with both names bound as
        /// parameters. Returns true only when the count is exactly 1.
        /// </summary>
        public bool IsColumnExists( string tableName, string columnName )
        {
            string cmdText = string.Format( @"select count(*) from information_schema.columns where table_name=@tableName and column_name=@columnName", tableName, columnName );

            using( DbExecuteCommand dExec = CreateDbExecute() )
            {
                object ret = dExec.ExecuteScalar( cmdText, CommandType.Text, new string[] { "@tableName", "@columnName" }, new object[] { tableName, columnName } );
                return ( ret != null && ret != DBNull.Value && Convert.ToInt32( ret ) == 1 );
            }
        }

        /// <summary>
        /// Adds a not-null column with a default, so existing rows receive the default value. All
        /// four values are placed into the statement text as given.
        /// </summary>
        public void AddColumn( string tableName, string columnName, string columnType, string defaultValue )
        {
            string s = string.Format( "alter table {0} add {1} {2} not null default {3}", tableName, columnName, columnType, defaultValue );

            using( DbExecuteCommand dExec = CreateDbExecute() )
            {
                dExec.ExecuteNonQuery( s, null, null );
            }
        }

        #endregion

        #region Retrive Data Helpers

        protected T[] ConsumeResult( DbReader r )
        {
            return ConsumeResult( r, null );
        }

        /// <summary>
        /// Reads the reader to its end. Every row becomes an object even when cb then drops it; a
        /// null cb keeps all rows.
        /// </summary>
        protected T[] ConsumeResult( DbReader r, ConsumeCallback cb )
        {
            List<T> objectList = new List<T>();
            while( r.Read() )
            {
                T obj = Create();
                obj.ReadFromDbReader( r );
                if( cb == null || cb( obj ) )
                    objectList.Add( obj );
            }

            return objectList.ToArray();
        }

        #endregion

        #region Generic Helpers

        /// <summary>
        /// Runs the stored procedure get_next_key and converts its scalar result to int. Only a
        /// SqlClient connection is accepted; any other connection type raises an exception, and the
        /// command object is still disposed.
        /// </summary>
        public virtual int GetNextKey()
        {
            using( DbExecuteCommand dExec = CreateDbExecute() )
            {
                DbConnection conn = ConnectionManager.GetConnection( false );
                if( conn is System.Data.SqlClient.SqlConnection )
                {
                    return Convert.ToInt32( dExec.ExecuteScalar( "get_next_key", CommandType.StoredProcedure ) );
                }
                throw new Exception( "The connection type is not supported" );
            }
        }

        /// <summary>
        /// Each call wraps the connection from GetConnection(true) in a new DbExecuteCommand, which
        /// the caller must dispose.
        /// </summary>
        protected DbExecuteCommand CreateDbExecute()
        {
            return new DbExecuteCommand( ConnectionManager.GetConnection( true ) );
        }

        /// <summary>
        /// The manager is kept for the lifetime of this object and used for every command.
        /// </summary>
        protected DataObjectManager( DbConnectionManager dbConnectionManager )
        {
            this.dbConnectionManager = dbConnectionManager;
        }

        #endregion

        #region Public Helper Callback Class

        /// <summary>
        /// Return true to keep the object in the result, or false to drop it.
        /// </summary>
        public delegate bool ConsumeCallback( T dataObject );

        #endregion
    }
}
