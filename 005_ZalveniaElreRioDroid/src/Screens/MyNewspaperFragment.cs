/*
 * Shows a back button in the header and a row of sub-tabs built from the NewsTracker feature in
 * the app config. Each enabled sub-menu entry that has both a name and a URL becomes a tab of type
 * ExternalPage, with the URL as its parameter. The tabs use the non-full-width header style and an
 * adapter on the child fragment manager.
 */
using Android.OS;
using Android.Views;

using Dorveza.Core.Models;

using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.ViewModels;

using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyNewspaperFragment : BaseFragmentWithDynamicHeader<CommonHeader, MyNewspaperViewModel>
    {
        #region Fields

        private SubTabView _subTabView;

        #endregion

        #region Overridden properties

        protected override int LayoutResource => Resource.Layout.fragment_mynewspaper;

        #endregion

        #region Properties

        /// <summary>
        /// Finds the tab view on first access and caches it.
        /// </summary>
        private SubTabView SubTabView => _subTabView ?? (_subTabView = FindViewById<SubTabView>(Resource.Id.subTabView));

        #endregion

        #region Lifecycle

        /// <summary>
        /// Header items and tabs are set here, after the base OnViewCreated, rather than in
        /// OnCreatedView.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The back image calls Navigator.GoBack.
            var button = ZalveniaHeaderItem.CreateImageButton(global::Android.App.Application.Context, Resource.Drawable.ic_back_button_white, Navigator.GoBack);
            var left = new System.Collections.Generic.List<ZalveniaHeaderItem> { button };
            HeaderView.SetLeftItems(left);
            InitControl();
        }

        #endregion

        #region Private methods

        private void InitControl()
        {
            // The adapter is given the list even when it is empty.
            var adapter = new MyNewspaperSubTabViewAdapter(ChildFragmentManager)
            {
                Items = GetTabItems()
            };

            SubTabView.Style = SubTabView.HeaderStyle.NonFullWidth;
            SubTabView.Adapter = adapter;
        }

        #endregion

        #region Entity methods

        /// <summary>
        /// Returns an empty list when the feature is missing, disabled, or has no sub-menu. For
        /// example, a sub-menu with three entries, one disabled and one without a URL, yields one
        /// tab.
        /// </summary>
        private System.Collections.Generic.List<SubTabItem> GetTabItems()
        {
            var configs = App.Instance.Configs;
            var subTabItems = new System.Collections.Generic.List<SubTabItem>();

            // ContainsKey is checked before the indexer, so a missing feature key returns an empty
            // list.
            if (configs.Features.ContainsKey(FeatureConstant.NewsTracker) && configs.Features[FeatureConstant.NewsTracker].IsEnabled)
            {
                var subMenu = configs.Features[FeatureConstant.NewsTracker].SubMenu;
                if (subMenu != null && subMenu.Count > 0)
                {
                    foreach (var menu in subMenu)
                    {
                        // An entry without a name or URL is skipped, so no tab has a blank title
                        // or address.
                        if (menu.IsEnabled && !string.IsNullOrEmpty(menu.Name) && !string.IsNullOrEmpty(menu.Url))
                        {
                            subTabItems.Add(new SubTabItem
                            {
                                Title = menu.Name,
                                ContentType = (int)ScreenKey.ExternalPage,
                                Parameters = new object[] { menu.Url }
                            });
                        }
                    }
                }
            }
            
            return subTabItems;
        }
        #endregion

        #region Overridden methods

        protected override void SetBindings()
        {
           
        }

        #endregion

        #region SubTabView adapter

        /// <summary>
        /// Adapter subclass whose only override passes selection straight to the base class.
        /// </summary>
        class MyNewspaperSubTabViewAdapter : SubTabViewAdapter
        {
            #region Constructors

            public MyNewspaperSubTabViewAdapter(FragmentManager fm) : base(fm) { }

            #endregion

            #region Overridden methods

            public override void ItemSelected(SubTabView tabView, int position)
            {
                base.ItemSelected(tabView, position);
            }

            #endregion
        }

        #endregion
    }
}
