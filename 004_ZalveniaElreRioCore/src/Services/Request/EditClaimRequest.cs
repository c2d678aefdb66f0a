using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// The fields of AddClaimRequest for an existing claim, named by ClaimId.
    /// </summary>
    public class EditClaimRequest : AddClaimRequest
    {
        [RequestParam(PropertyName = "ClaimId")]
        public string ClaimId { get; set; }
    }
}
