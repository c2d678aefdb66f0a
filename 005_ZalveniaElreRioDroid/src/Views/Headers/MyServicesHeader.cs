/*
 * Shows a full-width services header with a localized title and a call button whose clicks are
 * raised as OnCallButtonClicked, with this header as sender.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Zalvenia.ElreRio.Core.Resources;
using Android.Widget;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    public class MyServicesHeader : HomeHeader
    {
        #region Fields

        private Button _call911Button;
        private AppCompatTextView _titleTextView;

        public event EventHandler OnCallButtonClicked;

        #endregion

        #region Properties

        public override int ContentResourceId => Resource.Layout._my_services_header;

        /// <summary>
        /// Found on this view by id on first access and cached once found. The title property below
        /// works the same way.
        /// </summary>
        protected Button Call911Button => _call911Button ?? (_call911Button = FindViewById<Button>(Resource.Id.myService_call911Button));

        protected AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = FindViewById<AppCompatTextView>(Resource.Id.myService_titleTextView));

        public override ContentWidthType ContentWidthType => ContentWidthType.MatchParent;

        #endregion

        #region Constructor

        /// <summary>
        /// InitStyle runs before the click handler is attached. Both reach the button through the
        /// lazy property, so the first access performs the lookup.
        /// </summary>
        public MyServicesHeader(Context context) : base(context)
        {
            InitStyle();
            // Passes a fresh EventArgs rather than null.
            Call911Button.Click += (sender, e) => OnCallButtonClicked?.Invoke(this, new EventArgs());
        }

        #endregion

        #region Private Methods

        private void InitStyle()
        {
            TitleTextView.Text = AppResources.MyServicesTab;
            TitleTextView.Typeface = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Light.ttf");
            Call911Button.Typeface = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf");
        }

        #endregion
    }
}
