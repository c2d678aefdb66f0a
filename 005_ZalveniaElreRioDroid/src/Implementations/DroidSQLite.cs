using System.IO;
using Android.App;
using Dorveza.Core.Repository;
using SQLite;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    /// <summary>
    /// Opens a database by name in the app's files folder.
    /// </summary>
    public class DroidSQLite : ISQLite
    {
        public SQLiteConnection GetConnection(string dbName)
        {
            return new SQLiteConnection(Path.Combine(Application.Context.FilesDir.AbsolutePath, dbName));
        }
    }
}
