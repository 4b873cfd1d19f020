/*
 * Defines the database kinds a connection can target and the kinds of data properties.
 */
namespace NETCommon.DataAccessLayer
{
    public enum ConnectionType
    {
        SQLServer = 1,
        Oracle = 2,
        SQLServerCompact = 3
    }

    public enum DataPropertyType
    {
        Text,
        Numeric,
        DateTime,
        YesNo,
        Image,
        Hidden
    };
}
