/*
 * Document categories with explicit values 0 to 3, so reordering the members keeps each numeric
 * value.
 */
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Services;

namespace Zalvenia.ElreRio.Core.Models
{
    public enum DocumentType
    {
        MyInsuranceNotYetInTheApp = 0,
        MyInsuranceMembershipLoyaltyCards = 1,
        MyOtherCards = 2,
        MyOtherDocuments = 3,
    }
}
