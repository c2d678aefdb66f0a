/*
 * Represents an issued insurance policy as a SQLite row and a JSON object that also satisfies
 * IInsuranceItem. Scalar fields go into the row. The linked lists, the vehicle and the full Agent
 * are marked Ignore, so they travel only in JSON and come back null from the table. The agent's
 * name, avatar and company are therefore also kept as flat fields, which do survive in the row.
 */
using Dorveza.Core.Models;
using SQLite;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Resources;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    public class Policy : BaseAutoIncrease, IInsuranceItem
    {
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        [JsonProperty("Id")]
        public string PolicyId { get; set; }
        public string AgentId { get; set; }
        public string InsurerId { get; set; }
        public string CompanyPolicyNumber { get; set; }
        [JsonProperty("Insurer")]
        public string InsurerName { get; set; }
        /// <summary>
        /// The nullable backing field lets Premium read as 0 before anything assigns it. Once set
        /// it keeps the given value, because the setter never stores null.
        /// </summary>
        private double? _premium = null;
        public double Premium
        {
            get
            {
                return _premium.GetValueOrDefault();
            }
            set
            {
                _premium = value;
            }
        }
        public string PremiumPaid { get; set; }
        public Definition.Enums.PremiumType PremiumType { get; set; }
        [Ignore]
        public List<Dependant> Beneficiaries { get; set; }
        [Ignore]
        public Vehicle Vehicle { get; set; }
        [Ignore]
        public List<Property> Properties { get; set; }
        public string TimeToRenew { get; set; }
        /// <summary>
        /// The JSON keys end in UTC while these C# names do not; EffectiveDateUTC keeps the same
        /// name on both sides.
        /// </summary>
        [JsonProperty("ExpiryDateUTC")]
        public DateTime ExpiryDate { get; set; }
        [JsonProperty("StartDateUTC")]
        public DateTime StartDate { get; set; }
        public DateTime EffectiveDateUTC { get; set; }
        [Ignore]
        public Agent Agent { get; set; }
        public string AgentFirstname { get; set; }
        public string AgentLastname { get; set; }
        public string AgentAvatarUrl { get; set; }
        public string AgentAvatarId { get; set; }
        public string AgentCompanyName { get; set; }
        public string ProductCategory { get; set; }
        public string ProductType { get; set; }
        public string Code { get; set; }
        public string ProductIconURL { get; set; }
        public string ProductIconId { get; set; }
        [Ignore]
        public List<Dependant> WhoisTravel { get; set; }
        [Ignore]
        public List<Dependant> WhoisNotTravel { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// Null when no Vehicle is attached.
        /// </summary>
        public string VehicleNumber => Vehicle?.PlateNumber;

        /// <summary>
        /// With no Vehicle both parts are null, so the result is a single space rather than null.
        /// With model "X" and make "Y" it is "X Y".
        /// </summary>
        public string VehicleInfo => Vehicle?.VehicleModel + " " + Vehicle?.VehicleMake;
        public string AdditionalDescription { get; set; }
        [Ignore]
        public List<InsuranceDocument> Documents { get; set; }
        [Ignore]
        public List<Benefit> Benefits { get; set; }
        [Ignore]
        public List<SumAssured> SumAssureds { get; set; }

        public int PaymentTerm { get; set; }
        public string Url { get; set; }
        public string UrlAgent { get; set; }
    }
}
