/*
 * Two list screens, each showing InsuranceMenuAdapter rows in a vertical RecyclerView. The toolbox
 * screen reads its items from the view model once, hides its header, and gives the view model a
 * callback that shows a WhatsApp alert whose action calls ViewModel.OpenWhatsApp. The planner
 * screen starts with five tiles that carry no warnings and rebuilds its adapter whenever
 * MyPlannerMissingFields changes. On each resume it sets the view model's navigator and then calls
 * CheckMyPlanner.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Screens.MyPlanner;

namespace Zalvenia.ElreRio.Droid.Screens.Toolbox
{
    public class ToolboxFragment : BaseFragmentWithDynamicHeader<MembershipHeader, ToolBoxViewModel>
    {
        RecyclerView _recyclerView;
        protected override int LayoutResource => Resource.Layout.layout_base_recyclerview;

        public ToolboxFragment() : base()
        {
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            _recyclerView = RootView.FindViewById<RecyclerView>(Resource.Id.rv_base_list);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
            // The items are read once here; SetBindings adds no bindings, so later view-model
            // changes do not reach this list.
            var adapter = new InsuranceMenuAdapter(ViewModel.GetToolBoxGridItems());
            _recyclerView?.SetAdapter(adapter);

            HeaderView.Visibility = ViewStates.Gone;
            // Lets the view model open this dialog through a delegate without holding a reference
            // to the fragment type; the delegate keeps pointing at this fragment until something
            // replaces it.
            ViewModel.OpenCallDialog = OpenCallDialog;
        }

        void OpenCallDialog()
        {
            var dialog = AlertDialogUtils.CreateOpenByWhatsappAlert(this, ViewModel.OpenWhatsApp);
            dialog.Show();
        }

        /// <summary>
        /// Left empty; the toolbox list is filled once in OnCreatedView.
        /// </summary>
        protected override void SetBindings()
        {
        }
    }
}

namespace Zalvenia.ElreRio.Droid.Screens.MyPlanner
{
    [BackStackIgnore]
    public class MyPlannerFragment : BaseFragmentWithDynamicHeader<CommonHeader, MyPlannerViewModel>
    {
        RecyclerView _recyclerView;
        protected override int LayoutResource => Resource.Layout.layout_base_recyclerview;

        public MyPlannerFragment() : base()
        {
            
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            HeaderExtensions.AddBackButton(HeaderView, Navigator);

            _recyclerView = RootView.FindViewById<RecyclerView>(Resource.Id.rv_base_list);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
            // The first pass uses null, for which GetFieldMissingStatus returns false for every
            // key, so no tile shows a warning until the binding supplies data.
            _recyclerView.SetAdapter(new InsuranceMenuAdapter(GetItems(null)));
        }

        protected override void SetBindings()
        {
            // Each change replaces the whole adapter rather than updating rows; AttachTo adds the
            // binding to _bindings.
            Dorveza.Droid.Helpers.BindingExtensions.AttachTo(this.SetBinding(() => ViewModel.MyPlannerMissingFields).WhenSourceChanges(() =>
            {
                _recyclerView?.SetAdapter(new InsuranceMenuAdapter(GetItems(ViewModel.MyPlannerMissingFields)));
            }), _bindings);
        }

        public override void OnResume()
        {
            base.OnResume();
            // The navigator is set before CheckMyPlanner runs, so that call works with the
            // navigator fetched on this resume.
            ViewModel.Navigator = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>();
            ViewModel.CheckMyPlanner();
        }

        /// <summary>
        /// Five tiles in a fixed order. The warning key often differs from the argument passed to
        /// navigation: the savings tile checks "Saving" but navigates with "MySavings".
        /// </summary>
        List<GridItem> GetItems(Dictionary<string, bool> missingFields)
        {
            var gridItems = new List<GridItem>();

            gridItems.Add(new GridItem
            {
                Icon = "ic_needs",
                Title = "My Needs",
                OnClick = () => ViewModel.NavigateToNeedAssessmentScreen(),
                Warning = GetFieldMissingStatus(missingFields, "Need")
            });

            gridItems.Add(new GridItem
            {
                Icon = "ic_money_bag",
                Title = AppResources.MyRetirement,
                OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MyRetirement"),
                Warning = GetFieldMissingStatus(missingFields, "RetirementPlaning")
            });

            gridItems.Add(new GridItem
            {
                Icon = "ic_piggy_bank",
                Title = AppResources.MySavings,
                OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MySavings"),
                Warning = GetFieldMissingStatus(missingFields, "Saving")
            });

            gridItems.Add(new GridItem
            {
                Icon = "ic_increase_finance",
                Title = AppResources.MyBigInvestmentPlan,
                OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MyBigInvestmentPlan"),
                Warning = GetFieldMissingStatus(missingFields, "MyProject")
            });

            gridItems.Add(new GridItem
            {
                Icon = "ic_piggy_bank_protected",
                Title = AppResources.MyIncomeProtection,
                OnClick = () => ViewModel.NavigateToKYCMyNeedsScreen("MyIncomeProtection"),
                Warning = GetFieldMissingStatus(missingFields, "IncomeProtection")
            });

            return gridItems;
        }

        /// <summary>
        /// A warning shows only when the key is present with the value false. {"Saving": false}
        /// gives true; {"Saving": true}, a missing key, or a null dictionary gives false.
        /// </summary>
        bool GetFieldMissingStatus(Dictionary<string, bool> missingFields, string key)
        {
            if (missingFields == null || !missingFields.ContainsKey(key))
                return false;
            return !missingFields[key];
        }
    }
}
