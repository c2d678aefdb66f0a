/*
 * Enums that classify news items by category, creator kind, interest flag and content type.
 */
using Newtonsoft.Json;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.Services.Request;

namespace Zalvenia.ElreRio.Core.Models
{
    public enum NewsCategory
    {
        /// <summary>
        /// All is set to -1, so the members after it count from 0, from HealthCare 0 to
        /// FitnessHealthcare 6.
        /// </summary>
        All = -1,
        HealthCare,
        Fitness,
        LifeStyle,
        Insurance,
        FitnessLifestyle,
        LifestyleInsurance,
        FitnessHealthcare
    }

    public enum NewsCreatedByType
    {
        ByAgent,
        ByAdmin,
        BySuperAgent,
        ByVendor,
    }

    public enum NewsInterestStatus
    {
        /// <summary>
        /// The explicit values put Interested at 1 and UnInterested at 0, so
        /// default(NewsInterestStatus) is UnInterested despite the declaration order.
        /// </summary>
        Interested = 1,
        UnInterested = 0,
    }

    public enum NewsType
    {
        News,
        Promotion,
        Offer,
        NewsAndOffers,
        UserPosts,
    }
}
