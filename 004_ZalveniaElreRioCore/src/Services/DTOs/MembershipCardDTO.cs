/*
 * Describes the membership card payload: MembershipCardDTO wraps MembershipCardData, which nests
 * the customer's details with dependants, dependant cards, per-module completion flags in
 * RequiredData, and benefit information with its joint communities. All types are plain
 * deserialization targets except JointCommunity, whose Avatar property resolves an image URL
 * lazily through ServiceManager. Properties without a JsonProperty attribute rely on
 * Newtonsoft.Json matching JSON keys to property names, which it does case-insensitively when
 * reading.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    #region Version 9.11

    public class DependantInfo
    {
        [JsonProperty("FirstName")]
        public string FirstName { get; set; }

        [JsonProperty("LastName")]
        public string LastName { get; set; }

        [JsonProperty("Gender")]
        public bool Gender { get; set; }

        [JsonProperty("RelationshipRole")]
        public string RelationshipRole { get; set; }

        [JsonProperty("OtherRelationshipRole")]
        public string OtherRelationshipRole { get; set; }

        [JsonProperty("Nric")]
        public string NRIC { get; set; }
    }

    public class CustomerInfor
    {
        [JsonProperty("FirstName")]
        public string FirstName { get; set; }

        [JsonProperty("LastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Non-nullable, so a missing DOB key leaves DateTime.MinValue rather than null.
        /// </summary>
        [JsonProperty("DOB")]
        public DateTime DOB { get; set; }

        [JsonProperty("AvatarId")]
        public string AvatarId { get; set; }

        [JsonProperty("Url")]
        public string Url { get; set; }

        [JsonProperty("Gender")]
        public bool Gender { get; set; }

        [JsonProperty("DependantInfos")]
        public IList<DependantInfo> DependantInfos { get; set; }
    }

    public class JointCommunity
    {
        public string BenefitText { get; set; }

        public string Name { get; set; }

        public string Website { get; set; }

        /// <summary>
        /// Resolved on first read rather than during deserialization; JsonIgnore keeps
        /// serialization from triggering the lookup.
        /// </summary>
        [JsonIgnore]
        public string Avatar
        {
            get
            {
                // A non-empty result is cached in avatar and reused, so later changes to PictureId
                // do not refresh it; an empty result is retried on the next read.
                if (string.IsNullOrEmpty(avatar) && !string.IsNullOrEmpty(PictureId))
                    avatar = ServiceManager.GetImageUrl(PictureId, true);

                return avatar;
            }
        }
        /// <summary>
        /// Starts empty so the getter's IsNullOrEmpty check triggers the first lookup.
        /// </summary>
        private string avatar = "";

        public string PictureId { get; set; }

        public string AgentRefNumber { get; set; }

        public bool IsPartnerWellnex { get; set; }
    }

    public class BenefitInfo
    {
        public string Code { get; set; }

        /// <summary>
        /// Nullable, so an absent or null activation date stays null and callers must check
        /// HasValue.
        /// </summary>
        public DateTime? ActivatedOn { get; set; }

        public string TC { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }

        public List<JointCommunity> JointCommunities { get; set; }
    }

    public class DependentCardDTO
    {
        public int Total { get; set; }

        public List<DependentCard> Cards { get; set; }
    }

    public class RequiredDataStatus
    {
        [JsonProperty("Module")]
        public string Module { get; set; }

        [JsonProperty("Status")]
        public bool Status { get; set; }
    }

    public class RequiredData
    {
        [JsonProperty("PersonalDetail")]
        public RequiredDataStatus PersonalDetail { get; set; }

        [JsonProperty("Need")]
        public RequiredDataStatus Need { get; set; }

        [JsonProperty("Lifestyle")]
        public RequiredDataStatus Lifestyle { get; set; }

        [JsonProperty("Property")]
        public RequiredDataStatus Property { get; set; }

        [JsonProperty("RiskProfile")]
        public RequiredDataStatus RiskProfile { get; set; }

        [JsonProperty("Saving")]
        public RequiredDataStatus Saving { get; set; }

        /// <summary>
        /// The key is bound with the spelling "RetirementPlaning" exactly as written in the
        /// attribute.
        /// </summary>
        [JsonProperty("RetirementPlaning")]
        public RequiredDataStatus RetirementPlaning { get; set; }

        /// <summary>
        /// Bound from the key "MyProject", not from a key named after the property.
        /// </summary>
        [JsonProperty("MyProject")]
        public RequiredDataStatus BigInvestment { get; set; }

        [JsonProperty("IncomeProtection")]
        public RequiredDataStatus IncomeProtection { get; set; }
    }

    public class MembershipCardData
    {
        [JsonProperty("CustomerId")]
        public string CustomerId { get; set; }

        [JsonProperty("QRCode")]
        public string QRCode { get; set; }

        [JsonProperty("MemberSince")]
        public DateTime MemberSince { get; set; }

        [JsonProperty("MemberNumber")]
        public string MemberNumber { get; set; }

        [JsonProperty("Redeem")]
        public string Redeem { get; set; }

        [JsonProperty("CustomerInfor")]
        public CustomerInfor CustomerInfor { get; set; }

        [JsonProperty("DependentCard")]
        public DependentCardDTO DependentCard { get; set; }

        [JsonProperty("RequiredData")]
        public RequiredData RequiredData { get; set; }

        [JsonProperty("BenefitInfo")]
        public BenefitInfo BenefitInfo { get; set; }
    }

    /// <summary>
    /// Data has no attribute and is found by name; the class is internal, so only this assembly can
    /// deserialize into it.
    /// </summary>
    internal class MembershipCardDTO
    {
        public MembershipCardData Data { get; set; }
    }

    #endregion Version 9.11
}
