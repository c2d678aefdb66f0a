/*
 * Describes a customer's property as a SQLite row and a JSON object. It marks the fields to show
 * in a details view with LocalizedDetailProperty. Each attribute gives a label key and a number,
 * and the numbers rise from 1 to 9 through the class. Some attributes also pass a number format or
 * a handler type with its arguments.
 */
using Dorveza.Core.Models;
using Zalvenia.ElreRio.Core.Definition.Attributes;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Implementations.DetailProperty;
using Zalvenia.ElreRio.Core.Resources;
using System;
using Newtonsoft.Json;
using SQLite;

namespace Zalvenia.ElreRio.Core.Models
{
    public class Property : BaseAutoIncrease, IAnswerDetailsObject
    {
        [JsonProperty("Id")]
        public string PropertyId { get; set; }
        public string CustomerId { get; set; }
        [LocalizedDetailProperty(nameof(Type), 1)]
        [JsonProperty("PropertyType")]
        public string Type { get; set; }
		[LocalizedDetailProperty(nameof(Size),2, null, "0.00")]
		public double? Size { get; set; }
		[LocalizedDetailProperty(nameof(NumberOfRooms), 3)]
		public string NumberOfRooms { get; set; }
		[JsonProperty("OwnerStatus")]
		public OwnerStatus Status { get; set; }
		/// <summary>
		/// The raw OwnerStatus enum is what goes to JSON and the table. This text form is left out
		/// of both and appears only through its LocalizedDetailProperty. Own, Rent and Tenant map
		/// to resource strings, and any other value yields null.
		/// </summary>
		[Ignore, JsonIgnore]
		[LocalizedDetailProperty("OwnerStatus", 4)]
		public string StatusText
		{
			get
			{
				switch (Status)
				{
					case OwnerStatus.Own:
						return AppResources.OwnerStatusOwn;
					case OwnerStatus.Rent:
						return AppResources.OwnerStatusRent;
					case OwnerStatus.Tenant:
						return AppResources.OwnerStatusTenant;
					default:
						return null;
				}
			}
		}
		/// <summary>
		/// BuildingName, Address2, Financing and ValueRange carry no LocalizedDetailProperty, so
		/// they are not among the labelled detail fields.
		/// </summary>
		public string BuildingName { get; set; }
		[JsonProperty("AddressLine1")]
		[LocalizedDetailProperty("Address", 6)]
		public string Address1 { get; set; }
		[JsonProperty("AddressLine2")]
		public string Address2 { get; set; }
		[LocalizedDetailProperty(nameof(PostCode), 7)]
		public string PostCode { get; set; }
        [LocalizedDetailProperty(nameof(Country), 8, typeof(KeyValueDetailPropertyHandler), new object[] { "Country{0}", "CountrySingapore" })]
		public string Country { get; set; }
		[JsonProperty("FinancingStatus")]
		public string Financing { get; set; }
		/// <summary>
		/// The JSON key "Value" fills this nullable decimal, which stays null when the key is
		/// missing.
		/// </summary>
		[JsonProperty("Value")]
		public decimal? ValueRange { get; set; }
        [LocalizedDetailProperty("CustomerLivingHere", 9, typeof(BooleanDetailPropertyHandler), new object[] { "Yes", "No" })]
        public bool MyCurrentAddress { get; set; }
    }
}
