/*
 * Shows the insurance grid under a header with a back button. It draws the grid at once without
 * agent data, then rebuilds it when the view model returns the quick-buy agents.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.GridLayout;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    [BackStackIgnore]
    class MyInsuranceContainerFragment : BaseGridLayoutFragment<CommonHeader, MyInsuranceContainerViewModel>
    {
        protected override void SetBindings()
        {
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.AddBackButton(Navigator);
            // Passing null gives the grid to show before any agents have been loaded.
            var gridLayoutAdapter = new ResourceGridLayoutAdapter { Items = ViewModel.GetItems(null) };
            SetItems(gridLayoutAdapter);
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // When the agents arrive, the whole adapter is replaced with one built from them, so
            // the first grid is shown only until this callback runs.
            ViewModel.GetQuickBuyAgents(
                (agents) => 
                { 
                    var gridLayoutAdapter = new ResourceGridLayoutAdapter { Items = ViewModel.GetItems(agents) }; 
                    SetItems(gridLayoutAdapter); 
                }
            );
        }
    }
}
