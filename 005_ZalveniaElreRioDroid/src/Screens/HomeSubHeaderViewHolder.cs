/*
 * Holds a section header row with a title and a see-all button, and forwards button taps to the
 * OnClick delegate set by the owner.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class HomeSubHeaderViewHolder : RecyclerView.ViewHolder
    {
        #region Layout
        private AppCompatButton _subHeaderButton;
        private AppCompatTextView _subHeaderTextView;

        /// <summary>
        /// A public field, not an event: assigning it replaces any earlier handler, and null makes
        /// taps do nothing.
        /// </summary>
        public Action OnClick;
        public AppCompatButton SubHeaderButton => _subHeaderButton ??
                (_subHeaderButton = ItemView.FindViewById<AppCompatButton>(Resource.Id.buttonSeeAll));

        public AppCompatTextView SubHeaderTextView => _subHeaderTextView ??
             (_subHeaderTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textSubHeader));

        #endregion

        public HomeSubHeaderViewHolder(View view) : base(view)
        {
            // OnClick is read at tap time, so it can be assigned after construction.
            SubHeaderButton.Click += (sender, e) =>
            {
                OnClick?.Invoke();
            };
        }

        public void Update(string titleHeader, string titleButton)
        {
            SubHeaderButton.Text = titleButton;
            SubHeaderTextView.Text = titleHeader;
        }
    }
}
