using Dorveza.Core.Models.Products;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    using Android.Views;
    using Dorveza.Droid.Adapters;
    using Dorveza.Droid.Adapters.ViewHolders;
    using Dorveza.Droid.Definition.Attributes;
    using Dorveza.Droid.Helpers;
    using GalaSoft.MvvmLight.Helpers;
    using Zalvenia.ElreRio.Core;
    using Zalvenia.ElreRio.Core.Models;
    using Zalvenia.ElreRio.Core.ViewModels;
    using Zalvenia.ElreRio.Droid.Helper;
    using Zalvenia.ElreRio.Droid.Views.GridLayout;
    using System.Linq;

    /// <summary>
    /// Holds the quotes list in a child container under a header with a back button.
    /// </summary>
    internal class MyQuotesContainerFragment : BaseFragmentWithDynamicHeader<CommonHeader>
    {
        protected override int LayoutResource => Resource.Layout.frag_my_quotes_container;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.AddBackButton(Navigator);
            // Placed through ChildFragmentManager so the quotes list lives and dies with this
            // container.
            ChildFragmentManager.BeginTransaction().Replace(Resource.Id.container_flyt, new QuotesFragment()).Commit();
        }

        /// <summary>
        /// Starts loading in OnCreatedView because, inside this container, the list is not loaded
        /// through the normal navigation path.
        /// </summary>
        private class QuotesFragment : MyQuotesFragment
        {
            protected override void OnCreatedView(LayoutInflater inflater)
            {
                base.OnCreatedView(inflater);
                OnLoadData();
            }
        }
    }

    [BackStackIgnore]
    internal class MyServicesV2Fragment : BaseGridLayoutFragment<CommonHeader, MyServicesViewModel>
    {
        protected override void SetBindings()
        {
            // Rebuilds the grid adapter each time the service list is replaced; changes inside the
            // same collection are not picked up.
            this.SetBinding(() => ViewModel.ConciergeAndAssistances)
                .WhenSourceChanges(() =>
                {
                    // When the list is null, Items is null and the grid gets an adapter with no
                    // items.
                    var items = ViewModel.ConciergeAndAssistances?.Select(ca =>
                    {
                        // Each grid item gets its own view model so a click opens the details for
                        // that item.
                        var viewModel = new SerivceItemViewModel { ConciergeAndAssistance = ca };
                        return new AsyncGridItem { Title = ca.Title, IconUrl = ca.IconUrl, OnClick = () => viewModel.NavigateToDetailsCommand.Execute(null) };
                    });

                    var adapter = new AsyncGridLayoutAdapter { Items = items};
                    SetItems(adapter);
                })
                .AttachTo(_bindings);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.IsAddNotificationBell = true;
        }

        protected override void LoadData(object arg)
        {
            // Loading only runs the fetch command; the grid fills in later through the binding.
            ViewModel.GetConciergeAssistanceCommand.Execute(null);
        }
    }
}
