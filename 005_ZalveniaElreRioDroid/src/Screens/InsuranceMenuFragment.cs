/*
 * Shows the view model's menu items as a vertical list through InsuranceMenuAdapter. The list is
 * read once, when the view is created.
 */
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

using Android.Graphics.Drawables;
using Android.Graphics;
using Zalvenia.ElreRio.Core.Services;
using Dorveza.Droid.Definition.Attributes;

namespace Zalvenia.ElreRio.Droid.Screens
{
    [BackStackIgnore]
    class InsuranceMenuFragment : BaseFragmentWithDynamicHeader<CommonHeader, InsurerMenuViewModel>
    {
        private RecyclerView _recyclerView;

        protected override int LayoutResource => Resource.Layout.fragment_insurancemenu;

        /// <summary>
        /// Android recreates fragments through a public parameterless constructor.
        /// </summary>
        public InsuranceMenuFragment() { }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            // Runs after base.OnCreatedView, and the list view is taken from RootView.
            _recyclerView = RootView.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
            // GetItems is called once here, and later changes to the view model do not reach this
            // adapter. A null list shows no rows.
            _recyclerView.SetAdapter(new InsuranceMenuAdapter(ViewModel.GetItems()));
        }

        public override void OnStart()
        {
            base.OnStart();
            
        }

        protected override void SetBindings()
        {
            
        }

    }
}
