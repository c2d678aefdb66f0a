/*
 * Groups one member's card data: name, avatar, member number and code, start date, redeem code and
 * benefit info. It also holds two separate sequences, one of dependants and one of dependant
 * cards, and nothing here links an entry in one to an entry in the other.
 */
using System;
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Services.DTOs;

namespace Zalvenia.ElreRio.Core.Models
{
    public class Membership
    {
        public IEnumerable<Dependant> Dependants { get; set; }

        public IEnumerable<DependentCard> DependentCards { get; set; }

        public string RedeemCode { get; set; }

        public string Name { get; set; }

        public string AvatarId { get; set; }

        public string AvatarUrl { get; set; }

        public string MemberNumber { get; set; }

        public DateTime MemberSince { get; set; }

        public string MemberCode { get; set; }

        public BenefitInfo BenefitInfo { get; set; }
    }
}
