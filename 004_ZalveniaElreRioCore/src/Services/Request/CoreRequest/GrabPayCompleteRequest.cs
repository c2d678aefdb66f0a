/*
 * Holds the four query values that ServiceManager.GrabPayComplete copies one-to-one from its
 * arguments. The reply's Content is read back as a GrabPayComplete model.
 */
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// Finishes a GrabPay charge with the code GrabPay handed back; query string.
    /// </summary>
    public class GrabPayCompleteRequest : BaseRequest
    {
        /// <summary>
        /// Each PropertyName is the exact query key. Renaming a C# property is harmless, but
        /// changing a PropertyName changes what goes over the wire.
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "agentId")]
        public string AgentId { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "sessionId")]
        public string SessionId { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "transactionId")]
        public string TransactionId { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "code")]
        public string Code { get; set; }
    }
}
