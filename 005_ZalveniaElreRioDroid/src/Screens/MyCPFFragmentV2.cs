/*
 * Shows the "My CPF" screen as a grid of six fixed tiles under a titled header with a back button
 * and a notification bell. Each tile opens the view model's web screen with a different URL held
 * by the view model. The list of tiles is built in this class, not taken from the view model.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.GridLayout;
using Zalvenia.ElreRio.Droid.Views.Headers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    class MyCPFFragmentV2 : BaseGridLayoutFragment<TitleCommonHeader, MyCPFViewModelV2>
    {
        protected override void SetBindings()
        {
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            // The back button uses the fragment's Navigator to leave the screen.
            HeaderView.AddBackButton(Navigator);
            HeaderView.TitleTextView.Text = "My CPF";
            HeaderView.IsAddNotificationBell = true;
            // The tiles are built once per view creation and handed to the grid through a new
            // adapter.
            var gridLayoutAdapter = new ResourceGridLayoutAdapter { Items = GetItems() };
            SetItems(gridLayoutAdapter);
        }

        IEnumerable<GridItem> GetItems()
        {
            // Icon values are resource names passed as strings to the grid adapter, and the tiles
            // appear in the order listed here.
            var lst = new List<GridItem>
            {
                new GridItem
                {
                    Icon = "ic_cpf_life_estimator",
                    Title = "Life Estimator",
                    OnClick = () => { ViewModel.NavigateToPCFWebScreen(ViewModel.LifeEstimatorUrl); }
                },  new GridItem
                {
                    Icon = "ic_cpf_retirement_scheme",
                    Title = "Retirement & Scheme",
                    OnClick = () => { ViewModel.NavigateToPCFWebScreen(ViewModel.RetirementUrl); }
                },
                  new GridItem
                {
                    Icon = "ic_cpf_dv_bonus",
                    Title = "D&V Bonus",
                    OnClick = () => { ViewModel.NavigateToPCFWebScreen(ViewModel.DAndVBonusUrl); }
                },
                  new GridItem
                {
                    Icon = "ic_cpf_withdrawal",
                    Title = "CPF Withdrawal",
                    OnClick = () => { ViewModel.NavigateToPCFWebScreen(ViewModel.WithdrawalUrl);  }
                },
                  new GridItem
                {
                    Icon = "ic_cpf_ordinary_special_transfer",
                    Title = "Ordinary & Special Transfer",
                    OnClick = () => { ViewModel.NavigateToPCFWebScreen(ViewModel.OaToSaUrl);}
                },
                  new GridItem
                {
                    Icon = "ic_cpf_medisave",
                    Title = "Medisave & MediShield Claims",
                    OnClick = () => { ViewModel.NavigateToPCFWebScreen(ViewModel.MedisaveUrl); }
                },
            };
            return lst;
        }
    }
}
