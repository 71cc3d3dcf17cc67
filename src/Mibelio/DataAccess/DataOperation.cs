/*
 * Named kinds of data change: add, update, upsert and delete.
 */
namespace Mibelio.DataAccess
{
    public enum DataOperation
    {
        Add,
        Update,
        Upsert,
        Delete
    }
}
