/*
 * Wraps a data reader with getters by column name. Each getter returns a supplied default when the
 * column is SQL NULL and otherwise reads the value typed. Every getter resolves the name with
 * GetOrdinal, so an unknown column name throws instead of returning the default. Dispose closes
 * and releases the wrapped reader while ignoring errors, and it can be called more than once.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;

namespace NETCommon.DataAccessLayer
{
    public class DbReader : IDisposable
    {
        public DbReader(DbDataReader dbr)
        {
            this.dbr = dbr;
        }

        public string GetString(string columnName, string defaultValue)
        {
            if (this.dbr.IsDBNull(this.dbr.GetOrdinal(columnName)))
                return defaultValue;
            return this.dbr.GetString(this.dbr.GetOrdinal(columnName));
        }

        /// <summary>
        /// Unlike the other getters, this one converts rather than casting, so a bigint, decimal or
        /// bit column also works. For example, a decimal 5.0 gives 5 and a bit value of true gives
        /// 1.
        /// </summary>
        public int GetInt32(string columnName, int defaultValue)
        {
            if (this.dbr.IsDBNull(this.dbr.GetOrdinal(columnName)))
                return defaultValue;
            return Convert.ToInt32(this.dbr.GetValue(this.dbr.GetOrdinal(columnName)));
        }

        public decimal GetDecimal(string columnName, decimal defaultValue)
        {
            if (this.dbr.IsDBNull(this.dbr.GetOrdinal(columnName)))
                return defaultValue;
            return this.dbr.GetDecimal(this.dbr.GetOrdinal(columnName));
        }

        public DateTime GetDateTime(string columnName, DateTime defaultValue)
        {
            if (this.dbr.IsDBNull(this.dbr.GetOrdinal(columnName)))
                return defaultValue;
            return this.dbr.GetDateTime(this.dbr.GetOrdinal(columnName));
        }

        public bool GetBool(string columnName, bool defaultValue)
        {
            if (this.dbr.IsDBNull(this.dbr.GetOrdinal(columnName)))
                return defaultValue;
            return this.dbr.GetBoolean(this.dbr.GetOrdinal(columnName));
        }

        /// <summary>
        /// Read must return true before any getter is called, just as with the wrapped reader.
        /// </summary>
        public bool Read()
        {
            return this.dbr.Read();
        }

        public bool NextResult()
        {
            return this.dbr.NextResult();
        }

        public void Close()
        {
            this.dbr.Close();
        }

        public DbDataReader Reader
        {
            get
            {
                return this.dbr;
            }
        }

        public bool IsDBNull(string columnName)
        {
            return this.dbr.IsDBNull(this.dbr.GetOrdinal(columnName));
        }

        public void Dispose()
        {
            if (dbr != null)
            {
                try
                {
                    this.dbr.Close();
                }
                catch { }
                try { this.dbr.Dispose(); }
                catch { }
                this.dbr = null;
            }
        }

        /// <summary>
        /// The value is read in 1024-byte pieces until a short read. For a 2500-byte value the
        /// reads return 1024, 1024 and 452, and the loop stops. For a 2048-byte value a third read
        /// returns 0 and ends the loop. A NULL value gives null, and an empty value gives an empty
        /// array.
        /// </summary>
        public byte[] GetBytes(string column)
        {
            int ordinal = this.dbr.GetOrdinal(column);
            if (this.dbr.IsDBNull(ordinal)) return null;
            int chunk = 1024;
            using (MemoryStream memstr = new MemoryStream())
            {
                int offset = 0;
                int read = 0;
                do
                {
                    byte[] temp = new byte[chunk];
                    read = (int)this.dbr.GetBytes(ordinal, offset, temp, 0, chunk);
                    if (read > 0)
                    {
                        memstr.Write(temp, 0, read);
                        offset += read;
                    }
                }
                while (read == chunk);
                return memstr.ToArray();
            }
        }

        private DbDataReader dbr;
    }
}
