/*
 * Presents a list menu of four financial-need categories for the KYC flow, and each row passes a
 * fixed category key to the view model's NavigateToKYCMyNeedsScreen. LoadData hands the incoming
 * navigation argument to the view model. OnCreatedView runs the base setup first, then fills the
 * menu and puts a back button in the header.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Implementations.MenuItem;
using Zalvenia.ElreRio.Droid.Implementations.MenuItem.SimpleMenuItem;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    class KYCMyFinancialsFragment : MenuFragment<CommonHeader, KYCFinancialsViewModel>
    {
        public KYCMyFinancialsFragment()
        {
        }
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // The as cast leaves FutureNeeds null, without throwing, when the argument is missing
            // or is not a FutureNeeds.
            ViewModel.FutureNeeds = arg as FutureNeeds;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            InitControls(inflater);
        }

        private void InitControls(LayoutInflater inflater)
        {
            // A header row comes first, then one row per category; the click keys match those used
            // by the grid version of this screen.
            List<IMenuItemsType> menuItems = new List<IMenuItemsType>()
            {
                new MenuHeaderItem(""),
                new MenuContentItem(AppResources.MySavings){ OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MySavings")  },
                new MenuContentItem(AppResources.MyRetirement){ OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MyRetirement") },
                new MenuContentItem(AppResources.MyIncomeProtection){ OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MyIncomeProtection") },
                new MenuContentItem(AppResources.MyBigInvestmentPlan){ OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MyBigInvestmentPlan") }
            };



            SetData(menuItems);

            // Tapping the button calls Navigator.GoBack, and the button is the only item placed on
            // the header's left side.
            var imageButton = ZalveniaHeaderItem.CreateImageButton(inflater.Context,
                Resource.Drawable.ic_back,
                Navigator.GoBack,
                null);
            var leftHeaderItems = new List<ZalveniaHeaderItem>() { imageButton };
            this.HeaderView.SetLeftItems(leftHeaderItems);
        }

    }
}
