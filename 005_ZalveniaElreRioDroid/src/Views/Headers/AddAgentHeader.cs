/*
 * Builds a full-width header for searching agents. It has a back button on the left, a title and a
 * description in fixed fonts, a hidden refer button and a search view. The constructor runs
 * Initialize after the base constructor. Initialize looks up the child views from ContentView and
 * turns their clicks and edits into this class's own events, so listeners subscribe to the header
 * instead of to the inner widgets.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    public class AddAgentHeader : HomeHeader
    {
        #region Fields

        public event EventHandler OnBackButtonClicked;
        public event EventHandler OnPreferButtonClicked;
        public event EventHandler<string> OnSearchButtonClicked;
        /// <summary>
        /// This is a public delegate field rather than an event, so outside code can assign or
        /// invoke it directly. It is raised whenever the inner search view reports a value change.
        /// </summary>
        public EventHandler OnValueChanged;

        AppCompatTextView _tvTitle;
        AppCompatTextView _tvDesc;
        AppCompatButton _btnRefer;
        SearchView _searchView;

        #endregion

        #region Properties

        public override int ContentResourceId => Resource.Layout._add_agent_header;
        public AddAgentHeader(Context context) : base(context) => Initialize();
        public override ContentWidthType ContentWidthType => ContentWidthType.MatchParent;

        /// <summary>
        /// Passes through to the inner search view. Before that view is found, the getter returns
        /// null and the setter does nothing.
        /// </summary>
        public string SearchText
        {
            get => _searchView?.SearchText;
            set { if (_searchView != null) _searchView.SearchText = value; }
        }

        #endregion


        #region Private Methods

        private void Initialize()
        {
            var btnBack = ZalveniaHeaderItem.CreateImageButton(Context, Resource.Drawable.ic_back_24, () => OnBackButtonClicked?.Invoke(this, null));
            SetLeftItems(new System.Collections.Generic.List<ZalveniaHeaderItem> { btnBack });

            _btnRefer = ContentView.FindViewById<AppCompatButton>(Resource.Id.btnRefer);
            _btnRefer.SetTypeface(FontCache.GetFont("Fonts/OpenSans-Light.ttf", Context), TypefaceStyle.Normal);
            // Forwards the button's own sender, not this header, to OnPreferButtonClicked.
            _btnRefer.Click += (sender, e) => { OnPreferButtonClicked?.Invoke(sender, e); };
            // Starts collapsed (Gone), so it takes no layout space until other code shows it.
            _btnRefer.Visibility = ViewStates.Gone;

            _tvDesc = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tv_desc);
            _tvDesc.SetTypeface(FontCache.GetFont("Fonts/OpenSans-Semibold.ttf", Context), TypefaceStyle.Normal);
            _tvDesc.Text = AppResources.SearchWithName;

            _tvTitle = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tv_title);
            _tvTitle.SetTypeface(FontCache.GetFont("Fonts/OpenSans-Light.ttf", Context), TypefaceStyle.Normal);
            _tvTitle.Text = AppResources.Search;

            _searchView = ContentView.FindViewById<SearchView>(Resource.Id.searchView);
            _searchView.OnSearchButtonClicked += (sender, e) => OnSearchButtonClicked?.Invoke(sender, e);
            _searchView.OnValueChanged += (sender, e) => OnValueChanged?.Invoke(sender, e);
            _searchView.HintText = string.Empty;
        }

        #endregion
    }
}
