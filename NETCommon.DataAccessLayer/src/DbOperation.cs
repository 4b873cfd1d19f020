/*
 * Lists the four row operations a data manager can build commands for.
 */
namespace NETCommon.DataAccessLayer
{
    public enum DbOperation
    {
        Select,
        Insert,
        Update,
        Delete
    }
}
