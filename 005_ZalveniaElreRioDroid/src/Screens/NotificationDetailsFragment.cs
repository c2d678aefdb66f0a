/*
 * Shows one notification's title and description under a header with a back button that calls
 * Navigator.GoBack. The data comes only through the constructor and is written to the text views
 * in LoadData, not when the view is created.
 */
using Android.Views;
using Android.Support.V7.Widget;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class NotificationDetailsFragment : BaseFragmentWithDynamicHeader<CommonHeader>
    {
        /// <summary>
        /// Stays null after the parameterless constructor, for example when the system recreates
        /// the fragment.
        /// </summary>
        private NotificationData _data;
        private AppCompatTextView _titleTextView;
        private AppCompatTextView _descriptionTextView;

        protected override int LayoutResource => Resource.Layout.view_notification_details;

        public NotificationDetailsFragment()
        {

        }

        public NotificationDetailsFragment(NotificationData data)
        {
            _data = data;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitView(inflater.Context);
        }

        private void InitView(Android.Content.Context context)
        {
            var backButton = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.ic_arrow_back_outline_gray, Navigator.GoBack, null);
            var leftItems = new List<ZalveniaHeaderItem>() { backButton };
            HeaderView.SetLeftItems(leftItems);
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            // When no data was given, the text views keep whatever the layout defines.
            if (_data != null)
            {
                TitleTextView.Text = _data.Title;
                DescriptionTextView.Text = _data.Description;
            }
        }

        protected AppCompatTextView TitleTextView
        { 
            // Found on first access and cached, so reading it needs the inflated view.
            get => _titleTextView ?? (_titleTextView = FindViewById<AppCompatTextView>(Resource.Id.textView_title));
        }

        protected AppCompatTextView DescriptionTextView
        {
            get => _descriptionTextView ?? (_descriptionTextView = FindViewById<AppCompatTextView>(Resource.Id.textView_description));
        }
    }
}
