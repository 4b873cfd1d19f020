/*
 * Checks for and creates SQL Server tables and columns through a DbConnectionManager. Each call
 * gets a new command with a freshly opened connection from CreateDbExecuteCommand and disposes it
 * with using. The existence checks query INFORMATION_SCHEMA with parameters and report false on
 * any exception. The create methods build DDL text from their arguments and return without a
 * result whether or not the statement succeeds.
 */
using System;
using System.Data; 
using System.Data.SqlClient;
using System.Windows.Forms;

namespace NETCommon.DataAccessLayer {
    public class SQLServerSchemaHelper {
        private DbConnectionManager dbConnectionManager = null;

        public SQLServerSchemaHelper(DbConnectionManager dbConnectionManager) {
            this.dbConnectionManager = dbConnectionManager;
        }


        public bool IsColumnExists(string tableName, string columnName) {
            try {
                using (DbExecuteCommand cmd = dbConnectionManager.CreateDbExecuteCommand()) {
                    string sql = "select count(column_name) from information_schema.columns where table_name=@tblName and column_name=@colName";

                    object ret = cmd.ExecuteScalar(sql, CommandType.Text,
                                                    new string[]{"@tblName", "@colName"}, 
                                                    new object[]{tableName, columnName});

                    // COUNT yields a number, and any count above zero means found. A null or
                    // DBNull result counts as not found.
                    return (ret != null && ret != DBNull.Value && Convert.ToInt32(ret) > 0);
                }
            } catch {
                // Any exception, including a connection failure, also yields false.
                return false;
            }
        }

        public bool IsTableExists(string tableName) {
            try {
                using (DbExecuteCommand cmd = dbConnectionManager.CreateDbExecuteCommand()) {
                    // Matching is on table_name alone, so a table of that name in any schema
                    // counts as existing.
                    string sql = "select count(table_name) from information_schema.tables where table_name=@tblName";

                    object ret = cmd.ExecuteScalar(sql, CommandType.Text,
                                                    new string[] { "@tblName" },
                                                    new object[] { tableName });

                    return (ret != null && ret != DBNull.Value && Convert.ToInt32(ret) > 0);
                }
            } catch {
                return false;
            }
        }

        public void CreateTable(string tableName, string[] columnSpecs) {
            try {
               
                // Example: table T with specs {"Id int", "Name nvarchar(50)"} builds create table
                // T(Id int,Name nvarchar(50), after the loop. The trailing comma is then trimmed
                // before the closing parenthesis.
                string sql = "create table " + tableName + "(";
                foreach (string spec in columnSpecs) {
                    sql += spec + ",";
                }
                sql = sql.TrimEnd(new char[] { ',' }) + ")";
                using (DbExecuteCommand cmd = dbConnectionManager.CreateDbExecuteCommand()) {                    
                    // The two nulls supply no command parameters.
                    cmd.ExecuteNonQuery(sql, null, null);
                }
                

            } catch { }
        }

        public void AddColumn(string tableName, string columnSpec) {
            try {
                // Example: AddColumn("T", "Age int null") runs alter table T add Age int null.
                string sql = "alter table " + tableName + " add " + columnSpec;
                using (DbExecuteCommand cmd = dbConnectionManager.CreateDbExecuteCommand()) {                    
                    cmd.ExecuteNonQuery(sql, null, null);
                }                

            } catch { }
        }
    }
}
