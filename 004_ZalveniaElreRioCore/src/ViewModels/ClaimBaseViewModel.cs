/*
 * Base for view models that submit a claim. Each subclass supplies the command that does the work.
 * Submit runs that command through ExecuteAsync and passes OnSubmitClaimSuccessfully as the
 * completion callback, so subclasses override that hook to react once submission finishes.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public abstract class ClaimBaseViewModel : BaseViewModel
    {
        #region Fields
        private ClaimManager _claimManager;
        #endregion Fields

        #region Properties
        protected abstract RelayCommand<Claim> SubmitCommand { get; }

        /// <summary>
        /// Resolved from the service locator on first access, then cached in the field for later
        /// calls.
        /// </summary>
        protected ClaimManager ClaimManager => _claimManager ?? (_claimManager = ServiceLocator.Current.GetInstance<ClaimManager>());
        #endregion Properties

        #region Methods
        public void Submit(Claim claim)
        {
            // If a subclass returns a null command, Submit does nothing and the hook is never
            // called.
            SubmitCommand?.ExecuteAsync(claim, this, OnSubmitClaimSuccessfully);
        }

        protected virtual void OnSubmitClaimSuccessfully()
        {
            
        }
        #endregion Methods
    }
}
