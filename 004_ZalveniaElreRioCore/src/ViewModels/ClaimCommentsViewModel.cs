/*
 * Supplies the comment thread for one claim by overriding the post identity hooks of
 * InsurerCommentsViewModel. The claim's id and agent avatar feed the base class's fetch and create
 * calls, with PostType fixed to Claim.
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
    public class ClaimCommentsViewModel : InsurerCommentsViewModel
    {
        #region properties

        public Claim Claim { get; set; }

        public override string PostId
        {
            get
            {
                // Yields null until Claim is assigned, so fetching or creating comments before
                // then sends a null post id.
                return Claim == null ? null : Claim.ClaimId;
            }
        }

        public override PostType PostType
        {
            get
            {
                return PostType.Claim;
            }
        }

        public override string AgentAvatarUrl
        {
            get
            {
                return Claim == null ? null : Claim.AgentAvatarUrl;
            }
        }
        #endregion
    }
}
