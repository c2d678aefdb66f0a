using Dorveza.Core.Repository;
using SQLite;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core
{
    /// <summary>
    /// The app's local store: one table for each kind of record the managers keep offline. The
    /// signed-in user's [Secure] fields are stored encrypted.
    /// </summary>
    public class ElreRioRepository : SecureSQLiteRepository
    {
        protected override void CreateSchema(SQLiteConnection conn)
        {
            conn.CreateTable<User>();
            conn.CreateTable<Agent>();
            conn.CreateTable<Policy>();
            conn.CreateTable<Quote>();
            conn.CreateTable<Claim>();
            conn.CreateTable<Renewal>();
            conn.CreateTable<Vehicle>();
            conn.CreateTable<Property>();
            conn.CreateTable<Dependant>();
            conn.CreateTable<Document>();
            conn.CreateTable<ChatMessage>();
            conn.CreateTable<ConciergeAndAssistance>();
            conn.CreateTable<NewPromotion>();
            conn.CreateTable<ProductCategory>();
            conn.CreateTable<NationalityData>();
            conn.CreateTable<Accompaniment>();
            conn.CreateTable<Notification>();
        }
    }
}
