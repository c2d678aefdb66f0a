/*
 * Provides a full-width header whose only content is a title label set in the light font.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    public class TitleCommonHeader : HomeHeader
    {
        #region Fields

        private AppCompatTextView _titleTextView;

        #endregion

        #region Properties

        public override int ContentResourceId => Resource.Layout._title_common_header;

        /// <summary>
        /// Looked up by id on first use and cached once found. InitStyle in the constructor
        /// triggers that first lookup.
        /// </summary>
        public AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = FindViewById<AppCompatTextView>(Resource.Id.ct_titleTextView));

        /// <summary>
        /// The getter returns null when the label is not found. The setter writes straight to it.
        /// </summary>
        public string Title
        {
            get => TitleTextView?.Text;
            set => TitleTextView.Text = value;
        }

        public override ContentWidthType ContentWidthType => ContentWidthType.MatchParent;

        #endregion

        #region Constructor

        public TitleCommonHeader(Context context) : base(context) => InitStyle();

        #endregion

        #region Private Methods

        private void InitStyle() => TitleTextView.Typeface = Helper.TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Light.ttf");

        #endregion
    }
}
