/*
 * Describes an insurance claim as both a SQLite row and a JSON object. Agent and product details
 * are flattened into plain fields, and two read-only text properties are built from them for
 * display.
 */
using Dorveza.Core.Models;
using SQLite;
using Zalvenia.ElreRio.Core.Implementations.DetailProperty;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
	public class Claim : BaseAutoIncrease
	{
		[JsonProperty("Id")]
		public string ClaimId { get; set; }
		[JsonProperty("SubmitedDateUTC")]
		public DateTime SubmittedDate { get; set; }
		[JsonProperty("CompletedDateUTC")]
		public DateTime CompletedDate { get; set; }
		public DateTime ModifiedDateUTC { get; set; }
		public string AgentAvatarId { get; set; }
		public string AgentAvatarUrl { get; set; }
		public string ProductCategory { get; set; }
		public string ProductName { get; set; }
		public string AgentId { get; set; }
		public string AgentFirstname { get; set; }
		public string AgentLastname { get; set; }
		public string AgentName { get; set; }
		public string AgentCompanyName { get; set; }
		public ClaimStatus Status { get; set; }
		public string Code { get; set; }
		public string PolicyCode { get; set; }
		public string CompanyPolicyNumber { get; set; }
		/// <summary>
		/// For example, ProductCategory "Motor" with CompanyPolicyNumber "P-1" gives "Motor - P-1".
		/// With an empty or null number it gives "Motor", and with both null it gives an empty
		/// string.
		/// </summary>
		public string PolicyText => !string.IsNullOrEmpty(CompanyPolicyNumber) ? $"{ProductCategory} - {CompanyPolicyNumber}" : ProductCategory ?? "";
		/// <summary>
		/// The date is formatted with the current culture's month names. An unset SubmittedDate
		/// prints DateTime.MinValue's date instead of failing.
		/// </summary>
		public string SubmittedDateText => "Submitted on " + SubmittedDate.ToString("dd MMM yyyy");
		public string AgentRemark { get; set; }
		public double Amount { get; set; }
		public string ClientNote { get; set; }
		public DateTime DateOfAccident { get; set; }
		/// <summary>
		/// These three Ignore lists are left out of the SQLite row but still travel in JSON.
		/// </summary>
		[Ignore]
		public List<string> ImageIds { get; set; }
		[Ignore]
		public List<string> ImageUrls { get; set; }
		[Ignore]
		public List<byte[]> Attachment { get; set; }
		public string UrlAgent { get; set; }
		public string UrlProduct { get; set; }
	}
}
