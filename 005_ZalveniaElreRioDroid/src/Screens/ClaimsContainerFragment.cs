/*
 * Hosts the claims list as a child fragment under a header that has a back button and an add
 * button. Tapping a header item button sends the view model to the policy list, whatever key the
 * event carries. The nested child fragment loads its claims by running the claims command after
 * the base load.
 */
using System;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.Headers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    internal class ClaimsContainerFragment : BaseFragmentWithDynamicHeader<AddButtonHeader, ClaimsContainerViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_claims_container;

        protected override void OnCreatedView(Android.Views.LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            var fragment = new ClaimsFragment();
            // Replace swaps out any fragment already placed in the container, so the view holds
            // one claims list.
            ChildFragmentManager.BeginTransaction().Replace(Resource.Id.claimsFragmentContainer, fragment).Commit();

            HeaderView.AddBackButton(Navigator);
            HeaderView.ShowAddButton();
		}
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Paired with the removal in UnregisterEvents so the handler is not attached twice.
            HeaderView.OnItemButtonClicked += OnHeaderItemButtonClicked;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            HeaderView.OnItemButtonClicked -= OnHeaderItemButtonClicked;
        }

        private void OnHeaderItemButtonClicked(object sender, ScreenKey e)
        {
            ViewModel.NavigateToPolicyList();
        }

        /// <summary>
        /// Declares no bindings; the header and child fragment are set up in OnCreatedView.
        /// </summary>
        protected override void SetBindings()
        {
        }

        class ClaimsFragment : MyClaimsFragment
		{
			protected override void LoadData(object arg)
			{
				base.LoadData(arg);

                // Runs after base.LoadData so the base load work happens first; the command takes
                // no parameter.
                this.ViewModel.GetMyClaimsCommand.Execute(null);
			}
		}
    }
}
