/*
 * Shows the same four KYC financial-need categories as a grid of icon tiles, and each tile's click
 * passes a fixed category key to NavigateToKYCMyNeedsScreen. LoadData gives the navigation
 * argument to the view model as FutureNeeds. OnCreatedView then sets up the header with a title, a
 * back button and a notification bell, binds the tiles through a ResourceGridLayoutAdapter and
 * sets the screen background.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.GridLayout;
using Zalvenia.ElreRio.Droid.Views.Headers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    class KYCMyFinancialsFragmentV2 : BaseGridLayoutFragment<TitleCommonHeader, KYCFinancialsViewModel>
    {
        /// <summary>
        /// The override has no body, so no view-model property is bound and all interaction runs
        /// through the tile click delegates.
        /// </summary>
        protected override void SetBindings()
        {
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // An argument of any other type, or none, leaves FutureNeeds null rather than raising
            // an exception.
            ViewModel.FutureNeeds = arg as FutureNeeds;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.AddBackButton(Navigator);
            HeaderView.TitleTextView.Text = "My Financials";
            HeaderView.IsAddNotificationBell = true;
            var adapter = new ResourceGridLayoutAdapter()
            {
                Items = this.GetItems()
            };
            SetItems(adapter);

            this.SetBackgroundResource(Resource.Drawable.img_bg_default);
        }

        /// <summary>
        /// Icons are given as drawable names rather than resource ids, and the tiles are built in
        /// the same order and with the same click keys as the rows of the list-menu screen.
        /// </summary>
        private IEnumerable<GridItem> GetItems()
        {
            var items = new List<GridItem>();
            items.Add(new GridItem() { Icon = "ic_piggy_bank", Title = AppResources.MySavings, OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MySavings") });
            items.Add(new GridItem() { Icon = "ic_money_bag", Title = AppResources.MyRetirement, OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MyRetirement") });
            items.Add(new GridItem() { Icon = "ic_piggy_bank_protected", Title = AppResources.MyIncomeProtection, OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MyIncomeProtection") });
            items.Add(new GridItem() { Icon = "ic_increase_finance", Title = AppResources.MyBigInvestmentPlan, OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MyBigInvestmentPlan") });


            return items;
        }

    }
}
