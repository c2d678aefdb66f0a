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
    /// <summary>
    /// Excluded from back-stack tracking through BackStackIgnore.
    /// </summary>
    [BackStackIgnore]
    class InsuranceMenuFragment : BaseFragmentWithDynamicHeader<CommonHeader, InsurerMenuViewModel>
    {
        private RecyclerView _recyclerView;

        protected override int LayoutResource => Resource.Layout.fragment_insurancemenu;

        public InsuranceMenuFragment() { }

        public override void OnStart()
        {
            base.OnStart();
            
        }

        protected override void SetBindings()
        {
            
        }

    }
}
