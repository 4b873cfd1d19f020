/*
 * Base for XML-serializable objects that can also fill themselves from a DbReader row.
 */
using System.Data.SqlClient;

namespace NETCommon.DataAccessLayer
{
    public abstract class DbDataObject : XmlDataObject
    {
        public abstract void ReadFromDbReader(DbReader r);
    }
}
