/*
 * Q&A details header: a messages icon on the left raises OnItemButtonClicked, and the content area
 * holds a title in a white, 25 sp light face over the form colour. The title text is set through
 * Title.
 */
namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    using System;
    using Android.Content;
    using Android.Views;
    using Android.OS;
    using Android.Util;
    using Android.Widget;
    using Android.Graphics;
    using Zalvenia.ElreRio.Droid.Views.HeaderViews;
    using Zalvenia.ElreRio.Droid.Helper;
    using System.Collections.Generic;
    using Android.Support.V7.Widget;

    public class QADetailsHeader : FormHeader
    {
        private TextView _tvTitle;
        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                // During base construction, before Initialize has looked up _tvTitle, the guard
                // skips the view and only the stored value changes.
                if (_tvTitle != null)
                {
                    _tvTitle.Text = value;
                }
            }
        }

        public override int ContentResourceId => Resource.Layout.header_qadetails;

        /// <summary>
        /// Raised with this header as sender and null arguments when the left messages item is
        /// tapped.
        /// </summary>
        public event EventHandler OnItemButtonClicked;

        public QADetailsHeader(Context context) : base(context)
        {
            Initialize();
        }

        // Khởi tạo
        private void Initialize()
        {
            var btnItem = ZalveniaHeaderItem.CreateImageButton(context: this.Context, imageResourceId: Resource.Drawable.ic_messages, onClicked: () =>
            {
                // Xử lý sự kiện khi ấn vào nút Item
                if (OnItemButtonClicked != null)
                {
                    {
                        OnItemButtonClicked(this, null);
                    }
                }
            });

            var leftItems = new List<ZalveniaHeaderItem>
            {
                btnItem
            };
            SetLeftItems(leftItems);

            _tvTitle = ContentView.FindViewById<TextView>(Resource.Id.tvTitle);
            // Size and colour are fixed in code below, overriding whatever the layout sets for
            // tvTitle.
            var typeface = TypefaceManager.Instance.GetFont(this.Context, "Fonts/OpenSans-Light.ttf");
            _tvTitle.SetTypeface(typeface, TypefaceStyle.Normal);
            _tvTitle.SetTextSize(ComplexUnitType.Sp, 25);
            _tvTitle.SetTextColor(Color.White);
        }

    }
}
