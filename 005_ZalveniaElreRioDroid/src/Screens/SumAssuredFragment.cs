/*
 * Shows one titled section for each sum-assured model supplied by the view model. Each section
 * wraps an overview that is shown only when the model has policies and the product categories are
 * known. Policies passed to the constructor are stored on the view model. LoadData and
 * pull-to-refresh both set the refresh flag and ask the view model to load. The binding on
 * ViewModel.Models then rebuilds the sections once, clears the flag and stops the refresh spinner.
 * Section views are cached and reused by index.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.Benefit;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class SumAssuredFragment : BaseFragment<SumAssuredViewModel>
    {
        IEnumerable<ProductCategory> _productCategories;

        protected override int LayoutResource { get { return Resource.Layout.fragment_sumassured; } }

        private readonly List<SectionView> _sumAssuredSectionViews = new List<SectionView>();

        bool _isNeedsRefreshData = true;

        private SwipeRefreshLayout _refreshLayout;

        protected SwipeRefreshLayout RefreshLayout
        {
            get
            {
                return _refreshLayout ?? (_refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout));
            }
        }

        private LinearLayout _containerLinearLayout;

        protected LinearLayout ContainerLinearLayout
        {
            get
            {
                return _containerLinearLayout ?? (_containerLinearLayout = FindViewById<LinearLayout>(Resource.Id.containerLinearLayout));
            }
        }

        public SumAssuredFragment(IEnumerable<ProductCategory> productCategories, IEnumerable<Policy> policies)
        {
            _productCategories = productCategories;
            // Storing the policies on the view model lets LoadData hand them back to
            // ViewModel.LoadData later.
            ViewModel.Policies = policies;
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // The refresh handler is subscribed here and removed in UnregisterEvents, so the two
            // stay paired.
            RefreshLayout.Refresh += OnRefresh;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            RefreshLayout.Refresh -= OnRefresh;
        }
        
        /// <summary>
        /// Uses the parameterless view-model load, unlike LoadData below, which passes in the
        /// stored policies.
        /// </summary>
        void OnRefresh(object sender, System.EventArgs e)
        {
            SetNeedsRefreshData();
            ViewModel.LoadData();
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
        }
        
        protected override void SetBindings()
        {
            _bindings.Add(this.SetBinding(() => ViewModel.Models).WhenSourceChanges(() =>
            {
                // The flag and the spinner are reset only when Models is non-null, so a null
                // result leaves the refresh pending and the spinner running.
                if (ViewModel.Models != null && _isNeedsRefreshData)
                {
                    AddOrUpdateContentViews(ViewModel.Models);
                    _isNeedsRefreshData = false;
                    RefreshLayout.Refreshing = false;
                }
            }));
        }

        void AddOrUpdateContentViews(IEnumerable<SumAssuredViewModel.Model> models)
        {
            // Every child is removed first, and then each cached or new section is added back in
            // model order.
            ContainerLinearLayout.RemoveAllViews();

            for (var i = 0; i < models.Count(); i++)
            {
                SumAssuredOverviewView sumAssuredOverviewView = null;
                SectionView sectionView = null;

                // A new section wraps a new overview view and hides its right button; later
                // rebuilds reuse it through ContentView.
                if (i == _sumAssuredSectionViews.Count)
                {
                    sumAssuredOverviewView = new SumAssuredOverviewView(ContainerLinearLayout.Context);
                    sectionView =  new SectionView(ContainerLinearLayout.Context) { ContentView = sumAssuredOverviewView };
                    sectionView.RightButton.Visibility = ViewStates.Gone;
                    _sumAssuredSectionViews.Add(sectionView);
                }
                else
                {
                    sectionView = _sumAssuredSectionViews.ElementAt(i);
                    sumAssuredOverviewView = sectionView.ContentView as SumAssuredOverviewView;
                }

                var model = models.ElementAt(i);
                sectionView.Title = model.Name.ToUpper();
                // The overview is hidden when a model has no policies or no categories are known.
                // For example, NumberOfPolicy 0 leaves a section that shows only its title.
                if (model != null && model.NumberOfPolicy > 0 && _productCategories != null)
                {
                    sumAssuredOverviewView.SetData(model, _productCategories);
                    sumAssuredOverviewView.Visibility = ViewStates.Visible;
                }
                else
                {
                    sumAssuredOverviewView.Visibility = ViewStates.Gone;
                }

                ContainerLinearLayout.AddView(sectionView);
            }
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            SetNeedsRefreshData();
            // The flag is set before loading, so the Models produced from the stored policies
            // rebuild the sections.
            ViewModel.LoadData(ViewModel.Policies);
        }

        protected void SetNeedsRefreshData()
        {
            _isNeedsRefreshData = true;
        }
    }
}
