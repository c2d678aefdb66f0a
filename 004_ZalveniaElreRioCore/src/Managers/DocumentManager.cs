/*
 * Keeps a local repository of documents in step with the server and forwards add, edit and delete
 * calls to the service layer. GetDocumentsFromServer fetches the server list and hands it to
 * SaveDocumentsToLocal. That method uses this class itself as the equality comparer to split the
 * lists into new, deleted and updated documents, matched on DocumentId. The local methods read,
 * save or delete repository rows directly, while AddDocument, DeleteDocument and EditDocument only
 * call the service and leave the repository alone.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services.Request;

namespace Zalvenia.ElreRio.Core.Managers
{
    public class DocumentManager : BaseManager, IEqualityComparer<Document>
    {
        #region Local

        public List<Document> GetDocumentsFromLocal()
        {
            return Repository.GetAll<Document>();
        }

        public Document GetDocumentDetailsFromLocal(string documentID)
        {
            return Repository.Get<Document>(d => (d.DocumentId == documentID));
        }

        public string AddDocument(Document document, DocumentAttachment attachments)
        {
            string result = ServiceManager.AddDocument(document, attachments);
            return result;
        }

        public void DeleteLocalDocument(string documentId)
        {
            // SingleOrDefault throws if more than one stored document shares the id. If none
            // matches, nothing is deleted.
            var doc = Repository.GetAll<Document>().SingleOrDefault(d=>d.DocumentId==documentId);

            if (doc != null)
            {
                Repository.Delete(doc);
            }
        }

        public bool DeleteDocument(string documentId)
        {
            bool result = ServiceManager.DeleteDocument(documentId);
            return result;
        }

        public void SaveDocumentToLocal(Document document)
        {
            Repository.Save(document);
        }
        #endregion

        #region Server

        /// <summary>
        /// Every fetch also syncs the local store, so the repository mirrors the last list the
        /// server returned.
        /// </summary>
        public List<Document> GetDocumentsFromServer()
        {
            var documents = ServiceManager.GetDocuments();
            SaveDocumentsToLocal(documents);
            return documents;
        }

        public Document GetDocumentDetailsFromServer(string documentID)
        {
            return (ServiceManager.GetDocument(documentID));
        }

        public void SaveDocumentsToLocal(List<Document> documents)
        {
            var localDocuments = Repository.GetAll<Document>();

            // These are server documents whose DocumentId is not stored locally. Except also drops
            // repeated ids within the server list.
            var newDocuments = documents.Except(localDocuments, this).ToList();

            HandleNewDocuments(newDocuments);

            // Local documents whose id is absent from the server list are removed from the
            // repository.
            var deletedDocuments = localDocuments.Except(documents, this).ToList();

            HandleDeletedDocuments(deletedDocuments);

            // The remaining server documents are those already stored, and only their Title and
            // Subtitle are copied below.
            var updatedDocuments = documents.Except(newDocuments, this).ToList();

            HandleUpdatedDocuments(localDocuments, updatedDocuments);
        }

        private void HandleNewDocuments(IEnumerable<Document> newDocuments)
        {
            Repository.Save(newDocuments.ToList());
        }

        private void HandleDeletedDocuments(IEnumerable<Document> deletedDocuments)
        {
            Repository.DeleteList(deletedDocuments.ToList());
        }

        /// <summary>
        /// Only Title and Subtitle are copied onto the stored row before saving it, so the
        /// repository Id and every other local field keep their stored values.
        /// </summary>
        private void HandleUpdatedDocuments(IEnumerable<Document> localDocuments, IEnumerable<Document> updatedDocuments)
        {
            foreach (var document in updatedDocuments)
            {
                var localDocument = localDocuments.SingleOrDefault(arg => arg.DocumentId == document.DocumentId);

                if (localDocument != null)
                {
                    localDocument.Title = document.Title;
                    localDocument.Subtitle = document.Subtitle;
                    Repository.Save(localDocument);
                }
            }
        }

        #endregion

        internal void EditDocument(Document document, DocumentAttachment attachments)
        {
            ServiceManager.EditDocument(document, attachments);
        }

        internal void UpdateLocalDocument(Document document)
        {
            var storedDocument = Repository.Get<Document>(arg => arg.DocumentId == document.DocumentId);
            if(storedDocument != null)
            {
                // The stored row's Id is copied onto the incoming document so that Save is given
                // that row's Id. With no match, the document is saved with whatever Id it already
                // carries.
                document.Id = storedDocument.Id;
            }
            Repository.Save(document);
        }

        #region IEqualityComparer<Document>

        /// <summary>
        /// Two documents count as equal when their DocumentId strings match.
        /// </summary>
        public bool Equals(Document x, Document y)
        {
            return x.DocumentId == y.DocumentId;
        }

        /// <summary>
        /// Every document gets the same hash for the life of this instance: a random value drawn
        /// once on first use. Except therefore puts all documents in one bucket, and the match
        /// rests entirely on Equals.
        /// </summary>
        public int GetHashCode(Document obj)
        {
            if (_hashCode == null)
            {
                _hashCode = new Random(DateTime.Now.Millisecond).Next(int.MinValue, int.MaxValue);
            }

            return (int)_hashCode;
        }

        #endregion

        private int? _hashCode;
    }

}
