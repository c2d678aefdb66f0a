/*
 * Declares the settable members an insurance item exposes: product, insurer and agent details as
 * strings, plus three DateTime values for start, expiry and effective dates.
 */
using System;

namespace Zalvenia.ElreRio.Core.Definition
{
	public interface IInsuranceItem
	{
        string ProductName { get; set; }
        string InsurerName { get; set; }
        string AgentId { get; set; }
        string AgentFirstname { get; set; }
        string AgentLastname { get; set; }
        string AgentAvatarUrl { get; set; }
        string AgentCompanyName { get; set; }
        string ProductCategory { get; set; }
        string ProductIconURL { get; set; }
        string Code { get; set; }
		DateTime ExpiryDate { get; set; }
        DateTime StartDate { get; set; }
        DateTime EffectiveDateUTC { get; set; }
    }
}
