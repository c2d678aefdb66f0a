/*
 * Builds a claim submission sent as form data. SetClaim copies a Claim model's amount, policy
 * codes, accident date, note and attachments into the request, and the attributes name each form
 * field and mark the attachments as PNG file content.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class AddClaimRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.File, PropertyName = "file", ContentType = "image/png")]
        public List<byte[]> DataFiles { get; set; }

        [RequestParam(PropertyName = "Amount")]
        public double Amount { get; set; }

        [RequestParam(PropertyName = "PolicyCode")]
        public string PolicyCode { get; set; }

        [RequestParam(PropertyName = "CompanyPolicyNumber")]
        public string CompanyPolicyNumber { get; set; }

        [RequestParam(PropertyName = "DateOfAccident")]
        public DateTime DateOfAccident { get; set; }

        [RequestParam(PropertyName = "ClientNote")]
        public string ClientNote { get; set; }


        public override RequestBodyType BodyType => RequestBodyType.FormData;

        /// <summary>
        /// A null Attachment becomes an empty list, so DataFiles is never null after this call.
        /// Otherwise the list is the same instance the claim holds, not a copy.
        /// </summary>
        public void SetClaim(Claim claim) {
            DataFiles = claim.Attachment ?? new List<byte[]>();
            Amount = claim.Amount;
            PolicyCode = claim.PolicyCode;
            CompanyPolicyNumber = claim.CompanyPolicyNumber;
            DateOfAccident = claim.DateOfAccident;
            ClientNote = claim.ClientNote;
        }
        

    }
}
