using System;
using System.Collections.Generic;
using Dorveza.Core.Models;
using Newtonsoft.Json;
using SQLite;
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A policy coming up for renewal; the server "Id" binds to RenewalId, as in Policy.
    /// </summary>
    public class Renewal : BaseAutoIncrease
    {
        [JsonProperty("Id")]
        public string RenewalId { get; set; }

        public string PolicyCode { get; set; }

        public string CompanyPolicyNumber { get; set; }

        public string CompanyName { get; set; }

        public string ProductCategory { get; set; }

        public string ProductName { get; set; }

        public string ProductType { get; set; }

        public double Premium { get; set; }

        public Definition.Enums.PremiumType PremiumType { get; set; }

        public int PaymentTerm { get; set; }

        [JsonProperty("StartDateUTC")]
        public DateTime StartDate { get; set; }

        [JsonProperty("ExpiryDateUTC")]
        public DateTime ExpiryDate { get; set; }

        public RenewalStatus Status { get; set; }

        public string AgentId { get; set; }

        public string AgentFirstname { get; set; }

        public string AgentLastname { get; set; }

        public string AgentCompanyName { get; set; }

        public string AgentAvatarId { get; set; }

        public string AgentAvatarUrl { get; set; }

        [Ignore]
        public List<InsuranceDocument> Documents { get; set; }

        [Ignore]
        public List<Benefit> Benefits { get; set; }

        [Ignore]
        public List<SumAssured> SumAssureds { get; set; }
    }
}
