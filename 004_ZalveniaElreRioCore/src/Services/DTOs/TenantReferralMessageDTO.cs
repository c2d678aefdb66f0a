/*
 * Reads a response whose Data holds a referral message, which stays an empty string when that key
 * is absent.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
	public class TenantReferralMessageDTO
	{
		public TenantReferralMessageData Data { get; set; }
	}

	public class TenantReferralMessageData
	{
		[JsonProperty("ReferralMessage")]
		public string ReferralMessage { get; set; } = string.Empty;
	}
}
