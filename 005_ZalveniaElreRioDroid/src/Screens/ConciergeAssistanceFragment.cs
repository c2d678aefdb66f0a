/*
 * Shows one tab's share of the view model's concierge and assistance list. The service type given
 * at construction is saved in Arguments and restored in OnCreatedView. The binding then keeps only
 * the entries whose Type string equals that enum name. InitControls creates the adapter after the
 * base view is built, and the binding replaces the adapter's items each time
 * ConciergeAndAssistances changes. Pull-to-refresh runs GetMyServiceCommand, while LoadData and
 * OnLoadData run GetLocalServicesCommand. The spinner is stopped by the binding or by
 * RequestingEnded, which is subscribed only between OnResume and OnPause.
 */
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using System;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ConciergeAssistanceFragment : BaseRecyclerFragment<ConciergeAssistanceViewModel>, ISubTabPage
    {
        private ConciergeAssistanceAdapter _adapter;
        MyServicesType _type;
        public ConciergeAssistanceFragment()
        {
        }

        /// <summary>
        /// The parameterless constructor leaves _type at the enum default until it is read back
        /// from Arguments, so a fragment created without Arguments filters by that value.
        /// </summary>
        public ConciergeAssistanceFragment(MyServicesType type)
        {
            _type = type   ;
            Arguments = new Bundle();
            // Keeping the type in Arguments lets OnCreatedView restore the filter even when the
            // fragment is rebuilt through the parameterless constructor.
            Arguments.PutInt("type", (int)type);
        }


        public override void OnResume()
        {
            base.OnResume();
            // Subscribed here and removed in OnPause, so the handler is attached only while the
            // fragment is resumed.
            ViewModel.RequestingEnded += OnRefreshingEnded;
        }

        private void OnRefreshingEnded()
        {
            SwipeRefreshLayout.Refreshing = false;
        }

        public override void OnPause()
        {
            ViewModel.RequestingEnded -= OnRefreshingEnded;
            base.OnPause();
        }


        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            SwipeRefreshLayout.Refresh += OnRefresh;
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            ViewModel.GetMyServiceCommand.Execute(null);
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshLayout.Refresh -= OnRefresh;
        }


        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.ConciergeAndAssistances).WhenSourceChanges(() =>
            {
                if (ViewModel.ConciergeAndAssistances != null)
                {
                    // A non-empty list hides the label; otherwise the label takes the fragment
                    // root view's current visibility.
                    LabelNoData.Visibility = ViewModel.ConciergeAndAssistances != null &&
                            ViewModel.ConciergeAndAssistances.Count > 0 ? ViewStates.Gone : View.Visibility;
                    var items = new SmartCollection<ConciergeAndAssistance>();
                    foreach (var item in ViewModel.ConciergeAndAssistances)
                    {
                        // Matching uses the enum name: MyServicesType.Assistance keeps items whose
                        // Type is "Assistance". The string comparison is ordinal and
                        // case-sensitive.
                        if(item.Type == _type.ToString())
                        {
                            items.Add(item);
                        }
                    }
                    // A fresh collection is assigned on every change, and NotifyDataSetChanged
                    // then redraws all rows.
                    _adapter.Items = items;
                    _adapter.NotifyDataSetChanged();
                    SwipeRefreshLayout.Refreshing = false;
                }
            }).AttachTo(_bindings);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Restores the filter before base.OnCreatedView and InitControls run, so _type is set
            // before any later binding reads it.
            if (Arguments != null && Arguments.ContainsKey("type"))
            {
                _type = (MyServicesType)Arguments.GetInt("type");
            }
            base.OnCreatedView(inflater);
            InitControls();
        }

        private void InitControls()
        {
            LabelNoData.Text = AppResources.EmptyList;

            // The binding callback writes to _adapter, so it relies on this assignment having run.
            _adapter = new ConciergeAssistanceAdapter(Navigator);
            Adapter = _adapter;
            ApplyData();
        }

        protected override void LoadData(object arg)
        {
            ViewModel.GetLocalServicesCommand.Execute(null);
        }
        #region ISubTabPage 
        public void OnVisible()
        {
        }
        #endregion

        public void OnLoadData()
        {
            ViewModel.GetLocalServicesCommand.Execute(null);
        }
    }
}
