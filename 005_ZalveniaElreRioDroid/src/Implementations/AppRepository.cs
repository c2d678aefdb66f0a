using System;
using System.Linq;
using Dorveza.Core.Models;
using Dorveza.Core.Repository;
using SQLite;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    /// <summary>
    /// The app's local store: a table for every entity of the core's models, with the [Secure]
    /// values of protected entities encrypted.
    /// </summary>
    public class AppRepository : SecureSQLiteRepository
    {
        protected override void CreateSchema(SQLiteConnection conn)
        {
            var entityTypes = typeof(User).Assembly.GetTypes()
                .Where(type => typeof(IEntity).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && type.GetConstructor(Type.EmptyTypes) != null);
            foreach (var type in entityTypes)
            {
                conn.CreateTable(type);
            }
        }
    }
}
