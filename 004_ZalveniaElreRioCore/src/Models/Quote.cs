/*
 * Represents an insurance quote as a SQLite row and a JSON object that satisfies IInsuranceItem,
 * as Policy does. It follows Policy's layout: scalar fields and flattened agent fields are stored,
 * while the Agent, Vehicle and all lists are marked Ignore and move only through JSON.
 * QuoteRequestId, QuoteRequestCode and IsQuoteRequest tie the record to a quote request.
 */
using Dorveza.Core.Models;
using SQLite;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Helpers;
using System;
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Definition;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    public class Quote : BaseAutoIncrease, IInsuranceItem
    {
        [JsonProperty("Id")]
        public string QuoteId { get; set; }
        public string CustomerId { get; set; }
        public string Comment { get; set; }
        public string ProductName { get; set; }
        public string AgentId { get; set; }
        public string QuoteRequestId { get; set; }
        [Ignore]
        public Agent Agent { get; set; }

        [JsonProperty("Insurer")]
        public string InsurerName { get; set; }
        /// <summary>
        /// Premium here is a plain double, so it reads 0 when unset, the same result that Policy's
        /// nullable-backed Premium gives.
        /// </summary>
        public double Premium { get; set; }

        public Definition.Enums.PremiumType PremiumType { get; set; }

        public string ProductType { get; set; }

        public int PolicyTerm { get; set; }

        /// <summary>
        /// Uses the same renaming as Policy: the JSON keys carry the UTC suffix and the C# names do
        /// not.
        /// </summary>
        [JsonProperty("StartDateUTC")]
        public DateTime StartDate { get; set; }

        [JsonProperty("ExpiryDateUTC")]
        public DateTime ExpiryDate { get; set; }

        public DateTime EffectiveDateUTC { get; set; }

        public DateTime CreatedAtUTC { get; set; }

        public string PremiumToPay { get; set; }

        public string ProductId { get; set; }

        public string AgentFirstname { get; set; }

        public string AgentLastname { get; set; }

        public string AgentAvatarUrl { get; set; }

        public string AgentAvatarId { get; set; }

        public string AgentCompanyName { get; set; }
        public string Code { get; set; }

        /// <summary>
        /// Status is a raw int rather than an enum, so nothing here limits its values.
        /// </summary>
        public int Status { get; set; }
        public string ProductCategory { get; set; }

        public string ProductIconURL { get; set; }

        public string ProductIconId { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Not stored in the SQLite row, so after a load from the table this and the other Ignore
        /// members are null until set again.
        /// </summary>
        [Ignore]
        public List<Dependant> Beneficiaries { get; set; }

		[Ignore]
		public Vehicle Vehicle { get; set; }

		/// <summary>
		/// VehicleNumber is null without a Vehicle, while VehicleInfo then returns a single space.
		/// </summary>
		public string VehicleNumber => Vehicle?.PlateNumber;

		public string VehicleInfo => Vehicle?.VehicleModel + " " + Vehicle?.VehicleMake;

        [Ignore]
        public List<Property> Properties { get; set; }

        [Ignore]
        public List<Dependant> WhoisTravel { get; set; }

        [Ignore]
        public List<Dependant> WhoisNotTravel { get; set; }

        public bool IsQuoteRequest { get; set; }

        public string Content { get; set; }

        public string QuoteRequestCode { get; set; }

        [Ignore]
        public List<InsuranceDocument> Documents { get; set; }

        public int PaymentTerm { get; set; }
        public string UrlAgent { get; set; }
        public string UrlProduct { get; set; }
        public string Url { get; set; }
    }
}
