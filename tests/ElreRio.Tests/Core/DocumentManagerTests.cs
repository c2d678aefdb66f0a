/*
 * Checks that fetching documents from the server makes the local store match the server's list. A
 * stored document the server still has takes the server's title, one the server lacks is dropped,
 * and one only the server has is added.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace ElreRio.Tests.Core
{
    public class DocumentManagerTests
    {
        [Fact]
        public void TheStoreFollowsTheServerList()
        {
            var host = new CoreHost((method, args) => method == "GetDocuments"
                ? new List<Document>
                {
                    new Document { DocumentId = "a", Title = "Passport (renewed)" },
                    new Document { DocumentId = "c", Title = "Tenancy" }
                }
                : null);
            host.Repository.Save(new List<Document>
            {
                new Document { DocumentId = "a", Title = "Passport" },
                new Document { DocumentId = "b", Title = "Old licence" }
            });

            new DocumentManager().GetDocumentsFromServer();

            var stored = host.Repository.GetAll<Document>().OrderBy(d => d.DocumentId).ToList();
            // The list is ordered by id because the store's own order is not asserted. "b" being
            // gone and "c" being present show both the removal and the insertion.
            Assert.Equal(new[] { "a", "c" }, stored.Select(d => d.DocumentId));
            Assert.Equal("Passport (renewed)", stored[0].Title);
        }
    }
}
