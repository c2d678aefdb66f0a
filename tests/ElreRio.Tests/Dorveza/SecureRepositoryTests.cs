/*
 * Checks that SecureSQLiteRepository stores properties marked Secure in encrypted form and reads
 * them back decrypted. It does this through a first Save, a second Save of the same object, and an
 * Update.
 */
using System.Collections.Generic;
using System.IO;
using Dorveza.Core.Models;
using Dorveza.Core.Repository;
using Microsoft.Practices.ServiceLocation;
using SQLite;
using Xunit;

namespace ElreRio.Tests.Dorveza
{
    public class SecureRepositoryTests
    {
        public class Secret : SecureModel
        {
            [Secure]
            public string Value { get; set; }
        }

        class FileSQLite : ISQLite
        {
            /// <summary>
            /// Each call opens a new file in the temporary folder under a random name.
            /// </summary>
            public SQLiteConnection GetConnection(string dbName) => new SQLiteConnection(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + dbName));
        }

        class Repository : SecureSQLiteRepository
        {
            /// <summary>
            /// Exposes the raw connection, so the test can read stored values without the
            /// repository's decryption.
            /// </summary>
            public SQLiteConnection Db => _db;

            protected override void CreateSchema(SQLiteConnection conn) => conn.CreateTable<Secret>();
        }

        [Fact]
        public void ProtectedValuesAreStoredEncryptedAndReadBackPlain()
        {
            var sqlite = new FileSQLite();
            // Every type the repository asks the locator for is answered with the SQLite factory.
            ServiceLocator.SetLocatorProvider(() => new ServiceProviderLocator(type => sqlite));
            var repository = new Repository();

            var secret = new Secret { Value = "S1234567D" };
            repository.Save(secret);
            secret.Value = "T7654321A";
            repository.Save(secret);

            var stored = repository.Db.Table<Secret>().ToList();
            // The second Save of the same object left one row, not two.
            Assert.Single(stored);
            Assert.NotEqual("T7654321A", stored[0].Value);
            Assert.Equal("T7654321A", repository.Get<Secret>(secret.Id).Value);

            secret.Value = "U1111111B";
            repository.Update(new List<Secret> { secret }, s => true);
            Assert.NotEqual("U1111111B", repository.Db.Table<Secret>().ToList()[0].Value);
            Assert.Equal("U1111111B", repository.Get<Secret>(secret.Id).Value);
        }
    }
}
