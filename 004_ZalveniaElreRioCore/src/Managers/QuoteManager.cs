/*
 * Keeps quotes and quote requests in one local Quote table and uses the IsQuoteRequest flag (and
 * AgentId for agent lists) to split it. Each server read tags its rows, then replaces only the
 * stored rows matching the same filter, so the other lists stay as they were. Details, accept,
 * decline and request changes go straight to the server.
 */
using System.Collections.Generic;
using System.Linq;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// Quotes and quote requests. Both are stored as Quote rows; IsQuoteRequest tells them apart,
    /// and AgentId ties a quote to the agent who gave it.
    /// </summary>
    public class QuoteManager : BaseManager
    {
        #region My quotes

        public List<Quote> GetMyQuotesFromServer()
        {
            var quotes = ServiceManager.GetMyQuotes() ?? new List<Quote>();
            // The flag is set before storing so these rows match the filter given to ReplaceLocal;
            // the stored requests fall outside it and are kept.
            quotes.ForEach(q => q.IsQuoteRequest = false);
            return ReplaceLocal(quotes, q => !q.IsQuoteRequest);
        }

        public List<Quote> GetMyQuotesFromLocal()
        {
            return GetLocal<Quote>(q => !q.IsQuoteRequest);
        }

        public List<Quote> GetMyQuotesRequestFromServer()
        {
            var requests = ServiceManager.GetQuoteRequestList() ?? new List<Quote>();
            // Marking each row as a request keeps this refresh from touching stored quotes, and
            // lets GetMyQuotesRequestFromLocal find these rows again.
            requests.ForEach(q => q.IsQuoteRequest = true);
            return ReplaceLocal(requests, q => q.IsQuoteRequest);
        }

        public List<Quote> GetMyQuotesRequestFromLocal()
        {
            return GetLocal<Quote>(q => q.IsQuoteRequest);
        }

        public Quote GetQuoteDetail(string quoteId)
        {
            return ServiceManager.GetQuote(quoteId);
        }

        public bool AcceptQuote(string quoteId)
        {
            return ServiceManager.AcceptQuote(quoteId);
        }

        public bool DeclineQuote(string quoteId)
        {
            return ServiceManager.DeclineQuote(quoteId);
        }

        /// <summary>
        /// The stored copy goes only after the server confirms; a failure throws and keeps it.
        /// </summary>
        public void DeleteRemoteQuote(Quote quote)
        {
            ServiceManager.DeleteQuote(quote.QuoteId);
            // Only quote rows match here, so a stored request that happens to share this id is
            // left alone.
            Repository.DeleteList(GetLocal<Quote>(q => !q.IsQuoteRequest && q.QuoteId == quote.QuoteId));
        }

        #endregion

        #region Agent quotes

        public List<Quote> GetAgentQuotesFromServer(string agentId)
        {
            var quotes = ServiceManager.GetAgentQuotes(agentId) ?? new List<Quote>();
            quotes.ForEach(q => q.AgentId = agentId);
            // Rows are tagged with the agent asked for, so the filter replaces only that agent's
            // stored quotes; other agents' quotes and all requests stay.
            return ReplaceLocal(quotes, q => !q.IsQuoteRequest && q.AgentId == agentId);
        }

        public List<Quote> GetLocalAgentQuotes(string agentId)
        {
            return GetLocal<Quote>(q => !q.IsQuoteRequest && q.AgentId == agentId);
        }

        #endregion

        #region Quote requests

        public bool CreateQuoteRequest(IEnumerable<QA> questions, IEnumerable<string> agentIds, string note, string productId, string productName)
        {
            // A null agent or question list is passed on as null, since ?.ToList() gives null. The
            // arguments are reordered to match the service call.
            return ServiceManager.CreateQuoteRequest(agentIds?.ToList(), productId, productName, questions?.ToList(), note);
        }

        public bool EditQuoteRequest(IEnumerable<QA> questions, IEnumerable<string> agentIds, string note, string quoteRequestId)
        {
            return ServiceManager.EditQuoteRequest(questions, agentIds, note, quoteRequestId);
        }

        public QuoteRequest GetQuoteRequestDetail(string quoteRequestId)
        {
            return ServiceManager.GetQuoteRequestDetail(quoteRequestId);
        }

        /// <summary>
        /// The stored request goes only when the server reports it deleted.
        /// </summary>
        public bool DeleteQuoteRequest(string quoteRequestId)
        {
            var deleted = ServiceManager.DeleteQuoteRequest(quoteRequestId);
            if (deleted)
            {
                // A stored request is removed whether the id is in its QuoteRequestId or its
                // QuoteId; quote rows never match.
                Repository.DeleteList(GetLocal<Quote>(q => q.IsQuoteRequest && (q.QuoteRequestId == quoteRequestId || q.QuoteId == quoteRequestId)));
            }
            return deleted;
        }

        #endregion
    }
}
