/*
 * Supplies the comment thread for one renewal by overriding the post identity hooks of
 * InsurerCommentsViewModel. The renewal id and its agent avatar drive fetching and creating
 * comments, with PostType fixed to Renewal.
 */
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Resources;
using Claim = Zalvenia.ElreRio.Core.Models.Claim;
using Renewal = Zalvenia.ElreRio.Core.Models.Renewal;
using Policy = Zalvenia.ElreRio.Core.Models.Policy;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class RenewalCommentsViewModel : InsurerCommentsViewModel
    {
        #region properties

        public Renewal Renewal { get; set; }

        public override string PostId
        {
            get
            {
                // Yields null until Renewal is assigned, so comments fetched or created before
                // then carry a null post id.
                return Renewal == null ? null : Renewal.RenewalId;
            }
        }

        public override PostType PostType
        {
            get
            {
                return PostType.Renewal;
            }
        }

        public override string AgentAvatarUrl
        {
            get
            {
                return Renewal == null ? null : Renewal.AgentAvatarUrl;
            }
        }
        #endregion
    }
}
