/*
 * Setting Badge updates the count text and its visibility together, while the bell glyph stays
 * fixed.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// The header's notification bell with the number of unread notifications; the badge is
    /// hidden while there are none.
    /// </summary>
    public class NotificationView : FrameLayout, INotificationItem
    {
        private readonly AppCompatTextView _badgeTextView;
        private int _badge;

        public Action OnClicked { get; set; }

        public int Badge
        {
            get => _badge;
            set
            {
                _badge = value;
                _badgeTextView.Text = value.ToString();
                // A count of zero or below hides the badge; Badge = 3 shows "3" in red.
                _badgeTextView.Visibility = value > 0 ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public NotificationView(Context context) : base(context)
        {
            var bellTextView = new AppCompatTextView(context) { Text = "\U0001F514" };
            _badgeTextView = new AppCompatTextView(context) { Visibility = ViewStates.Gone };
            _badgeTextView.SetTextColor(Color.Red);
            AddView(bellTextView);
            // In a FrameLayout later children draw over earlier ones, so the badge sits over the
            // bell's top-end corner, sized to its text.
            AddView(_badgeTextView, new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, GravityFlags.Top | GravityFlags.End));
        }
    }
}
