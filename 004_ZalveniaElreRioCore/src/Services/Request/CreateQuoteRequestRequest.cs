using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// create quote request
    /// </summary>
    public class CreateQuoteRequestRequest : BaseRequest
    {
        /// <summary>
        /// identifier of agent(s) where request is sent to
        /// </summary>
        [RequestParam(PropertyName = "AgentIds")]
        public List<string> AgentIds { get; set; }

        /// <summary>
        /// identifier of product
        /// </summary>
        [RequestParam(PropertyName = "ProductId")]
        public string ProductId { get; set; }

        /// <summary>
        /// Product name, sent in the body together with ProductId.
        /// </summary>
        [RequestParam(PropertyName = "ProductName")]
        public string ProductName { get; set; }

        /// <summary>
        /// Question and answer
        /// </summary>
        [RequestParam(PropertyName = "QuestionAndAnswers")]
        public List<QA> QuestionAndAnswers { get; set; }

        /// <summary>
        /// note to submit to agent
        /// </summary>
        [RequestParam(PropertyName = "Note")]
        public string Note { get; set; }

        /// <summary>
        /// Agent ids, product, answers and note all go in one JSON body.
        /// </summary>
        public override RequestBodyType BodyType => RequestBodyType.Raw;
    }
}
