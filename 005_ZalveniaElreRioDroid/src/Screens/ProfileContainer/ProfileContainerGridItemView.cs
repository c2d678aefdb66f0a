/*
 * One cell of the profile container grid: a transparent FrameLayout that inflates the
 * ProfileContainerGridItem layout, which holds an ItemView for the item and a warning icon.
 * SetData passes the GridItem to the ItemView and shows the icon only when the item's Warning flag
 * is set. Every Context constructor runs the same Initialize; the JNI-handle constructor does not,
 * so its child fields stay null.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views.GridLayout;

namespace Zalvenia.ElreRio.Droid.Screens.ProfileContainer
{
    class ProfileContainerGridItemView : FrameLayout
    {
        private ItemView itemView;
        private Android.Widget.ImageView warningIconImageView;

        public ProfileContainerGridItemView(Context context) : base(context)
        {
            Initialize(context);
        }

        public ProfileContainerGridItemView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public ProfileContainerGridItemView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize(context);
        }

        public ProfileContainerGridItemView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize(context);
        }

        protected ProfileContainerGridItemView(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void Initialize(Context context)
        {
            // The background is cleared before inflating, so only the inflated children draw.
            SetBackgroundColor(Color.Transparent);
            View.Inflate(context, Resource.Layout.ProfileContainerGridItem, this);
            itemView = FindViewById<ItemView>(Resource.Id.itemView);
            warningIconImageView = FindViewById<ImageView>(Resource.Id.warningIconImageView);
        }

        /// <summary>
        /// data.Warning is read directly, so a null item throws here.
        /// </summary>
        public void SetData(GridItem data)
        {
            itemView.SetData(data);
            // Invisible rather than Gone keeps the icon's space, so cells with and without a
            // warning keep the same layout.
            if (data.Warning) warningIconImageView.Visibility = ViewStates.Visible;
            else warningIconImageView.Visibility = ViewStates.Invisible;
        }
    }
}
