/*
 * Opens an SQLite connection for a given database name.
 */
using SQLite;

namespace Dorveza.Core.Repository
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection(string dbName);
    }
}
