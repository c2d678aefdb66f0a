/*
 * Builds a menu of calculator entries under an empty header row. Each entry's tap sends its
 * position in the title array to the view model. A back button is placed on the left of the
 * header.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Implementations.MenuItem;
using Zalvenia.ElreRio.Droid.Implementations.MenuItem.SimpleMenuItem;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    class MyCPFFragment : MenuFragment<CommonHeader, MyCPFViewModel>
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            InitControls(inflater);
        }

        private void InitControls(LayoutInflater inflater)
        {

            // The order of this array fixes the index each entry reports, so reordering it changes
            // which screen each title opens.
            var items = new string[] {
                AppResources.CPFLIFEEstimator,
                AppResources.RSSPayoutCalculator,
                AppResources.DBonusAndVBonusCalculator,
                AppResources.CPFWithdrawalCalculator,
                AppResources.OrdinarySpecialAccountSavingsTransferCalculator,
                AppResources.MediSaveMediSheldLifeClaimCalculator
            };

            var data = new List<IMenuItemsType>();
            // This untitled header row takes the first slot in the list, so row positions are one
            // higher than the indexes sent to the view model. For example, the third title sits in
            // row 3 but sends 2.
            data.Add(new MenuHeaderItem(""));
            for (int index = 0; index < items.Length; index++)
            {
                // A copy is taken because a for loop variable is shared by all iterations; without
                // the copy, every lambda would see the final value, 6.
                var position = index;
                var item = items[position];
                var menuItem = new MenuContentItem(item)
                {
                    OnClick = () =>
                    {
                        ViewModel.NavigateToPCFWebScreen(position);
                    }
                };
                data.Add(menuItem);
            }

            SetData(data);

            var backBtn = ZalveniaHeaderItem.CreateImageButton(
                    inflater.Context,
                    Resource.Drawable.ic_back,
                    Navigator.GoBack

            );

            var headers = new List<ZalveniaHeaderItem>()
            {
                backBtn
            };

            HeaderView.SetLeftItems(headers);
        }
    }
}
