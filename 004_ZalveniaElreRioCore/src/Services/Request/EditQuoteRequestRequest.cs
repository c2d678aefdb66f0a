using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// The body of CreateQuoteRequestRequest for an existing quote request.
    /// </summary>
    public class EditQuoteRequestRequest : CreateQuoteRequestRequest
    {
        [RequestParam(PropertyName = "QuoteRequestId")]
        public string QuoteRequestId { get; set; }
    }
}
